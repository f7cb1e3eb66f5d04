/*
 * Sets the popup's text; PopText must be wired before SetText is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class JALRITIA_PopUI : MonoBehaviour
{
    #region 属性
    [Tooltip("弹窗文本")]
    public Text PopText;
    #endregion
    #region 对外接口
    /// <summary>
    /// 设置弹窗文本
    /// </summary>
    /// <param name="str">显示文本</param>
    public void SetText(string str)
    {
        PopText.text = str;
    }
    #endregion
}
