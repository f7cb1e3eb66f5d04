using UnityEngine;
[System.Serializable]
public class PlayerDate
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
    static PlayerDate playerDate;
    //----------------------
    static JsonManager()
    {
        if (playerDate == null)
        {
            if (PlayerPrefs.HasKey(Key))
            {
                Load();
            }
            else
            {
                playerDate = JsonUtility.FromJson<PlayerDate>(Origin);
                Save();
            }
        }
        Load();
    }
    //=========全局方法============
    public static void AddGoldWithCount(int Count)
    {
        playerDate.Gold += Count;
        JsonManager.Save();
    }
    public static void AddGoldWithType(string type)
    {
        //判断
        int count = -1;
        switch (type)
        {
            case "0":
            case "1":
            case "2":
                count = ItemDate.GoldType[int.Parse(type)];
                break;
            case "90":
                count = ItemDate.GoldType[3];
                break;
            case "99":
                count = ItemDate.GoldType[4];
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
        if (Count <= playerDate.Gold)
        {
            playerDate.Gold -= Count;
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
        Debug.Log(TAG + " ===Save=== " + playerDate);
        //Json文本
        string playerJsonText = JsonUtility.ToJson(playerDate);
        PlayerPrefs.SetString(Key, playerJsonText);
    }
    //加载存档
    static void Load()
    {
        string playerJsonText = PlayerPrefs.GetString(Key);
        Debug.Log(TAG + " ===Load=== " + playerJsonText);
        playerDate = JsonUtility.FromJson<PlayerDate>(playerJsonText);
    }
    //清理缓存
    public static void ClearData()
    {

        Debug.Log(TAG + " ===Clear=== ");
        playerDate = JsonUtility.FromJson<PlayerDate>(Origin);
        Save();
    }
}
