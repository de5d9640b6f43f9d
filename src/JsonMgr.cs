/*
 * Loads a TextAsset from Resources by path and parses its text as a JSON array with SimpleJson.
 */
using SimpleJson;
using UnityEngine;

//Json配置表读取（Resources/Json下的配置表）

public class JsonMgr
{
    public static JsonArray DataManagerDeserializeArray(string path)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(path);
        return SimpleJson.SimpleJson.DeserializeObject<JsonArray>(textAsset.text);
    }
}

//工具命名空间，数据类以 using TlUtility 引用
namespace TlUtility
{
}
