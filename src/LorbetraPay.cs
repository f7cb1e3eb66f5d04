/*
 * Bridges the game and the Android activity. The u3dToJava_ methods call same-named methods on
 * Unity's current activity. The public javaToU3d_ methods take string values back, storing "0"/"1"
 * flags or firing the static payment callbacks. One instance is kept across scenes, and the
 * isShenHeBao flag changes how exit, init and payment behave.
 */
using UnityEngine;

public class LorbetraPay : MonoBehaviour
{
    #region 属性
    public static LorbetraPay Instance;
    private string TAG = "LorbetraPay";
    public bool isInit;
    //支付成功回调
    public static Callback PaySuccessCallback;
    //无支付通道回调（写一些勾选提示代码）
    public static Callback NoPaySdkCallback;
    //审核包
    public string isShenHeBao = "0";
    //是否显示商店（0：不显示，1：显示）
    public string isShowShop = "0";
    //是否显示公告（0：不显示，1：显示）
    public string isShowNotice = "0";

    //是否含有广告（0：不出广告，1：出广告）
    public string isShowAD = "0";
    #endregion
    #region 生命周期
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // Duplicates are destroyed, so Instance stays the first object.
            Destroy(this.gameObject);
        }
        // isInit starts false. It turns true when javaToU3d_InitEnd runs, or at once in
        // u3dToJava_initQuest when isShenHeBao is not "0".
        isInit = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        u3dToJava_initQuest();
    }
    #endregion
    #region Unity调用SDK
    
    /// <summary>
    /// 退出游戏接口
    /// </summary>
    public void u3dToJava_exit()
    {
        Debug.Log(TAG + " u3dToJava_exit");

        //退出游戏
        if(isShenHeBao != "0")
        {
            // Any value other than "0" quits directly and skips the activity call.
            Application.Quit();
            return;
        }

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_exit");
            }
        }
    }


    /// <summary>
    /// 初始化-unity->java
    /// </summary>
    public void u3dToJava_initQuest()
    {
        Debug.Log(TAG + " u3dToJava_initQuest-----游戏层初始化");
        if(isShenHeBao != "0")
        {
            isInit = true;
        }
        // The activity is still asked to initialise even when isInit was already set above.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_initQuest");
            }
        }
    }
    /// <summary>
    /// 支付接口
    /// 库存道具需求
    /// 0   100金币
    /// 1   200金币
    /// 2   500金币
    /// 3   700金币
    /// 4   99 金币弹窗
    /// 
    /// 90 - 礼包
    /// </summary>
    public void u3dToJava_msg(string str)
    {
        Debug.Log(TAG + " u3dToJava_msg == " + str);
        // Exit and init test for anything but "0", but this tests for exactly "1". In that case
        // the success callback fires at once and the activity is not called.
        if(isShenHeBao == "1")
        {
            Debug.Log(TAG + " is ShenHeBao.");
            if (PaySuccessCallback != null)
            {
                PaySuccessCallback();
            }
            return;
        }
        
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("u3dToJava_msg", str);
            }
        }

    }

    #endregion

    #region Java调用SDK 接口
    /// <summary>
    /// 支付社回调接口
    /// </summary>
    /// <param name="str">-- success : fail</param>
    public void javaToU3d_back(string str)
    {
        Debug.Log(TAG + " javaToU3d_back == " + str);
        
        // Only "Fail" or "fail" counts as failure; any other string, including an empty one, fires
        // the success callback. Neither callback is cleared after it runs, so it fires again on a
        // later result.
        if (str == "Fail" || str == "fail")
        {
            //回调
            if (NoPaySdkCallback != null)
            {
                NoPaySdkCallback();
            }
        }
        else
        {
            //回调
            if (PaySuccessCallback != null)
            {
                PaySuccessCallback();
            }
        }
    }
    /// <summary>
    /// 是否显示公告接口
    /// 0 不显示 1 显示 默认不显示
    /// </summary>
    public void javaToU3d_isShowNotice(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowNotice == " + str);
        
        // Stored as given; JALRITIA_LoginDayUI.Close compares it with "0".
        isShowNotice = str;
    }
    /// <summary>
    /// 是否显示是否显示商店
    /// 0 不显示 1 显示 默认不显示
    /// </summary>
    public void javaToU3d_isShowShop(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowShop == " + str);
        isShowShop = str;
    }

    /// <summary>
    /// 审核包
    /// 0 不是 1 是
    /// </summary>
    public void javaToU3d_isShenHeBao(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShenHeBao == " + str);
        // Changing this later only affects calls made afterwards, not an init already sent from
        // Start.
        isShenHeBao = str;
    }

    /// <summary>
    /// 有无广告配置
    /// 0 不显示 1 显示 默认不显示
    /// </summary>
    public void javaToU3d_isShowAD(string str)
    {
        Debug.Log(TAG + "javaToU3d_haveisShowAD =="+ str);
        isShowAD = str;
    }
    /// <summary>
    /// 初始化完成
    /// </summary>
    public void javaToU3d_InitEnd()
    {
        Debug.Log(TAG + "javaToU3d_InitEnd");
        isInit = true;
    }

    /// <summary>
    /// 获取100-700金币
    /// 0 100 例如
    /// 1 200
    /// 2 500
    /// 3 700
    /// </summary>
    public void javaToU3d_GetGold(string str)
    {
        Debug.Log(TAG + " javaToU3d_GetGold == " + str);
        Debug.LogError(TAG + "这里需要补道具");
        // Codes "0" to "3" add 100, 200, 500 and 700 to the "Golds" key; any other code changes
        // nothing, though the error above is still logged.
        if (str == "0")
        {
            int gold = PlayerPrefs.GetInt("Golds");
            gold = gold + 100;
            PlayerPrefs.SetInt("Golds", gold);
        }
        else if (str == "1")
        {
            int gold = PlayerPrefs.GetInt("Golds");
            gold = gold + 200;
            PlayerPrefs.SetInt("Golds", gold);
        }
        else if (str == "2")
        {
            int gold = PlayerPrefs.GetInt("Golds");
            gold = gold + 500;
            PlayerPrefs.SetInt("Golds", gold);
        }
        else if (str == "3")
        {
            int gold = PlayerPrefs.GetInt("Golds");
            gold = gold + 700;
            PlayerPrefs.SetInt("Golds", gold);
        }
    }
    #endregion
}
