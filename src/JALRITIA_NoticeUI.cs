/*
 * Runs a notice popup whose get button stays hidden until IsGift shows it. Pressing get runs the
 * callback given to SetCallBack, if one was set, and either button then destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
public class JALRITIA_NoticeUI : MonoBehaviour
{
    #region 属性
    [Tooltip("领取按钮")]
    public Button GetBtn;
    [Tooltip("关闭按钮")]
    public Button CloseBtn;
    //领取回调
    Callback back;
    #endregion
    #region 生命周期
    /// <summary>
    /// Awake hides the get button, so IsGift must be called after Awake or its effect is undone.
    /// </summary>
    void Awake()
    {
        //默认没有领取按钮
        GetBtn.gameObject.SetActive(false);
    }
    void Start()
    {
        //注册按钮的点击事件
        GetBtn.onClick.AddListener(() =>
        {
            //领取后关闭
            if (back != null)
            {
                back();
            }
            Close();
        });
        CloseBtn.onClick.AddListener(() =>
        {
            Close();
        });
    }
    #endregion
    #region 对外接口
    /// <summary>
    /// 设置领取回调
    /// </summary>
    public void SetCallBack(Callback back)
    {
        this.back = back;
    }
    /// <summary>
    /// 显示领取按钮
    /// </summary>
    public void IsGift()
    {
        GetBtn.gameObject.SetActive(true);
    }
    #endregion
    /// <summary>
    /// 关闭公告
    /// </summary>
    void Close()
    {
        Destroy(gameObject);
    }
}
