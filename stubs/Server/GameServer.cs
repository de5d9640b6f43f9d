// 替身: 游戏的服务器. 127.0.0.1 上的 HttpListener, 一个线程依次回答 NetMgr 的 POST:
// gameSetting (旁边 settings.json 的设置 + 当前毫秒时间戳), login (登录 code 换用户), cash (提现打款),
// userInfo (玩家进度), newPlayer (新玩家/新的一天通知); GET head.png 是发给用户的头像.
// 回答格式 {"code":0,"data":{...}}, 请求有误时 code 不为 0 并带 msg. 用户和记录只存在内存里.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
    public class GameServer
    {
        public string settingsFile = Path.Combine(AppContext.BaseDirectory, "settings.json");
        public Dictionary<string, JsonObject> users = new Dictionary<string, JsonObject>();
        public Dictionary<string, JsonNode> userInfos = new Dictionary<string, JsonNode>();
        public List<JsonNode> cashes = new List<JsonNode>();
        public List<JsonNode> newPlayers = new List<JsonNode>();

        HttpListener listener;
        int port;

        public void Start(int port)
        {
            this.port = port;
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return; //已停止
                }

                string api = ctx.Request.Url.AbsolutePath.Trim('/');
                byte[] body;
                int status = 200;
                if (api == "head.png")
                {
                    ctx.Response.ContentType = "image/png";
                    body = HeadPng();
                }
                else
                {
                    JsonObject res;
                    try
                    {
                        string text = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        res = Answer(api, JsonNode.Parse(text == "" ? "{}" : text));
                    }
                    catch (Exception e)
                    {
                        res = Error(-1, e.Message);
                        status = 400;
                    }
                    if (res == null)
                    {
                        res = Error(404, "没有这个接口: " + api);
                        status = 404;
                    }
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    body = Encoding.UTF8.GetBytes(res.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
                }
                Console.WriteLine("[GameServer] " + ctx.Request.HttpMethod + " /" + api + " -> " + status);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        JsonObject Answer(string api, JsonNode req)
        {
            string openid = (string)req["openid"];
            switch (api)
            {
                case "gameSetting":
                    return Ok(new JsonObject
                    {
                        ["game_setting"] = JsonNode.Parse(File.ReadAllText(settingsFile)),
                        ["timestemp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                    });

                case "login":
                    string code = (string)req["code"];
                    if (string.IsNullOrEmpty(code))
                        return Error(1, "登录code无效");
                    // Any non-empty code is accepted and turned into a fixed user from its hash,
                    // whereas a real WeChat login exchanges the code with WeChat.
                    string hash = Md5(code);
                    openid = "o" + hash.Substring(0, 27);
                    JsonObject user = new JsonObject
                    {
                        ["openid"] = openid,
                        ["nickName"] = "微信用户" + hash.Substring(27, 4),
                        ["headImgUrl"] = "http://127.0.0.1:" + port + "/head.png",
                        ["inviteCode"] = hash.Substring(0, 6).ToUpper()
                    };
                    users[openid] = user;
                    return Ok(user.DeepClone());

                case "cash":
                    int money = req["money"]?.GetValue<int>() ?? 0;
                    int goodsId = req["goods_id"]?.GetValue<int>() ?? 0;
                    if (string.IsNullOrEmpty(openid))
                        return Error(2, "用户不存在");
                    if (money <= 0)
                        return Error(3, "提现金额有误");
                    cashes.Add(req.DeepClone());
                    int total = 0;
                    foreach (JsonNode c in cashes)
                        if ((string)c["openid"] == openid)
                            total += c["money"].GetValue<int>();
                    Console.WriteLine("[GameServer] 向 " + openid + " 打款 " + money + " 分 (档位 " + goodsId + ")");
                    return Ok(new JsonObject { ["money"] = money, ["goods_id"] = goodsId, ["total"] = total });

                case "userInfo":
                    if (string.IsNullOrEmpty(openid))
                        return Error(2, "用户不存在");
                    userInfos[openid] = req.DeepClone();
                    return Ok(new JsonObject());

                case "newPlayer":
                    newPlayers.Add(req.DeepClone());
                    return Ok(new JsonObject { ["count"] = newPlayers.Count });
            }
            return null;
        }

        static JsonObject Ok(JsonNode data)
        {
            return new JsonObject { ["code"] = 0, ["data"] = data };
        }

        static JsonObject Error(int code, string msg)
        {
            return new JsonObject { ["code"] = code, ["msg"] = msg };
        }

        static string Md5(string s)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLower();
        }

        //2x2 的 RGBA 头像: 每行前面一个过滤字节 0
        static byte[] HeadPng()
        {
            byte[] raw = { 0, 255, 200, 0, 255, 0, 120, 200, 255, 0, 0, 120, 200, 255, 255, 200, 0, 255 };
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                zs.Write(raw, 0, raw.Length);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, 2, 0, 0, 0, 2, 8, 6, 0, 0, 0 });
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] t = Encoding.ASCII.GetBytes(type);
            BigEndian(s, (uint)data.Length);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            BigEndian(s, Crc(Crc(0xFFFFFFFF, t), data) ^ 0xFFFFFFFF);
        }

        static void BigEndian(Stream s, uint v)
        {
            s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
        }

        static uint Crc(uint c, byte[] data)
        {
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c;
        }
    }
}
