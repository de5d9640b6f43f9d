// 测试的公共部分: 服务器替身在空闲端口上启动一次; 每个测试一个新的存档目录, 经播放器的构建器和命令玩游戏.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Server;
using SimpleJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each instance is one play-through with its own save directory; dispose it so the world is reset
/// and the directory is removed.
/// </summary>
public class Game : IDisposable
{
    /// <summary>
    /// The server is shared by all tests and started by the first Game. Its port comes from binding
    /// loopback port 0 and releasing it.
    /// </summary>
    public static GameServer server;
    static int port;
    public string dir;
    /// <summary>
    /// Holds what Player prints; Look and Said clear it before each call, so they return only new
    /// output.
    /// </summary>
    StringWriter screen = new StringWriter();

    public Game()
    {
        if (server == null)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            server = new GameServer();
            server.Start(port);
        }
        NewProcess();
        dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = dir;
        Debug.logger = s => { };
        Player.output = screen;
        // A fixed seed makes random draws repeat between runs.
        UnityEngine.Random.InitState(1);
        Start();
    }

    // 新的进程: 游戏脚本的静态字段回到初值 (新装的游戏从这里开始; 测试要真的重开进程时, 在 quit 与 Start 之间调用).
    // 初值第一次记下; 脚本里引用类型的初值都是 new T() 或 null
    static Dictionary<FieldInfo, object> initial;
    /// <summary>
    /// The first call records every static field of the game assembly that is neither const nor
    /// readonly. Open generic types are skipped because their statics cannot be read. Later calls
    /// write values back: strings and value types first, then each non-null reference is replaced
    /// by a new instance of its type built through a possibly non-public constructor.
    /// </summary>
    public static void NewProcess()
    {
        initial = initial ?? typeof(loading).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var kv in initial.OrderBy(kv => kv.Value is string || kv.Value is ValueType ? 0 : 1))
            kv.Key.SetValue(null, kv.Value == null || kv.Value is string || kv.Value is ValueType ? kv.Value : Activator.CreateInstance(kv.Value.GetType(), true));
        // Set after the reset, which would otherwise restore the first recorded URL.
        NetMgr.serverUrl = "http://127.0.0.1:" + port + "/";
    }

    // 进程重新启动: 世界清空, 静态的事件中心换新, 再进 Loading
    public void Start()
    {
        Engine.Reset();
        // A new event centre drops listeners registered by objects of the previous run.
        typeof(GameEventConter).GetField("eventDispatcher", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new GameEventConter());
        Player.Boot();
    }

    // 退出, 真的重开进程 (静态数据回到初值, 只剩存档), 进入; url 给出时连那个地址
    public void Restart(string url = null)
    {
        Run("quit");
        NewProcess();
        // A given URL replaces the local one set by NewProcess.
        NetMgr.serverUrl = url ?? NetMgr.serverUrl;
        Start();
        Run("wait 2");
    }

    public static JsonObject Store(string key) { return SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(key)); }

    // 改存档里的一项, 如同离开期间时间走过
    public static void Edit(string key, string field, object value)
    {
        JsonObject o = Store(key);
        o[field] = value;
        PlayerPrefs.SetString(key, o.ToString());
    }

    // 存档里的日子改成昨天
    public static void Yesterday() { Edit(BraleTecDataMgr.BaiscSetting_dataUrl, "setting_Time", DateTime.Now.AddDays(-1).ToShortDateString()); }

    // 登录进入 Game 场景, 引导设为 guide (99 跳过引导)
    public Game LogIn(int guide = 99)
    {
        Run("wait 1");
        // The value is stored one below the wanted step before the authorization tap; a fresh
        // login moves 0 to 1, as StartTests checks.
        BraleTecBasicData.PlayerGuide = guide - 1;
        Run("tap loading onAuthorization", "wait 1");
        return this;
    }

    public void Run(params string[] commands)
    {
        foreach (string c in commands) Player.Run(c);
    }

    // look 打印的画面
    public string Look(string path = null)
    {
        screen.GetStringBuilder().Clear();
        Player.Look(path);
        return screen.ToString();
    }

    public string Said(string command)
    {
        screen.GetStringBuilder().Clear();
        Player.Run(command);
        return screen.ToString();
    }

    public static GameObject Find(string path) { return Kit.Find(path); }

    public void Dispose()
    {
        Engine.Reset();
        // IOException is ignored, so files still held do not fail the test.
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }
}
