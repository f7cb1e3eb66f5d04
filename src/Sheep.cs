/*
 * Sets up a sheep on top of Enemy_Base: Start assigns its stats and looks up its attack sound, the
 * eating background and its hit text anchor. Update runs the shared behaviours in a fixed order,
 * and each override only calls the base.
 */
using System;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine;

public class Sheep : Enemy_Base
{
    void Start()
    {
		ad= GameObject.Find("sheepAtk").GetComponent<AudioSource>();
        hp = 80;
        atkValue = 18;
        walkSpeed = 6;
        e = 1;
        atkDistance = 10;
        atkSphereRadius = 10;
        anm = GetComponent<Animator>();
        // Integer Range excludes the upper bound, so this gives 200 to 299.
        playerDistance = UnityEngine.Random.Range(200, 300);//警惕行动距离
        eatbg = GameObject.Find("eatbg").GetComponent<Image>();
        hitTextPos = transform.GetChild(0).transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Rerolled every frame to a value from 40 to 45.
        dieExp = 40 + UnityEngine.Random.Range(0, 6);
        info = anm.GetCurrentAnimatorStateInfo(0);
        //基础方法
        DieAction();//死亡方法
        AtkAction();//攻击方法
        DetectPlayer();//侦查玩家方法
        CanDestroy();//被销毁
        DetectTask1();
        DoEscape();
        DoHawl();
    }
    public override void AtkAction()//攻击
    {
        base.AtkAction();

    }
    public override void DieAction()//死亡
    {
        base.DieAction();
    }
    public override void DetectPlayer()//侦查玩家
    {
        base.DetectPlayer();
    }
    public override void BeHit(float damage)//被攻击
    {
        base.BeHit(damage);
    }
    public override void CanDestroy()//被销毁
    {
        base.CanDestroy();
    }
    public override void DoEscape()//逃跑行为
    {
        base.DoEscape();
    }
    public override void DoHawl()
    {
        base.DoHawl();
    }
    void DetectTask1()
    {
        // Counts the kill once: the flag is cleared first, then killNumber rises on every Task1 in
        // the scene.
        if(isdie&&canTaskFinishedaddEXP)
        {
            
            canTaskFinishedaddEXP = false;
            Task1[] finder = FindObjectsOfType<Task1>();
            foreach (Task1 item in finder)
            {
                item.killNumber++;
            }
        }
    }
}
