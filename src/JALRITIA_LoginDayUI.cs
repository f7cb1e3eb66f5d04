/*
 * Drives a seven-day sign-in panel. It stores the sign-in count and the date of the last sign-in
 * in PlayerPrefs, shows one marker per sign-in, and allows one sign-in per calendar day. Each
 * sign-in grants a reward based on the day and closes the panel a second later. After seven
 * sign-ins, a new day clears both keys so the cycle restarts. Test mode overwrites the stored
 * values in Awake, before Start reads them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;




public class JALRITIA_LoginDayUI : MonoBehaviour
{

    #region 属性
    private string TAG = "SevenDayLogon";

    //改名，用来测试
    [Header("开启测试登录")]
    [Tooltip("勾选之后会根据以下的两个参数设定签到的状态")]
    public bool IsTest = true;


    public Button SignBtn;
    public Button CloseBtn;
    public GameObject noticeBG;
    public const string SignNumPrefs = "SignNum";
    public const string SignDataPrefs = "SignData";
    int signNum;
    DateTime today;
    DateTime beforeDay = new DateTime();

    [Header("测试日期")]
    [Tooltip("格式：YYYY/MM/DD")]
    public string TestDay;

    [Header("测试已经签到次数")]
    [Tooltip("默认为0，不可超过7")]
    [Range(0, 7)]
    public int TesdSignNum = -1;

    [Header("签到按钮图标")]
    [Tooltip("0,已签到;1,签到")]
    public Sprite[] btnSprite;

    [Space]
    [Header("签到成功图标-不修改")]
    public GameObject[] signIma;

    [Header("签到按钮-不修改")]
    public Button signBtn;


    #endregion
    void Awake()
    {
        noticeBG = GameObject.Find("NoticeUI");
        // The notice is hidden by zero scale rather than deactivated, so Close can bring it back
        // by restoring the scale.
        noticeBG.transform.localScale = Vector3.zero;
        gameObject.SetActive(true);

        //开启测试状态
        if (IsTest)
        {
            //测试日期更改
            PlayerPrefs.SetString(SignDataPrefs, TestDay);
            //上一次登陆次数更改
            PlayerPrefs.SetInt(SignNumPrefs, TesdSignNum);
        }
       
        
        

    }
    // Start is called before the first frame update
    #region 生命周期
    void Start()
    {
        //1.图标设置
        //i最好是小于7,foreach(type 别名 in 数据容器)
        foreach (GameObject go in signIma)
        {
            go.SetActive(false);
        }

        //2.按钮绑定
        CloseBtn.onClick.AddListener(() =>
        {
            Close();
        });

        SignBtn.onClick.AddListener(() =>
        {
            OnSignClick();
        });

        //3.判断和读取
        //得到今天的日期
        today = System.DateTime.Today;
        Debug.Log(TAG + " today is " + today.ToString());
        //读取玩家数据，上一次登录的次数和日期
        signNum = PlayerPrefs.GetInt(SignNumPrefs);
        // A missing or unreadable date falls back to the default DateTime, which never matches
        // today, so signing is allowed.
        if (!DateTime.TryParse(PlayerPrefs.GetString(SignDataPrefs), out beforeDay))
        {
            beforeDay = new DateTime();
        }
        //判断是否已经领取完了所有的礼物
        SignIsMax();

        //若日期相差一天，且已经签到满了7次
        if (!IsOneDay(beforeDay, today) && signNum == 7)
        {
            //清空 key类似于数据的索引,索引是通过key来确定排序
            PlayerPrefs.DeleteKey(SignNumPrefs);
            // Both keys are removed only when seven sign-ins are complete and the last one was not
            // today.
            PlayerPrefs.DeleteKey(SignDataPrefs);
            signNum = 0;

        }

        //刷新界面
        RefreshView();

    }

    void Update()
    {
        // Clamps the count to 0..7 and writes it back to PlayerPrefs on every frame.
        SignIsMax();
    }
    #endregion
    #region 工具方法
    void Close()
    {
        //关闭自身
        if (LorbetraPay.Instance.isShowNotice != "0")
        {
            // If the notice flag is anything but "0", the hidden notice is restored to full scale
            // before this panel is destroyed.
            noticeBG.transform.localScale = Vector3.one;
        }
        Destroy(gameObject);
    }
    void OnSignClick()
    {
        /*点击签到时：
         * 1.判断今天是否签过到
         * 2.点击按钮只能往前累加
         * 2.1properduce 产生
         * 3.刷新UI
         * 4.签到成功
        */
        if (!IsOneDay(beforeDay, today))
        {
            // The date saved here makes IsOneDay true for the rest of the day, so further clicks
            // do nothing.
            signNum += 1;
            beforeDay = today;
            Debug.Log(TAG + " OnSignClick and SignDay " + signNum);
            PlayerPrefs.SetString(SignDataPrefs, today.ToString());
            PlayerPrefs.SetInt(SignNumPrefs, signNum);
            RefreshView();

            // The reward is chosen from the new count, and the panel is destroyed one second
            // later.
            UserGift();
            DestroySelf();
        }
    }

    void RefreshView()
    {
        foreach (GameObject go in signIma)
        {
            go.SetActive(false);
        }
        // signIma needs at least signNum entries; the count is clamped to at most 7.
        for (int i = 0; i < signNum; i++)
        {
            signIma[i].SetActive(true);
        }
        // If the player has already signed today, the button is disabled; otherwise it is enabled
        // and given the second sprite.
        if (IsOneDay(beforeDay, today) && signNum > 0)
        {
            signBtn.enabled = false;
        }
        else
        {
            signBtn.enabled = true;
            signBtn.image.sprite = btnSprite[1];
        }
    }
    /// <summary>
    /// 判断两个事件是否是同一天
    /// </summary>
    bool IsOneDay(DateTime t1, DateTime t2)
    {
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }

    /// <summary>
    /// 获取某一天的该周开始日
    /// </summary>
    DateTime GetMonday(DateTime t)
    {
        int weekday = (int)t.DayOfWeek;
        // Sunday (0) is treated as day 7, so Wednesday (3) moves back 2 days and Sunday moves back
        // 6, both landing on Monday.
        weekday = weekday == 0 ? 7 : weekday;
        //weekday 以星期指针指向星期事件
        return t.AddDays(1 - weekday);//设置时间的周期
    }
    /// <summary>
    /// 判断是否需要清理数据
    /// </summary>
    bool NeedClean()
    {
        DateTime thisMonday = GetMonday(today);
        DateTime BeforeMonday = GetMonday(beforeDay);
        // True when the two dates fall in different Monday-started weeks.
        return !IsOneDay(thisMonday, BeforeMonday);
    }

    void UserGift()
    {
        // Days 1 to 6 add 20, 30, 40, 50, 80 and 100 gold; day 7 sets the "hasBuySkin3" flag
        // instead.
        if (signNum == 1)
        {
            SignCredits(20);
        }
        else if (signNum == 2)
        {
            SignCredits(30);
        }
        else if (signNum == 3)
        {
            SignCredits(40);
        }
        else if (signNum == 4)
        {
            SignCredits(50);
        }
        else if (signNum == 5)
        {
            SignCredits(80);
        }
        else if (signNum == 6)
        {
            SignCredits(100);
        }
        else if (signNum == 7)
        {
            PlayerPrefs.SetString("hasBuySkin3", "true");
        }
    }
    void SignIsMax()
    {
        if (signNum > 7)
        {
            signNum = 7;
        }
        if (signNum < 0)
        {
            signNum = 0;
        }

        PlayerPrefs.SetInt(SignNumPrefs, signNum);
    }

    public void SignCredits(int var)
    {
        // Uses the "Golds" key, which is separate from the "Gold" key used by JALRITIA_DataSave.
        int gold = PlayerPrefs.GetInt("Golds");
        gold = gold + var;
        PlayerPrefs.SetInt("Golds", gold);
    }
    void DestroySelf()
    {
        Destroy(gameObject, 1);
    }
    #endregion
    #region Lambda
    void CloseLambda() { Close(); }
    void SignLambda() { OnSignClick(); }
    #endregion
}
