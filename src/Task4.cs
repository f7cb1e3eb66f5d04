using UnityEngine;

/// <summary>
/// A walking task. Start finds the PlayerController on "Stick" and the Player's PlayerState and
/// Animator. Each frame the task adds distance only while the controller reports walking and the
/// animator's base layer is in the "walk" state. At 500 units it shows the notice, awards 30
/// experience once and removes itself after 2 seconds. The 210-second timer still applies.
/// </summary>
public class Task4 : TaskBase
{
    // Start is called before the first frame update
    void Start()
    {
        pc = GameObject.Find("Stick").GetComponent<PlayerController>();
        ps = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
        anm = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();

        targetWalkDistance = 500;
        curWalkDistance = 0;

        startTime = 0;
        taskLimitedTime = 210;
        taskFinishAddExp = 30;

        FindTaskComponent();
        taskFinishImage.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        if (pc.isWalk)
        {
            if (anm.GetCurrentAnimatorStateInfo(0).IsName("walk"))
            {
                // Distance grows at 3 units per second. For example, 500 / 3 ≈ 167 seconds of
                // walking, which fits inside the 210-second limit.
                curWalkDistance += Time.deltaTime * 3f;
            }
        }


        IsTimeOutAndDestroy();

        progressText.text = (int)curWalkDistance + "/" + targetWalkDistance;
        taskFinishedText.text = "任务完成！获得经验：" + taskFinishAddExp;
        // canDo turns false here, so the award is not repeated during the 2 seconds before the
        // object is destroyed.
        if (curWalkDistance >= targetWalkDistance && canDo)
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
