/*
 * Logs and sets the active state of whichever GameObject is passed in, plus a test handler that
 * only logs a warning.
 */
using UnityEngine;
public class JALRITIA_UIManager : MonoBehaviour
{
    static string TAG = "JALRITIA_UIManager";
    public void ShowUI(GameObject UI)
    {
        print(TAG + "显示UI：" + UI.name);
        UI.SetActive(true);
    }
    public void HideUI(GameObject UI)
    {
        print(TAG + "隐藏UI：" + UI.name);
        UI.SetActive(false);
    }
    public void OnTestBtnClick()
    {
        Debug.LogWarning(TAG + "点到了测试按钮");
    }
}
