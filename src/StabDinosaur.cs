/*
 * An enemy type built on Enemy_Base. Start sets its stats and finds its attack sound, the "eatbg"
 * image and a hit-text anchor, its first child. Update refreshes the death reward and the animator
 * state, then runs the base die, attack, detect and destroy logic in that order. After death it
 * adds one kill to every Task3 in the scene.
 */
using UnityEngine;

public class StabDinosaur : Enemy_Base
{
    // Start is called before the first frame update
    void Start()
    {
        ad = GameObject.Find("stabatk").GetComponent<AudioSource>();
        hp = 600;
        atkValue = 20;
        walkSpeed = 2.5f;
        e = 1;
        atkDistance = 13;
        atkSphereRadius = 13;
        anm = GetComponent<Animator>();
        playerDistance = Random.Range(120, 300);
        eatbg = GameObject.Find("eatbg").GetComponent<UnityEngine.UI.Image>();
        hitTextPos = transform.GetChild(0).transform;
    }
    // Update is called once per frame
    void Update()
    {
        // This is rerolled every frame to a value from 50 to 59, so the reward is whatever the
        // roll was on the frame it gets read.
        dieExp = 50 + Random.Range(0, 10);
        info = anm.GetCurrentAnimatorStateInfo(0);
        DieAction();
        AtkAction();
        DetectPlayer();
        CanDestroy();
        DetectTask3();

    }
    public override void AtkAction()
    {
        base.AtkAction();
    }
    public override void DieAction()
    {
        base.DieAction();
    }
    public override void DetectPlayer()
    {
        base.DetectPlayer();
    }
    public override void BeHit(float damage)
    {
        base.BeHit(damage);
    }
    public override void CanDestroy()
    {
        base.CanDestroy();
    }
    void DetectTask3()
    {
        // Clearing the flag on the first pass means a death counts once per Task3, even though
        // Update keeps running after death.
        if (isdie && canTaskFinishedaddEXP)
        {
            canTaskFinishedaddEXP = false;
            Task3[] task3s = FindObjectsOfType<Task3>();
            foreach (var task3 in task3s)
            {
                task3.killNumber++;
            }
        }
    }
}   
