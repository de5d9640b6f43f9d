/*
 * Keeps the user's profile (openid, invite code, avatar URL and nickname) in memory and mirrors it
 * into PlayerPrefs as JSON. saveUserInfo and ClearUserInfo replace the in-memory object and save
 * at once. loading_UserData replaces it only when a non-empty save exists.
 */
using System.Text;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 用户信息
/// </summary>
public class BraleTecUseInfo : MonoBehaviour
{
    //游戏数据  的  本地存储路径
    static string dataUrl = "braleTec_SynthesisBall_UseInfo_Data";

    public static UserInfo myData = new UserInfo();

    //读取本地保存数据
    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            myData = readData();
        }
    }

    public static UserInfo myUserInfo()
    {
        return myData;
    }

    public static void saveUserInfo(UserInfo data)
    {
        // The passed object itself becomes the stored profile, so later changes to it show up here
        // but are saved only on the next write.
        myData = data;
        writeData();
    }

    public static void ClearUserInfo()
    {
        myData = new UserInfo();
        writeData();
    }
    public static bool checkHaveLogin()
    {
        // Login is judged by openid alone: an openid equal to the empty string counts as not
        // logged in.
        if (myData.openid == "")
            return false;
        return true;
    }
    static UserInfo readData()
    {
        JsonObject my_jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));

        UserInfo m_userInfo = new UserInfo();
        m_userInfo.openid = my_jsonObj.GetString("openid");
        m_userInfo.inviteCode = my_jsonObj.GetString("inviteCode");
        m_userInfo.headImgUrl = my_jsonObj.GetString("headImgUrl");
        m_userInfo.nickName = my_jsonObj.GetString("nickName");

        return m_userInfo;
    }

    //保存josn数据
    static void writeData()
    {
        JsonObject my_jsonObj = new JsonObject();
        my_jsonObj.Add("openid", myData.openid);
        my_jsonObj.Add("inviteCode", myData.inviteCode);
        my_jsonObj.Add("headImgUrl", myData.headImgUrl);
        my_jsonObj.Add("nickName", myData.nickName);

        string outputJsonStr = my_jsonObj.ToString();
        PlayerPrefs.SetString(dataUrl, outputJsonStr);
    }

}
