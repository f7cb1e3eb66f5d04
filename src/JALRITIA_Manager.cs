/*
 * Singleton that finds the topmost enabled canvas and instantiates popup and notice prefabs as its
 * children, passing text or a callback into each new instance. The canvas is looked up in Awake,
 * and again when a prefab is shown if the reference is missing.
 */
using UnityEngine;



public class JALRITIA_Manager : MonoBehaviour
{
    #region 属性
    public static JALRITIA_Manager Instance;
    private string TAG = "JALRITIA_Manager: ";

    Canvas   MainCanvas;
    public GameObject pfNotice;
    public GameObject pfPop;
    #endregion
    #region 生命周期
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        GetMainCanvas();
    }
    #endregion
    #region 工具方法
    /// <summary>
    /// 获取主画布
    /// </summary>
    private void GetMainCanvas()
    {
        Canvas[] allCanvas = FindObjectsOfType<Canvas>();
        //如果没有画布
        if (allCanvas.Length == 0)
        {
            Debug.LogWarning(TAG + "场景中没有画布，请添加画布");
            return;
        }
        //有画布
        MainCanvas = allCanvas[0];
        // The search starts from the first canvas found and switches to any enabled canvas with a
        // higher sortingOrder; e.g. orders 0, 5 and 3 pick the one with 5.
        foreach (var item in allCanvas)
        {
            //如果遍历中的画布开启且深度大于主画布
            if (item.enabled && item.sortingOrder > MainCanvas.sortingOrder)
            {
                MainCanvas = item;
            }
        }
        print(TAG + "MainCanvas name is " + MainCanvas.name + " And sortingOrder = " + MainCanvas.sortingOrder);
    }
    #endregion

    #region 对外接口
    /// <summary>
    /// 显示弹窗
    /// </summary>
    /// <param name="str">显示文本</param>
    public void ShowPop(string str)
    {
        // A prefab without the expected component is refused with a warning before anything is
        // instantiated.
        if (pfPop.GetComponent<JALRITIA_PopUI>() == null)
        {
            Debug.LogWarning(TAG + "预制体无基本脚本");
            return;
        }
        if (MainCanvas == null)
        {
            GetMainCanvas();
        }
        JALRITIA_PopUI pop = Instantiate(pfPop, MainCanvas.transform).GetComponent<JALRITIA_PopUI>();
        pop.SetText(str);
    }
    /// <summary>
    /// 显示公告
    /// </summary>
    /// 0-没有领取按钮
    /// 1-有领取按钮
    public void ShowNotice(Callback back, int type = 0)
    {
        if (pfNotice.GetComponent<JALRITIA_NoticeUI>() == null)
        {
            Debug.LogWarning(TAG + "公告预制体无基本公告脚本");
            return;
        }
        if (MainCanvas == null)
        {
            GetMainCanvas();
        }
        JALRITIA_NoticeUI noticeUi = Instantiate(pfNotice, MainCanvas.transform).GetComponent <JALRITIA_NoticeUI>();
        noticeUi.SetCallBack(back);
        // Only type 1 calls IsGift; any other value leaves the notice as instantiated.
        if (type == 1)
        {
            noticeUi.IsGift();
        }
    }

    #endregion

}
