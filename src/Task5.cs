using UnityEngine;

/// <summary>
/// A running task. Distance grows only while the controller reports running and the animator's base
/// layer is in the "run" state. Reaching 1000 units within 180 seconds shows the notice, awards 35
/// experience once and destroys the task 2 seconds later.
/// </summary>
public class Task5 : TaskBase
{
    // Start is called before the first frame update
    void Start()
    {
        pc = GameObject.Find("Stick").GetComponent<PlayerController>();
        ps = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
        anm = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();

        targetRunDistance = 1000;
        curRunDistance = 0;

        startTime = 0;
        taskLimitedTime = 180;
        taskFinishAddExp = 35;

        FindTaskComponent();
        taskFinishImage.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        if (pc.isrun)
        {
            if (anm.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {
                // At 14 units per second, 1000 units takes about 71 seconds of running, well under
                // the 180-second limit.
                curRunDistance += Time.deltaTime * 14;
            }

        }
        IsTimeOutAndDestroy();

        progressText.text = (int)curRunDistance + "/" + targetRunDistance;
        taskFinishedText.text = "任务完成！获得经验：" + taskFinishAddExp;
        // Clearing canDo makes the award happen only once, while the 2-second destroy delay is
        // pending.
        if (curRunDistance >= targetRunDistance && canDo)
        {
            taskFinishImage.transform.localScale = Vector3.one;
            canDo = false;
            ps.LevelUpManager(taskFinishAddExp);
            Destroy(this.gameObject, 2f);
        }
    }
    public override void FindTaskComponent()
    {
        base.FindTaskComponent();
    }
    public override void IsTimeOutAndDestroy()
    {
        base.IsTimeOutAndDestroy();
    }
}
