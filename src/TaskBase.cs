using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The base for timed player tasks. FindTaskComponent binds the UI elements by child name and must
/// run before any method that touches them. Subclasses call the completion check and
/// IsTimeOutAndDestroy every frame. Completion shows the notice, grants experience through
/// PlayerState and destroys the task after a delay. A timeout destroys it at once with no reward.
/// </summary>
public class TaskBase : MonoBehaviour
{
    public int killNumber;
    public float targetRunDistance;
    public float curRunDistance;
    public float targetWalkDistance;
    public float curWalkDistance;

    public int targetKillNumber;
    public int taskFinishAddExp;
    public float taskLimitedTime;
    public float startTime;
    public PlayerState ps;
    public PlayerController pc;

    public Image taskFinishImage;
    public Text taskFinishedText;
    public Text timerText;
    public Text progressText;
    public Animator anm;
    /// <summary>
    /// Cleared on completion so the experience is granted only once. KillTask, Task4 and Task5 all
    /// share this flag.
    /// </summary>
    public bool canDo = true;



    public virtual void KillTask()
    {
        if (killNumber >= targetKillNumber && canDo)
        {
            taskFinishImage.transform.localScale = Vector3.one;
            canDo = false;
            ps.LevelUpManager(taskFinishAddExp);
            // The 2-second delay keeps the finish notice visible before the task object is
            // removed.
            Destroy(this.gameObject, 2f);
        }
    }
    public virtual void IsTimeOutAndDestroy()
    {
        // The time runs down every frame, including during the 2 seconds after completion.
        taskLimitedTime -= Time.deltaTime;
        // Example: 125.7 seconds truncates to 125, which displays as 02:05.
        timerText.text = string.Format("{0:D2}:{1:D2}", (int)taskLimitedTime / 60, (int)taskLimitedTime % 60);
        if (taskLimitedTime <= 0)
        {
            taskLimitedTime = 0;
            // The task is destroyed immediately and no experience is granted.
            Destroy(this.gameObject);
        }
    }

    public virtual void FindTaskComponent()
    {
        // This includes this object's own transform but skips inactive children. When names
        // repeat, the last match wins, and a missing name leaves its field unassigned.
        Transform[] children = GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child.transform.name == "finishNotiece")
            {
                taskFinishImage = child.GetComponent<Image>();
            }
            if (child.transform.name == "noticeText")
            {
                taskFinishedText = child.GetComponent<Text>();
            }
            if (child.transform.name == "killAmoumt")
            {
                progressText = child.GetComponent<Text>();
            }
            if (child.transform.name == "timer")
            {
                timerText = child.GetComponent<Text>();
            }

        }
    }

}
