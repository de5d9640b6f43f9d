// 替身: 游戏服务器的启动入口. 端口取第一个参数, 否则取环境变量 GAME_SERVER_PORT, 默认 8765; 一直运行到进程被结束.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8765");
            GameServer server = new GameServer();
            server.Start(port);
            Console.WriteLine("游戏服务器替身: http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
