// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the game's Android activity with
// its pay and ad SDK. The activity answers on the next frame, as UnitySendMessage would, by calling methods on the
// GameObject named LorbetraPay: the display flags from env SHOW_NOTICE, SHOW_SHOP, SHOW_AD ("0" when unset) and the end
// of the init; "fail" to every payment or ad, since nothing is paid here; quitting on exit.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public virtual void Call(string methodName, params object[] args) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public FieldType GetStatic<FieldType>(string fieldName) =>
            className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && new GameActivity() is FieldType activity
                ? activity : default;
    }

    sealed class GameActivity : AndroidJavaObject
    {
        public override void Call(string methodName, params object[] args) => Engine.nextFrame.Add(() => Answer(methodName));

        static void Answer(string methodName)
        {
            switch (methodName)
            {
                case "u3dToJava_initQuest":
                    Send("javaToU3d_isShowNotice", Environment.GetEnvironmentVariable("SHOW_NOTICE") ?? "0");
                    Send("javaToU3d_isShowShop", Environment.GetEnvironmentVariable("SHOW_SHOP") ?? "0");
                    Send("javaToU3d_isShowAD", Environment.GetEnvironmentVariable("SHOW_AD") ?? "0");
                    Send("javaToU3d_InitEnd", null);
                    break;
                case "u3dToJava_msg":
                    Send("javaToU3d_back", "fail");
                    break;
                case "u3dToJava_exit":
                    Application.Quit();
                    break;
            }
        }

        static void Send(string methodName, string value) => GameObject.Find("LorbetraPay")?.SendMessage(methodName, value);
    }
}
