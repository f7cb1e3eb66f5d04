/*
 * Runs a limited-time gift offer. A countdown built from the hour, minute and second fields ticks
 * down each frame and refreshes a clock text. The object destroys itself when the countdown
 * reaches zero or when a purchase succeeds. Buttons open and close the gift panel, and buying
 * sends product code "90" through LorbetraPay, whose success callback grants the gift.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class JALRITIA_LimitTime : MonoBehaviour
{
    #region 属性
    //文本图控件
    [Header("以下为控件")]
    [Tooltip("倒计时文本")]
    public Text m_ClockText;
    [Tooltip("礼包清单文本")]
    public Text GiftListText;

    [Tooltip("显示购买（礼包）按钮")]
    public Button GiftBtn;
    [Tooltip("购买按钮")]
    public Button BuyGiftBtn;
    [Tooltip("关闭购买界面按钮")]
    public Button XBtn;
    [Tooltip("误点击按钮")]
    public Button WBtn;

    [Tooltip("购买界面")]
    public GameObject ShowGiftUI;

    //-------------分割线-----------
    [Header("----------------分割线----------------")]
    [Space]
    //参数
    [Header("以下为控制参数")]
    [Tooltip("礼包清单文本")]
    [Multiline]
    [Header("此文本可以不用")]
    public string GiftListStr;
    //-------------------------------
    [Header("以下三个参数为时长-时-分-秒")]
    [Tooltip("倒计时时长")]
    public float HourTimer = 0;
    [Tooltip("倒计时分长")]
    public float MinuteTimer = 0;
    [Tooltip("倒计时秒长")]
    public float SecondTimer = 0;
    //--------------------------------
    [Header("控制是否需要误点击")]
    [Tooltip("误点击开关")]
    public bool isOpenWClick = false;

    //int 型数据 
    private int m_Hour;
    private int m_Minute;
    private int m_Second;
    //float型数据
    private float m_Timer;
    //string型数据
    private string TAG = "JALRITIA_LimitTime";
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        //这样写可以让布局时精简几个步骤
        //注册按钮的点击事件
        GiftBtn.onClick.AddListener(
            //lambda表达式
            () =>
            {
                ShowGift();
            }
            );
        BuyGiftBtn.onClick.AddListener(() =>
        {
            BuyGift();
        }
        );
        XBtn.onClick.AddListener(() =>
        {
            HideGift();
        }
        );
        // The extra button buys when isOpenWClick is set and otherwise just closes the panel.
        WBtn.onClick.AddListener(() =>
        {
            if (isOpenWClick)
            {
                BuyGift();

            }
            else
            {
                HideGift();
            }
        }
        );
        //设置文本
        GiftListText.text = GiftListStr;
        // The panel starts hidden. The total below is in seconds, e.g. 0 h, 2 m and 30 s give 150.
        ShowGiftUI.SetActive(false);
        //倒计时计算
        /*
         * 1h = 60m = 3600s
         * 1m = 60s
         * 1s = 1
         */
        m_Timer = HourTimer * 3600 + MinuteTimer * 60 + SecondTimer;

    }

    // Update is called once per frame
    void Update()
    {
        //如果时间小于0
        if (m_Timer <= 0)
        {
            //销毁自身
            DestroyThis();
        }
        else
        {
            //否则
            //倒计时
            TimeCountDown();

        }
        
    }
    #region 方法
    /// <summary>
    /// 显示礼包列表按钮
    /// </summary>
    void ShowGift()
    {
        ShowGiftUI.SetActive(true);
    }
    /// <summary>
    /// 隐藏礼包列表按钮
    /// </summary>
    void HideGift()
    {
        ShowGiftUI.SetActive(false);
    }
    /// <summary>
    /// 买礼包按钮
    /// </summary>
    void BuyGift()
    {
        // The callbacks are static on LorbetraPay, so they must be set before the request; this
        // caller's GetGift replaces any earlier callback.
        LorbetraPay.PaySuccessCallback = GetGift;
        // With the no-channel callback cleared, a failed payment leaves the offer open and nothing
        // reacts.
        LorbetraPay.NoPaySdkCallback = null;
        LorbetraPay.Instance.u3dToJava_msg("90");
    }
    /// <summary>
    /// 领取礼包
    /// </summary>
    void GetGift()
    {
        Debug.Log(TAG + " 您的快递已经到了");
        // Destroying the object ends the countdown and removes the offer once the gift is granted.
        DestroyThis();
    }
    /// <summary>
    /// 销毁自己
    /// </summary>
    void DestroyThis()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 倒计时时间计算
    /// </summary>
    void TimeCountDown()
    {
        //减法减时间
        m_Timer -= Time.deltaTime;
        //计算式
        m_Second = ((int)(m_Timer % 60)) % 60;
        // Worked example: m_Timer 3725.4 gives minute (int)62.09 % 60 = 2, hour 1 and second 5,
        // shown as "01:02:05".
        m_Minute = ((int)(m_Timer / 60)) % 60;
        m_Hour = ((int)(m_Timer / 3600));
        //已文字样式刷新文本
        m_ClockText.text = string.Format("{0:d2}:{1:d2}:{2:d2}", m_Hour, m_Minute, m_Second);
    }
    #endregion
}
