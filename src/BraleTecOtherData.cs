/*
 * Persists two flags for the withdrawal prompts as one JSON string in PlayerPrefs. Each property
 * setter saves at once, so assigning through a property is enough to persist it. loading_UserData
 * either restores the saved values or writes the defaults (true and 0) on first run.
 */
using System.Text;
using SimpleJson;
using UnityEngine;


/// <summary>
/// 记录游戏其他数据
/// </summary>
public class braleTecOtherData : MonoBehaviour
{
    //游戏数据  的  本地存储路径
    static string dataUrl = "braleTec_SynthesisBall_other_Data";

    //本局游戏过后是否显示提现动画
    private static bool isShowTixianPoint = true;
    public static bool IsShowTixianPoint
    {
        get { return isShowTixianPoint; }
        set
        {
            isShowTixianPoint = value;
            writeData();
        }
    }

    //本局游戏显示提现图标
    private static int isShowTixianGuide = 0;
    public static int IsShowTixianGuide
    {
        get { return isShowTixianGuide; }
        set
        {
            isShowTixianGuide = value;
            writeData();
        }
    }

    //读取本地保存数据
    public static void loading_UserData()
    {
        // A key that exists but holds an empty string is treated as no save, and the defaults are
        // written over it.
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
            return;
        }

        initData();
        writeData();
    }
    private static void initData()
    {
        isShowTixianPoint = true;
        isShowTixianGuide = 0;
    }
    static void readData()
    {
        JsonObject my_jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));

        if (my_jsonObj.ContainsKey("isShowTixianPoint"))
        {
            int showInt = my_jsonObj.GetInt("isShowTixianPoint");
            // The bool is stored as an int: any positive value reads back as true, and zero or a
            // negative value as false.
            isShowTixianPoint = (showInt>0)? true : false;
        }
        if (my_jsonObj.ContainsKey("isShowTixianGuide"))
        {
            isShowTixianGuide = my_jsonObj.GetInt("isShowTixianGuide");
        }
    }
    static void writeData()
    {
        JsonObject my_jsonObj = new JsonObject();

        int showInt = (isShowTixianPoint)?1:0;
        my_jsonObj.Add("isShowTixianPoint", showInt);
        my_jsonObj.Add("isShowTixianGuide", isShowTixianGuide);

        string outputJsonStr = my_jsonObj.ToString();

        PlayerPrefs.SetString(dataUrl, outputJsonStr);
    }

}
