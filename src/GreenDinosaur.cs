/*
 * GreenDinosaur is a tougher enemy with 150 hp that runs the shared attack, death, approach and
 * fall-removal steps each frame. It never calls the escape steps, so the hawl button does not make
 * it flee, and its death counts toward Task2.
 */
using UnityEngine;
using UnityEngine.UI;

public class GreenDinosaur : Enemy_Base {

    // Use this for initialization
    void Start()
    {
        ad = GameObject.Find("greenatk").GetComponent<AudioSource>();
        hp = 150;
        atkValue = 18;
        walkSpeed = 6f;
        e = 1;
        atkDistance = 10f;
        atkSphereRadius = 10f;
        anm = GetComponent<Animator>();
        // Integer range, so it stops approaching 90 to 189 units from the player.
        playerDistance = Random.Range(90, 190);
        eatbg = GameObject.Find("eatbg").GetComponent<Image>();
        hitTextPos = transform.GetChild(0).transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Redrawn each frame as a value from 40 to 45; the value current on the first dead frame
        // is the one awarded.
        dieExp = 40 + Random.Range(0, 6);
        info = anm.GetCurrentAnimatorStateInfo(0);
        DieAction();
        AtkAction();
        DetectPlayer();
        CanDestroy();
        DetectTask2();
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

    void DetectTask2()
    {
        if (isdie && canTaskFinishedaddEXP)
        {
            canTaskFinishedaddEXP = false;
            Task2[] taskScripts = FindObjectsOfType<Task2>();
            foreach (Task2 task in taskScripts)
            {
                task.killNumber += 1;
            }
        }
    }
}
