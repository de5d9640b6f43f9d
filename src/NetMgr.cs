/*
 * Talks to the game server with JSON POSTs. post starts doPost as a coroutine on AsMgr.ins, and
 * doPost sends the body and passes the response text to ok, or calls fail on a network or HTTP
 * error. uploadInfo posts the player's progress and only logs the reply. GetMD5 returns a
 * 32-character lowercase hex MD5 of the UTF-8 bytes of a string.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using SimpleJson;
using UnityEngine;
using UnityEngine.Networking;

//与游戏服务器通信
public static class NetMgr
{
    //服务器地址  端口取环境变量 GAME_SERVER_PORT
    public static string serverUrl = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8765") + "/";

    public static void post(string api, string json, CallBack<string> ok, CallBack fail)
    {
        //协程挂在常驻的 AsMgr 上
        if (!AsMgr.ins)
        {
            // Without AsMgr.ins the request is never sent, and fail runs at once inside post.
            fail();
            return;
        }
        AsMgr.ins.StartCoroutine(doPost(api, json, ok, fail));
    }

    static IEnumerator doPost(string api, string json, CallBack<string> ok, CallBack fail)
    {
        UnityWebRequest www = new UnityWebRequest(serverUrl + api, "POST");
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");
        yield return www.SendWebRequest();

        // A status of 400 or above counts as an HTTP error, so fail runs for those replies. A
        // reply with status 200 and a non-zero code still reaches ok, such as the login error for
        // an empty code.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("@___post_fail__" + api + "__" + www.error);
            fail();
        }
        else
        {
            ok(www.downloadHandler.text);
        }
    }

    //上传玩家进度
    public static void uploadInfo()
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject.Add("openid", BraleTecUseInfo.myUserInfo().openid);
        jsonObject.Add("HighestLevel", BraleTecBasicData.HighestLevel);
        jsonObject.Add("score", BraleTecBasicData.NowScore);
        jsonObject.Add("gold", BraleTecBasicData.PlayerGold);

        post("userInfo", jsonObject.ToString(), (string res) =>
        {
            Debug.Log("@___uploadInfo__" + res);
        }, () => { });
    }

    public static string GetMD5(string str)
    {
        MD5 md5 = MD5.Create();
        byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < bytes.Length; i++)
        {
            sb.Append(bytes[i].ToString("x2"));
        }
        return sb.ToString();
    }
}
