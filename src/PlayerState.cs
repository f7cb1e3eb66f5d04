/*
 * Simulates the player's survival stats each frame: health, hunger, thirst and stamina are kept as
 * current/max floats, drained or refilled over time, and mirrored into UI fill bars. Start derives
 * the maxima from upgrade levels saved in PlayerPrefs and looks up every UI element by scene name,
 * so it must run before Update uses them. Update then runs input handling, death, healing
 * cooldown, button unlocking, attack and eating/drinking in a fixed order, and these steps share
 * flags such as isDie, isSleep and canAtk. Level, experience and gold are written back to
 * PlayerPrefs.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerState : MonoBehaviour
{ 
    /// <summary>
    /// Gold earned this run; GameOverAddCredit adds the level reward and then the saved total
    /// before storing it.
    /// </summary>
    public int PlayerGolds;
    public Animator anm;//动画组件
    AudioSource ad;
    AudioSource adHawl;
    public AnimatorStateInfo info;
    public PlayerController pc;//移动控制器
    public bool isSleep=false;//睡眠状态
    public bool isDie=false;//死亡状态
    public float maxHp;
    public float curHp;
    public float maxEp;
    public float curEp;
    public float maxThp;
    public float curThp;
    public float maxHug;
    public float curHug;
    public Image hpBar;//生命值进度条
    public Image hugBar;//饥饿值进度条
    public Image thrBar;//耐渴度进度条
    public Image epBar;//体力值进度条
    public Image eatProgress;//吃的进度条
    public Image drinkProgress;//喝的进度条
    public Image eatbg;//吃的背景条
    public Image drinkbg;//喝的背景条
    public bool canSleep=true;
    public bool canRecoverEp=true;
    public bool canRecover;
    public bool isDrinkOver;
    public bool isEatOver;
    public int exp;
    public int nextLevelExpNeed;
    public int playerLv;
    public int GameGolds;
    public Text lvText;
    public Image expBar;
    public RaycastHit hit;
    public Ray ray;
    public Transform atkPos;
    public Image hugNotice;
    public Image thirstyNotice;
    public Text playerDieGoldText;
    Image DieScreen;
    /// <summary>
    /// Lets GameOverAddCredit pay out only once per death.
    /// </summary>
    private bool canAddGolds = true;
    [HideInInspector]public float playerAtk=20;//攻击力
    public float hugReducePer = 1f;
    public float thrReducePer = 0.5f;
    public float epReducePer = 10f;
    /// <summary>
    /// Stamina spent per attack; an attack is only allowed while curEp is at least this much.
    /// </summary>
    public float epAtkReduceValue= 20f;
    public float epRecoverPer=10;
    public bool canRun = true;
    public bool canAtk = true;
    /// <summary>
    /// Keeps DieCheck from sending its message more than once.
    /// </summary>
    private bool canShowDieAd = true;

    protected void Start()
    {
        //获取属性条

        cureLock = MyFinder<Image>("cureLock");
        runLock = MyFinder<Image>("runLock");
        sleepLock = MyFinder<Image>("sleepLock");
        hawlLock = MyFinder<Image>("hawlLock");
        // The scene must contain an object named brown_bea4 with a SkinnedMeshRenderer; its first
        // material is tinted red.
        GameObject.Find("brown_bea4").GetComponent<SkinnedMeshRenderer>().materials[0].color = Color.red;
        cureMask = MyFinder<Image>("cureMask");
        cureMask.fillAmount = 0;
        // Experience needed grows 5 per level, e.g. a saved level of 2 needs 20 + 2*5 = 30. The
        // maxima below add a fixed step per saved upgrade level, and all current values start
        // full.
        nextLevelExpNeed = 20 + PlayerPrefs.GetInt("PlayerLevel") * 5;
        maxHp = 500 + PlayerPrefs.GetInt("PlayerHpLv") * 5;
        maxEp = 100 + PlayerPrefs.GetInt("PlayerEpLv") * 10;
        maxHug = 100 + PlayerPrefs.GetInt("PlayerHugLv") * 10;
        maxThp = 100 + PlayerPrefs.GetInt("PlayerThirstyLv") * 10;
        playerLv = PlayerPrefs.GetInt("PlayerLevel");
        exp = PlayerPrefs.GetInt("PlayerExp");
        curHp = maxHp;
        curHug = maxHug;
        curEp = maxEp;
        curThp = maxThp;
        hugNotice = MyFinder<Image>("hugNotice");
        thirstyNotice = MyFinder<Image>("thirstyNotice");
        hpBar = MyFinder<Image>("HpBar");
        hugBar = MyFinder<Image>("HugBar");
        epBar = MyFinder<Image>("EnBar");
        thrBar = MyFinder<Image>("ThrBar");
        lvText = MyFinder<Text>("lvText");
        expBar = MyFinder<Image>("ExpBar");
        drinkbg = MyFinder<Image>("drinkbg");
        eatbg = MyFinder<Image>("eatbg");
        eatProgress = MyFinder<Image>("eatProgress");
        drinkProgress = MyFinder<Image>("drinkProgress");
        //获取组件
        anm = GetComponent<Animator>();
        // Every lookup uses GameObject.Find by exact name, so each named object must exist and be
        // active when Start runs.
        pc = MyFinder<PlayerController>("Stick");
        atkPos = MyFinder<Transform>("atkPos");
        playerDieGoldText = MyFinder<Text>("playerDieGolds");
        DieScreen = MyFinder<Image>("DieScreen");
        // Panels are shown and hidden by scaling their transform between zero and one rather than
        // by disabling them.
        SetVectorZero(eatbg);
        SetVectorZero(drinkbg);
        SetVectorZero(hugNotice);
        SetVectorZero(thirstyNotice);
        SetVectorZero(DieScreen);
        eatProgress.fillAmount = 0;
        drinkProgress.fillAmount = 0;
        lvText.text =  "LV." + PlayerPrefs.GetInt("PlayerLevel").ToString();
        ad= GameObject.Find("playerAtk").GetComponent<AudioSource>();
        adHawl = GameObject.Find("playerhawl").GetComponent<AudioSource>();
    }
    private void Update()
    {
//限定血量始终小于最大血量-------------------------------------------------------------------------
        hpBar.fillAmount = curHp / maxHp;
        // ReduceValueBySecond drains the stored value and returns its clamped fraction, so each
        // line both updates the stat and sets its bar.
        hugBar.fillAmount = ReduceValueBySecond(ref curHug, hugReducePer, maxHug);
        thrBar.fillAmount = ReduceValueBySecond(ref curThp, thrReducePer, maxThp);
        // Adding the small float forces float division; with two ints, exp / nextLevelExpNeed
        // would stay 0 until the bar was full.
        expBar.fillAmount = exp / (nextLevelExpNeed + 0.0001f);
        // Read once per frame so PlayerAction and the attack check test the same animator state.
        info = anm.GetCurrentAnimatorStateInfo(0);
        // Order matters: DieCheck sets isDie before the attack gate and GameOverAddCredit read it,
        // and CureAction may refill stats before the clamps below.
        PlayerAction();//动作组件
        DieCheck();
        CureAction();
        StartCd();
        LockAction();
//----------------------------动作组件结束
//饥饿提示
        if(hugBar.fillAmount<=0.3f)
        {
            SetVectorOne(hugNotice);
        }
        else
        {
            SetVectorZero(hugNotice);
        }
//渴提示
        if(thrBar.fillAmount<=0.3f)
        {
            SetVectorOne(thirstyNotice);
        }
        else
        {
            SetVectorZero(thirstyNotice);
        }
//耐力计算------------------------------------------------------------------------------
            if (curEp <= 0)
            {
                canRun = false;
                curEp = 0;
            }
            else if(curEp>=10)
            {
                canRun = true;
            }

            // Refills such as drinking and sleeping can push values above their maxima, so they
            // are clamped here.
            if(curHug>=maxHug)
            {
                curHug = maxHug;
            }
            if (curThp >= maxThp)
            {
                curThp = maxThp;
            }
            if (curHp >= maxHp)
            {
                curHp = maxHp;
            }
//跑步消耗耐力
            if (pc.isrun)//传入pc类的向量是否大于0（是否在移动）的判断
            {

                epBar.fillAmount = ReduceValueBySecond(ref curEp, epReducePer, maxEp);
                canRecover = false;

            }
            else
            {
                canRecover = true;
            }
//耐力恢复-
            if (canRecover&&curEp < maxEp)
            {
                epBar.fillAmount = ReduceValueBySecond(ref curEp, -epRecoverPer, maxEp);
            }

            //攻击计算
            if (ETCInput.GetButtonDown("atkBT") && !info.IsName("atk") && curEp >= epAtkReduceValue && !isDie && !isSleep&& !pc.IsDrag)
            {
                canAtk = true;
            }
            else
            {
                canAtk = false;
            }
            if (canAtk == true)
            {
                // With 100 max stamina and 20 per attack, five attacks empty a full bar if nothing
                // recovers in between.
                curEp -= epAtkReduceValue;
                epBar.fillAmount = curEp / maxEp;
            }
        PressEat();
        PressDrink();
        PlayerAtk();
        GameOverAddCredit();
        // Sleeping heals 15 HP per second; the clamp to maxHp happens early in the next frame.
        if(isSleep==true)
        {
            curHp += 15 * Time.deltaTime;
            hpBar.fillAmount = curHp / maxHp;
        }
    }

    /// <summary>
    /// When canAtk is set, hits every collider within 6 units tagged Sheep, Deer or Tiger, turning
    /// it to face the player and setting its atk animation; all targets in range are hit at once.
    /// </summary>
    public virtual void PlayerAtk()
    {
        Collider[] cs = Physics.OverlapSphere(transform.position, 6);
        if (cs.Length > 0)
        {
            for (int i = 0; i < cs.Length; i++)
            {
                if (cs[i].transform.tag == "Sheep" && canAtk)
                {
                    cs[i].transform.LookAt(transform);
                    cs[i].transform.GetComponent<Animator>().SetBool("atk", true);
                    cs[i].transform.GetComponent<Sheep>().BeHit(playerAtk);
                }
                if (cs[i].transform.tag == "Deer" && canAtk)
                {
                    cs[i].transform.LookAt(transform);
                    cs[i].transform.GetComponent<Animator>().SetBool("atk", true);
                    cs[i].transform.GetComponent<Deer>().BeHit(playerAtk);
                }
                if (cs[i].transform.tag == "Tiger" && canAtk)
                {
                    cs[i].transform.LookAt(transform);
                    cs[i].transform.GetComponent<Animator>().SetBool("atk", true);
                    cs[i].transform.GetComponent<Tiger>().BeHit(playerAtk);
                }
            }
        }
    }
    /// <summary>
    /// Damage applies only while health is positive, so the last hit can leave curHp below zero;
    /// DieCheck treats that as death.
    /// </summary>
    public virtual void Hit(float EnemyDamage)
    {

        if (curHp > 0)
        {
            curHp -= EnemyDamage;
            hpBar.fillAmount = curHp / maxHp;
        }
    }
    public virtual void DieCheck()
    {
        // Death occurs when any of health, hunger or thirst reaches zero; the non-short-circuit |
        // evaluates all three. While the condition holds, the die trigger and the disabled
        // controls are reapplied every frame.
        if (curHp <= 0 | curHug <= 0 | curThp <= 0)
        {
            DieScreen.rectTransform.localScale = Vector3.one;
            isDie = true;
            pc.canControll = false;
            canSleep = false;
            anm.SetBool("walk", false);
            anm.SetBool("run", false);
            anm.SetTrigger("die");
        }
        if (isDie)
        {
            // Sent once per death thanks to canShowDieAd, and only when isShowAD is anything other
            // than "0".
            if (LorbetraPay.Instance.isShowAD != "0" && canShowDieAd)
            {
                LorbetraPay.Instance.u3dToJava_msg("100");
                canShowDieAd = false;
            }
        }
    }
    public virtual void PlayerAction()
    {
        //根据人的情况而做出相应动作
        if(ETCInput.GetButtonDown("hawlBT")&& !isSleep && !isDie)
        {
            if(!adHawl.isPlaying)
            {
                adHawl.Play();
            }
            if (!info.IsName("hawl"))
            {
                anm.SetTrigger("hawl");
            }
        }
        if (ETCInput.GetButtonDown("atkBT") && !info.IsName("atk")&& !isSleep && !isDie)
        {
            if(!ad.isPlaying)
            {
                ad.Play();
            }
            anm.SetTrigger("atk");
        }
        // The eat and drink animation bools follow the held button every frame, whether or not
        // food or water is nearby.
        if(ETCInput.GetButton("eatBT"))
        {
               PlayBoolAnimation("eat");
        }
        else
        {
            StopBoolAnimation("eat");
        }
        if (ETCInput.GetButton("drinkBT"))
        {
            PlayBoolAnimation("drink");
        }
        else
        {
            StopBoolAnimation("drink");
        }
        // The sleep button toggles between asleep and awake, locking movement while asleep;
        // canSleep is cleared on death, so a dead player cannot toggle.
        if (ETCInput.GetButtonDown("sleepBT") &&canSleep)
        {
            if (isSleep == false)
            {
                pc.canControll = false;
                isSleep = true;
                PlayBoolAnimation("sleep");
            }
            else
            {
                pc.canControll = true;
                isSleep = false;
                StopBoolAnimation("sleep");
            }
        }
    }
    public void PlayBoolAnimation(string name)
    {
        anm.SetBool(name, true);
    }
    public void StopBoolAnimation(string name)
    {
        anm.SetBool(name, false);
    }
    /// <summary>
    /// Subtracts rate times frame time from the referenced value and returns value/max clamped to
    /// 0..1; the value itself is not clamped, and a negative rate raises it. Example: 50 of 100 at
    /// rate 1 with a 0.02 s frame becomes 49.98 and returns 0.4998.
    /// </summary>
    public virtual float ReduceValueBySecond(ref float BeReduceVar, float reduceVar, float max)//每秒减少变量
    {
        BeReduceVar -= reduceVar * Time.deltaTime;
        float v = Mathf.Clamp((BeReduceVar / max), 0, 1);
        return v;
    }
    public virtual T MyFinder<T>(string name)
    {
       return GameObject.Find(name).GetComponent<T>();
    }

   
    //升级管理
    public virtual void LevelUpManager(int addExp)
    {
        // Levels up as many times as the experience covers and carries the remainder. From level
        // 0, adding 50 reaches level 1 (30 left), then level 2 (5 left), and stops because 30 is
        // needed next. The result is saved, so LockAction and the next Start see it.
        exp += addExp;
        nextLevelExpNeed = 20 + playerLv * 5;
        while (exp >= nextLevelExpNeed)
        {
            playerLv++;
            lvText.text = "LV." + playerLv.ToString();
            exp -= nextLevelExpNeed;
            nextLevelExpNeed = 20 + playerLv * 5;
        }
        PlayerPrefs.SetInt("PlayerLevel", playerLv);
        PlayerPrefs.SetInt("PlayerExp", exp);
    }
    //-------设置组件变换大小-------
    public virtual void SetVectorZero(Image go)
    {
        // SetVectorZero hides an image, and SetVectorOne shows it.
        go.transform.localScale = Vector3.zero;
    }
    public virtual void SetVectorOne(Image go)
    {
        go.transform.localScale = Vector3.one;
    }
    //吃，补充血量
    public void PressEat()
    {
        // Holding eat fills the bar at 1 per second, so about one second sets isEatOver; releasing
        // resets both.
        if (ETCInput.GetButton("eatBT"))
        {
            eatProgress.fillAmount += 1 * Time.deltaTime;
            if(eatProgress.fillAmount>=1.0f)
            {
                
                isEatOver = true;
            }
        }
        else
        {
            eatProgress.fillAmount = 0;
            isEatOver = false;
        }
    }
    //喝，补充口渴
    public void PressDrink()
    {

        // Drinking only progresses within 3 units of a collider tagged water; away from water, the
        // progress bar keeps its value.
        Collider[] cs = Physics.OverlapSphere(transform.position, 3);
        if (cs.Length > 0)
        {
            for (int i = 0; i < cs.Length; i++)
            {
                if (cs[i].transform.tag == "water")
                {
                    if (ETCInput.GetButton("drinkBT"))
                    {
                        drinkProgress.fillAmount += 1 * Time.deltaTime;
                        if(drinkProgress.fillAmount>=1.0f)
                        {
                            
                            // After the bar is full, each further held frame adds maxThp, and the
                            // clamp in Update brings curThp back to maxThp.
                            curThp += maxThp;
                        }
                    }
                    else
                    {
                        drinkProgress.fillAmount = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs once per death. The reward is level * (0.8 + level/4), truncated, so level 4 gives 7
    /// gold. The text shows this run's gold before the saved total is added; then the sum is stored
    /// and the saved level and experience are reset to 0.
    /// </summary>
    public void GameOverAddCredit()
    {
        if (isDie)
        {
            if (canAddGolds)
            {
                int historyGolds = PlayerPrefs.GetInt("Golds");
                PlayerGolds += (int)(playerLv * (0.8f + playerLv / 4f));
                playerDieGoldText.text = PlayerGolds.ToString();
                PlayerGolds += historyGolds;
                PlayerPrefs.SetInt("Golds", PlayerGolds);
                PlayerPrefs.SetInt("PlayerLevel", 0);
                PlayerPrefs.SetInt("PlayerExp", 0);
            }
            canAddGolds = false;
        }
    }
    //治疗
    public void CureAction()
    {
        // Refills all four stats and their bars, then starts a 180-second cooldown during which
        // the button does nothing.
        if(ETCInput.GetButtonDown("cureBT")&& isCureCd ==false)
        {
            isCureCd = true;
            curEp = maxEp;
            curHp = maxHp;
            curHug = maxHug;
            curThp = maxThp;
            epBar.fillAmount = curEp / maxEp;
            hpBar.fillAmount = curHp / maxHp;
            hugBar.fillAmount = curHug / maxHug;
            thrBar.fillAmount = curThp / maxThp;
            isStartCd = true;
        }
    }
    //治疗计数器
    bool isCureCd = false;
    bool isStartCd = false;
    Image cureMask;
    float startTime;
    /// <summary>
    /// Remaining cooldown in seconds; StartCd counts it down and resets it to 180.
    /// </summary>
    float CdTime = 180f;
    void StartCd()
    {
        if(isStartCd)
        {
            CdTime -= Time.deltaTime;
            // The mask empties as the cooldown runs, e.g. 90 s left gives 0.5.
            cureMask.fillAmount = CdTime / 180f;
            if(CdTime<=0)
            {
                isCureCd = false;
                CdTime = 180f;
                isStartCd = false;
            }
        }
    }
    //按钮上锁
    Image cureLock;
    Image runLock;
    Image sleepLock;
    Image hawlLock;
    void LockAction()
    {
        // Buttons unlock by saved level: run at 2, hawl at 3, sleep at 5 and cure at 20. Locks are
        // reapplied every frame from PlayerPrefs, which LevelUpManager keeps up to date.
        if(PlayerPrefs.GetInt("PlayerLevel") < 3)
        {
            ETCInput.SetControlActivated("hawlBT", false);
            hawlLock.rectTransform.localScale = Vector3.one;
        }
        else
        {
            ETCInput.SetControlActivated("hawlBT", true);
            hawlLock.rectTransform.localScale = Vector3.zero;
        }
        if (PlayerPrefs.GetInt("PlayerLevel") < 2)
        {
            ETCInput.SetControlActivated("runBT", false);
            runLock.rectTransform.localScale = Vector3.one;
        }
        else
        {
            ETCInput.SetControlActivated("runBT", true);
            runLock.rectTransform.localScale = Vector3.zero;
        }
        if (PlayerPrefs.GetInt("PlayerLevel") < 5)
        {
            ETCInput.SetControlActivated("sleepBT", false);
            sleepLock.rectTransform.localScale = Vector3.one;
        }
        else
        {
            ETCInput.SetControlActivated("sleepBT", true);
            sleepLock.rectTransform.localScale = Vector3.zero;
        }
        if (PlayerPrefs.GetInt("PlayerLevel") < 20)
        {
            ETCInput.SetControlActivated("cureBT", false);
            cureLock.rectTransform.localScale = Vector3.one;
        }
        else
        {
            ETCInput.SetControlActivated("cureBT", true);
            cureLock.rectTransform.localScale = Vector3.zero;
        }
    }
}
