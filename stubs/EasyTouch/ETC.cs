// Stand-in for EasyTouch's controls (ETCInput, ETCJoystick): named buttons that the host presses, holds and releases,
// and a joystick that the host drags and releases. Nothing is drawn.
using UnityEngine;

public static class ETCInput
{
    internal static Presses controls = new Presses();
    public static bool GetButton(string buttonName) => controls.Held(buttonName);
    public static bool GetButtonDown(string buttonName) => controls.Changed(buttonName, true);
    public static bool GetButtonUp(string buttonName) => controls.Changed(buttonName, false);

    // A deactivated control reads as not pressed until it is activated again.
    public static void SetControlActivated(string ctrlName, bool activated)
    {
        if (activated) controls.inactive.Remove(ctrlName);
        else controls.inactive.Add(ctrlName);
    }
}

public class ETCJoystick : MonoBehaviour
{
    public RectTransform thumb;
    public bool isPlayerDrag;
    public bool isPlayerDragEnd;

    internal void Drag(Vector2 position)
    {
        thumb.anchoredPosition = position;
        isPlayerDrag = true;
        isPlayerDragEnd = false;
    }

    internal void Release()
    {
        thumb.anchoredPosition = new Vector2(0, 0);
        isPlayerDrag = false;
        isPlayerDragEnd = true;
    }
}
