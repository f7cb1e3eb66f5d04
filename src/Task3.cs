using UnityEngine;

/// <summary>
/// A task that needs 1 kill within 300 seconds and awards 100 experience. StabDinosaur and Tiger
/// raise killNumber when they die, and Update then checks completion and the timer.
/// </summary>
public class Task3 : TaskBase
{
    // Start is called before the first frame update
    void Start()
    {
        ps = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
        killNumber = 0;
        targetKillNumber = 1;
        startTime = 0;
        taskLimitedTime = 300;
        taskFinishAddExp = 100;
        FindTaskComponent();
        // Relies on FindTaskComponent, called just above, having found the "finishNotiece" image.
        // It stays hidden until KillTask shows it.
        taskFinishImage.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        KillTask();
        IsTimeOutAndDestroy();
        progressText.text = killNumber + "/" + targetKillNumber;
        taskFinishedText.text = "任务完成！获得经验：" + taskFinishAddExp;
    }

    public override void KillTask()
    {
        base.KillTask();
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
