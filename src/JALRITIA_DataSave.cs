/*
 * Keeps the player's gold as one integer in PlayerPrefs under the "Gold" key, with static methods
 * to add, pay, overwrite and read it. Every method reads and writes that key directly, so the
 * value persists between sessions and no object holds state.
 */
using UnityEngine;
public class DataSaveName
{
    public static string GoldName = "Gold";
    public static string PlayName = "PlayName";
}
public class JALRITIA_DataSave
{
    static string TAG = "JALRITIA_DataSave ";
    /// <summary>
    /// 添加金币
    /// </summary>
    /// <returns>当前金币数目</returns>
    public static int AddGold(int num)
    {
        // Seeds the key with 0 so that the sum below starts from zero on first use.
        if (!PlayerPrefs.HasKey(DataSaveName.GoldName))
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, 0);
        }
        if (num < 0)
        {
            Debug.LogWarning(TAG + string.Empty);
        }
        PlayerPrefs.SetInt(DataSaveName.GoldName, PlayerPrefs.GetInt(DataSaveName.GoldName) + num);
        return PlayerPrefs.GetInt(DataSaveName.GoldName);
    }
    /// <summary>
    /// 支付金币
    /// </summary>
    public static bool PayGold(int num)
    {
        bool isFlag = false;
        // Gold is only deducted when the balance covers num; e.g. a balance of 50 with num 80
        // returns false and leaves 50.
        if (PlayerPrefs.GetInt(DataSaveName.GoldName) >= num)
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, PlayerPrefs.GetInt(DataSaveName.GoldName) - num);
            isFlag = true;
        }
        return isFlag;
    }
    /// <summary>
    /// 设置金币
    /// </summary>
    public static int SetGold(int num)
    {
        PlayerPrefs.SetInt(DataSaveName.GoldName, num);
        return PlayerPrefs.GetInt(DataSaveName.GoldName);
    }
    /// <summary>
    /// 获取金币
    /// </summary>
    public static int GetGold()
    {
        if (!PlayerPrefs.HasKey(DataSaveName.GoldName))
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, 0);
        }
        return PlayerPrefs.GetInt(DataSaveName.GoldName);
    }
}
