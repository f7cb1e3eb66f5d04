/*
 * Keeps player gold in a serializable PlayerData object, stored as JSON text in PlayerPrefs under
 * one key. The static constructor creates the default data on first run and loads it. Each public
 * method changes the in-memory gold and then saves the whole object back.
 */
using UnityEngine;
[System.Serializable]
public class PlayerData
{
    //黄金的数量
    public int Gold;
}

public class JsonManager
{
    //============记录===========
    //输出标签
    static string TAG = "JsonManager";
    //储存Key
    private static string Key = "the_player_data";
    //初始文本
    static string Origin = "{\"Gold\":\"300\"}";
    static string Test = "{\"Gold\":\"300\"}";
    //玩家数据
    static PlayerData playerData;
    //----------------------
    static JsonManager()
    {
        // Runs once, before the class is first used. Without a stored key, the default JSON is
        // parsed and saved, so the final Load always has text to read.
        if (playerData == null)
        {
            if (PlayerPrefs.HasKey(Key))
            {
                Load();
            }
            else
            {
                playerData = JsonUtility.FromJson<PlayerData>(Origin);
                Save();
            }
        }
        Load();
    }
    //=========全局方法============
    public static void AddGoldWithCount(int Count)
    {
        playerData.Gold += Count;
        JsonManager.Save();
    }
    public static void AddGoldWithType(string type)
    {
        //判断
        int count = -1;
        // Codes "0" to "2" index GoldType directly, "90" maps to entry 3 and "99" to entry 4; any
        // other code returns without changing gold.
        switch (type)
        {
            case "0":
            case "1":
            case "2":
                count = ItemData.GoldType[int.Parse(type)];
                break;
            case "90":
                count = ItemData.GoldType[3];
                break;
            case "99":
                count = ItemData.GoldType[4];
                break;
            default:
                return;

        }
        AddGoldWithCount(count);
        Save();
    }
    //支付
    public static bool PayGold(int Count)
    {
        // Gold is only deducted when it covers Count; e.g. paying 500 with 300 gold returns false
        // and nothing is saved.
        if (Count <= playerData.Gold)
        {
            playerData.Gold -= Count;
            Save();
            return true;
        }
        else
        {
            return false;
        }
    }
    //============存档============
    //储存数据
    static void Save()
    {
        Debug.Log(TAG + " ===Save=== " + playerData);
        //Json文本
        string playerJsonText = JsonUtility.ToJson(playerData);
        PlayerPrefs.SetString(Key, playerJsonText);
    }
    //加载存档
    static void Load()
    {
        string playerJsonText = PlayerPrefs.GetString(Key);
        Debug.Log(TAG + " ===Load=== " + playerJsonText);
        playerData = JsonUtility.FromJson<PlayerData>(playerJsonText);
    }
    //清理缓存
    public static void ClearData()
    {

        Debug.Log(TAG + " ===Clear=== ");
        playerData = JsonUtility.FromJson<PlayerData>(Origin);
        Save();
    }
}
