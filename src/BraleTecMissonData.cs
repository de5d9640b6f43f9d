/*
 * Tracks progress for each task defined in the bundled Json/misson table and saves it in
 * PlayerPrefs. Loading always rebuilds the task list from the table, then copies saved nowTime and
 * pass values onto tasks matched by name, so the table decides which tasks exist. AddMissonNum and
 * missonComplete update a task, raise UpdateBottomBox and save. DataUpdate clears all progress.
 */
using SimpleJson;
using System.Collections.Generic;
using TlUtility;
using UnityEngine;

public class BraleTecMissonData : MonoBehaviour
{
    
    //本地保存数据
    private static string dataUrl = "braleTec_SynthesisBall_Misson_Data";

    public static List<MissonData> MissonList = new List<MissonData>();
    private static string localData_Url = "Json/misson";

    public static void loading_UserData()
    {
        // The table loads first because readData only overlays saved progress onto the list built
        // here. Saved tasks no longer in the table are dropped.
        initData();
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
        }            
    }

    //服务器更新数据后更新本地
    public static void DataUpdate()
    {
        int size = MissonList.Count;
        for( int i = 0; i < size; i++)
        {
            // Clears both progress and claim state of every task before saving.
            MissonList[i].nowTime = 0;
            MissonList[i].pass = 0;
        }       
        writeData();
    }

    private static void initData()
    {
        JsonArray array = JsonMgr.DataManagerDeserializeArray(localData_Url);
        List<MissonData> missonList = new List<MissonData>();
        foreach (JsonObject _jsonObject in array)
        {
            MissonData data = new MissonData();
            // id is the row position in the table, e.g. the third row gets 2.
            data.id = missonList.Count;
            data.name = _jsonObject.GetString("Name");
            data.num = _jsonObject.GetInt("Num");         
            data.maxTime = _jsonObject.GetInt("time");

            missonList.Add(data);
        }
        MissonList = missonList;
    }

    private static void readData()
    {
        JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));

        List<MissonData> localMissonList = new List<MissonData>();

        if (obj.ContainsKey("MissonList"))
        {    
            var dataList = obj.GetJsonArray("MissonList");
            foreach (JsonObject _jsonObject in dataList)
            {
                MissonData data = new MissonData();
                data.id = _jsonObject.GetInt("id");
                data.name = _jsonObject.GetString("name");
                data.nowTime = _jsonObject.GetInt("nowTime");
                data.pass = _jsonObject.GetInt("pass");
                localMissonList.Add(data);
            }
        }

        foreach( MissonData data in MissonList)
        {
           // Tasks are matched by name, so a renamed task starts over. num and maxTime always come
           // from the table.
           MissonData mLocalData = localMissonList.Find(missonData => missonData.name == data.name);
            if(mLocalData != null)
            {
                data.nowTime = mLocalData.nowTime;
                data.pass = mLocalData.pass;
            }
           
        }
    }

    /// <summary>
    /// Only id, name, nowTime and pass are saved; the rest is rebuilt from the table on load.
    /// </summary>
    private static void writeData()
    {
        JsonObject obj = new JsonObject();
        JsonArray array = new JsonArray();

        foreach(MissonData data in MissonList)
        {
            JsonObject _jsonObject = new JsonObject();
            _jsonObject.Add("id", data.id);
            _jsonObject.Add("name", data.name);
            _jsonObject.Add("nowTime", data.nowTime);
            _jsonObject.Add("pass", data.pass);
            array.Add(_jsonObject);
        }

        obj.Add("MissonList", array);

        string strData = obj.ToString();
        PlayerPrefs.SetString(dataUrl, strData);
    }

    public static void AddMissonNum(string name)
    {
        foreach(MissonData data in MissonList)
        {
            if(data.name == name)
            {
                data.nowTime++;
                // Progress is capped at maxTime, e.g. with maxTime 3 further calls stay at 3. An
                // unknown name changes nothing but still fires the event and saves.
                if(data.nowTime > data.maxTime)
                {
                    data.nowTime = data.maxTime;
                }
                break;
            }
        }

        GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
        writeData();
    }
    
    public static void missonComplete(string name)
    {
        foreach (MissonData data in MissonList)
        {
            if (data.name == name )
            {
                data.pass = 1;
                break;
            }
        }

        GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
        writeData();
    }

    //返回未点击的任务
    public static int haveComplete()
    {
        int num = 0;
        foreach (MissonData data in MissonList)
        {
            // Counts tasks that reached their target but are not yet marked passed, e.g. nowTime 3
            // of 3 with pass 0.
            if (data.pass == 0 && data.nowTime >= data.maxTime)
            {
                num++;
            }
        }
        return num;
    }


}


/// <summary>
/// Progress record for one task, where pass becomes 1 through missonComplete and is cleared to 0 by
/// DataUpdate.
/// </summary>
public class MissonData
{
    public int id;
    public string name = "";
    public int num = 1;
    public int nowTime = 0;
    public int maxTime = 9999;
    public int pass = 0;
}
