// 替身: Unity 引擎 (UnityEngine) 的资源, 存档, 动画器, 物理组件, 场景管理 (UnityEngine.SceneManagement)
// 与网络请求 (UnityEngine.Networking). Unity 在这里无法运行, 只按脚本调用到的成员重写.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's storage, resources, animator, physics, scene loading and web requests in
    /// plain .NET. Prefs live in a JSON file under a save folder, and Resources serves registered
    /// prefab builders and files beside the program. The Animator runs from tables a prefab fills
    /// in, and scene loads and web requests finish inside the stub's own frame loop.
    /// </summary>
    public static class Application
    {
        static string persistent;
        // 存档目录: 环境变量 GAME_DATA_DIR, 否则程序目录下的 save
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                    persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(AppContext.BaseDirectory, "save");
                return persistent;
            }
            // Unity's path is read-only and chosen per platform; here it can be set, which makes
            // it absolute and creates the folder.
            set
            {
                persistent = Path.GetFullPath(value);
                Directory.CreateDirectory(persistent);
            }
        }
        public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string loadedFrom;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    data = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return data;
            }
        }
        // 每次修改即写入文件, 进程结束后仍在
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
        /// <summary>
        /// Unity keeps prefs until quit or Save; here each set or delete rewrites the whole file at
        /// once.
        /// </summary>
        static void Set(string key, string v) { Data[key] = v; Save(); }
        static string Get(string key, char type)
        {
            return Data.TryGetValue(key, out string v) && v.Length > 0 && v[0] == type ? v.Substring(2) : null;
        }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void SetString(string key, string v) { Set(key, "s:" + v); }
        public static string GetString(string key, string def = "") { return Get(key, 's') ?? def; }
        public static void SetInt(string key, int v) { Set(key, "i:" + v); }
        public static int GetInt(string key, int def = 0) { string v = Get(key, 'i'); return v == null ? def : int.Parse(v); }
    }

    public class TextAsset : Object
    {
        public string text;
    }
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }
    // 保留下载的字节, 尺寸读自 PNG 头
    public class Texture2D : Texture
    {
        internal byte[] data = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Unity decodes PNG and JPG pixels; this keeps the bytes and reads only the size from a
        /// PNG header, returning false and leaving the size for anything else.
        /// </summary>
        public bool LoadImage(byte[] bytes)
        {
            data = bytes;
            if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the loaded bytes unchanged, not an encoding of pixels.
        /// </summary>
        public byte[] EncodeToPNG() { return data; }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }
    public class AudioClip : Object { }
    public class PhysicsMaterial2D : Object
    {
        public float bounciness, friction = 0.4f;
    }

    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        // src/Resources 复制到程序目录下
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        // 播放器登记预制体: 路径 -> 构建器
        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            builders[path] = builder;
            prefabs.Remove(path);
        }
        static GameObject Prefab(string path)
        {
            if (!prefabs.TryGetValue(path, out GameObject go) && builders.TryGetValue(path, out Func<GameObject> b))
            {
                Engine.assetBuild++;
                try { go = b(); }
                finally { Engine.assetBuild--; }
                go.name = path.Substring(path.LastIndexOf('/') + 1);
                go.builder = b;
                prefabs[path] = go;
            }
            return go;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Registered prefab builders are checked before files, and a found file is only ever read
        /// as a TextAsset.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            GameObject prefab = Prefab(path);
            if (prefab != null)
            {
                if (type.IsInstanceOfType(prefab)) return prefab;
                if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
                return null;
            }
            string key = type.Name + ":" + path;
            if (assets.TryGetValue(key, out Object cached)) return cached;
            Object asset = null;
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
                asset = new TextAsset { text = File.ReadAllText(file), name = Path.GetFileName(path) };
            // 没有文件的图片与声音是空白占位, 以路径命名
            else if (type == typeof(Sprite)) asset = new Sprite { name = path };
            else if (type == typeof(AudioClip)) asset = new AudioClip { name = path };
            if (asset != null) assets[key] = asset;
            return asset;
        }
        /// <summary>
        /// Only registered prefabs are returned, sorted by path; files in the folder are skipped.
        /// </summary>
        public static Object[] LoadAll(string folderPath)
        {
            return builders.Keys.Where(k => k.StartsWith(folderPath.TrimEnd('/') + "/")).OrderBy(k => k)
                .Select(k => (Object)Prefab(k)).ToArray();
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        /// <summary>
        /// Holds seconds spent in the state, not the clip fraction Unity reports.
        /// </summary>
        public float normalizedTime;
        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    // 动画器: 当前状态, 触发器与布尔量; 预制体可设定触发器通往的状态, 以及进入某状态多久后经 SendMessage 调用的动画事件
    public class Animator : Behaviour
    {
        public string state = "Idle";
        public Dictionary<string, string> transitions = new Dictionary<string, string>();
        public List<(string state, float time, string method)> events = new List<(string, float, string)>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        List<(string state, float time, string method)> pending = new List<(string state, float time, string method)>();
        float stateTime;
        bool playing = true;
        // 有退出时间的状态: 在这之前设下的触发器要等到这么多秒后才转换
        public Dictionary<string, float> exitTimes = new Dictionary<string, float>();
        // 状态的动画片段把物体缩放到的大小
        public Dictionary<string, Vector3> scales = new Dictionary<string, Vector3>();
        string held;

        string entry;
        // 启用时从起始状态开始 (重新启用也回到起始状态), 如同 Unity
        void OnEnable() { Enter(entry = entry ?? state); }
        void Enter(string s)
        {
            state = s;
            stateTime = 0;
            playing = true;
            held = null;
            pending = events.Where(e => e.state == s).ToList();
            if (scales.TryGetValue(s, out Vector3 scale)) transform.localScale = scale;
        }
        /// <summary>
        /// A trigger without an entry is dropped, not kept set until consumed as in Unity, and the
        /// target state does not depend on the current state.
        /// </summary>
        public void SetTrigger(string name)
        {
            if (!transitions.TryGetValue(name, out string s)) return;
            if (exitTimes.TryGetValue(state, out float exit) && stateTime < exit) held = s;
            else Enter(s);
        }
        public void SetBool(string name, bool v)
        {
            bools[name] = v;
            if (transitions.TryGetValue(name + "=" + v, out string s)) Enter(s);
        }
        public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName); }
        public void StopPlayback() { playing = false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state, normalizedTime = stateTime }; }
        public void Update(float deltaTime)
        {
            if (!playing) return;
            stateTime += deltaTime;
            foreach (var e in pending.ToList())
                if (stateTime >= e.time - 1e-4f)
                {
                    pending.Remove(e);
                    gameObject.SendMessage(e.method);
                }
            if (held != null && stateTime >= exitTimes[state]) Enter(held);
        }
        internal override void EngineTick() { Update(Time.deltaTime); }
    }

    // 物理不模拟: 刚体与碰撞体只保存数值, 接触由播放器送达
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        /// <summary>
        /// Adds the force straight to velocity, ignoring mass and time step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force; }
    }
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial = new PhysicsMaterial2D();
    }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }
    public class Collision2D
    {
        public Collider2D collider;
        public Collider2D otherCollider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }
    public class Renderer : Behaviour { }
    public class TrailRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }

    // 声音不播放: 只记下并写日志
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public List<string> played = new List<string>();
        public void Play()
        {
            isPlaying = true;
            if (clip) Record(clip);
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { if (c) Record(c); }
        void Record(AudioClip c)
        {
            played.Add(c.name);
            Debug.Log("AudioSource " + name + " 播放 " + c.name);
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }
    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    // 屏幕坐标与世界坐标相同
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 p = rect.InverseTransformPoint(screenPoint);
            Rect r = rect.rect;
            return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // 场景由播放器登记; 异步载入进度到 0.9, 允许激活后在帧末换场景
    public static class SceneManager
    {
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static AsyncOperation loadingOp;
        static string loadingName;
        public static void Register(string name, Action build) { scenes[name] = build; }

        /// <summary>
        /// Unity completes this in the next frame and logs an error for an unknown scene; here the
        /// new scene is built at once, and an unregistered name throws after the old scene is
        /// already cleared.
        /// </summary>
        public static void LoadScene(string name)
        {
            Engine.ClearScene();
            Engine.Build(() => { scenes[name](); return 0; });
        }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            loadingOp = new AsyncOperation { allowSceneActivation = true };
            loadingName = name;
            Engine.endOfFrame -= Tick;
            Engine.endOfFrame += Tick;
            return loadingOp;
        }
        static void Tick()
        {
            if (loadingOp == null) return;
            if (loadingOp.progress < 0.9f) loadingOp.progress = Math.Min(0.9f, loadingOp.progress + 0.3f);
            else if (loadingOp.allowSceneActivation)
            {
                AsyncOperation op = loadingOp;
                loadingOp = null;
                LoadScene(loadingName);
                op.progress = 1;
                op.isDone = true;
            }
        }
        internal static void Reset() { loadingOp = null; }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(data); } }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(data);
                return t;
            }
        }
    }
    public class UploadHandler { internal byte[] data; }
    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    // 真实的 HTTP, 经 HttpClient; 为了帧循环的确定性, 发送时同步完成
    public class UnityWebRequest : IDisposable
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        public string url, method;
        public DownloadHandler downloadHandler;
        public UploadHandler uploadHandler;
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }
        Dictionary<string, string> headers = new Dictionary<string, string>();

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler d, UploadHandler u) : this(url, method) { downloadHandler = d; uploadHandler = u; }
        public static UnityWebRequest Get(string url) { return new UnityWebRequest(url, "GET", new DownloadHandlerBuffer(), null); }
        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        /// <summary>
        /// Unity's default has no timeout; this client gives up after five seconds, and any
        /// exception becomes a connection error.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                var msg = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                {
                    msg.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                    if (headers.TryGetValue("Content-Type", out string ct)) msg.Content.Headers.TryAddWithoutValidation("Content-Type", ct);
                }
                foreach (var h in headers) if (h.Key != "Content-Type") msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                HttpResponseMessage res = client.Send(msg);
                if (downloadHandler == null) downloadHandler = new DownloadHandlerBuffer();
                downloadHandler.data = res.Content.ReadAsByteArrayAsync().Result;
                result = res.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                if (!res.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)res.StatusCode;
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.GetBaseException().Message;
            }
            isDone = true;
            return new UnityWebRequestAsyncOperation { webRequest = this, isDone = true, progress = 1 };
        }
        public void Dispose() { }
    }
}
