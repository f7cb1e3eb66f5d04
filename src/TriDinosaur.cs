using UnityEngine;

public class TriDinosaur : PlayerState
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        pc = GameObject.Find("Stick").GetComponent<PlayerController>();
        anm = GetComponent<Animator>();
        isDie = false;
        isSleep = false;
    }

    // Update is called once per frame
    void Update()
    {
        info = anm.GetCurrentAnimatorStateInfo(0);
        PlayerAction();
        DieCheck();
    }
    public override void PlayerAction()
    {
        base.PlayerAction();
    }
    public override void DieCheck()
    {
        base.DieCheck();
    }
}
