/*
 * Turns joystick and run-button input into movement, rotation, footstep audio and animator flags
 * for the object tagged Player, and toggles the task panel. Update blocks control while the player
 * state reports "atk", and it tracks drag start and end to set the walk flags and direction.
 * PlayerAnimationControl then picks run or walk, turns the player when the stick is pushed past 20
 * units sideways, and raises playerMoveEvent so PlayerMove can translate the player. The remaining
 * public methods are button handlers for the task panel and scene changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PlayerController : MonoBehaviour{
    public delegate void PlayerMoveDel(Vector3 Dir);
    private ETCJoystick myJoy;
    private Vector3 OriginPos;
    private Vector3 dir;
    private GameObject Player;
    private PlayerState ps;
    private CameraFollow camFollow;
    private Button shouqirenwu;
    public Sprite showRenwuSprite;
    public Sprite hideRenwuSprite;
    private RectTransform renwuBG;
    private Vector3 renwubgStartPos;
    private Vector3 targetRenWuPos;
   

    public float playerWalkSpeed = 7f;
    public float playerRunSpeed = 12f;
   
    /// <summary>
    /// True while the task panel sits at its start position; TaskBgMove flips it on each call.
    /// </summary>
    private bool isShowTaskBG = true;

    public bool IsDrag;
    public bool isWalk;
    public bool isrun;
    public bool canControll = true;
    private Animator anm;// 声明一个	Animator类的一个组件，用于获取动画状态的转换

    private AudioSource ad;
    public float rotateWalkSpeed = 0.3f;
    public float rotateRunSpeed = 0.5f;


    public event PlayerMoveDel playerMoveEvent;

    /// <summary>
    /// The lookups use fixed names and the Player tag. PlayerMove is subscribed here, so raising
    /// playerMoveEvent doesn't hit a null event.
    /// </summary>
    void Awake()
    {
        ad = GameObject.Find("walk").GetComponent<AudioSource>();
        camFollow = Camera.main.GetComponent<CameraFollow>();
        myJoy = GameObject.Find("StickBG").GetComponent<ETCJoystick>();
        Player = GameObject.FindGameObjectWithTag("Player");
        ps = Player.GetComponent<PlayerState>();
        playerMoveEvent += PlayerMove;
    }
    // Use this for initialization
    void Start()
    {

        anm = Player.GetComponent<Animator>();  // 用于获取主角GameObject上的	Animator组件
        shouqirenwu = GameObject.Find("shouqirenwubt").GetComponent<Button>();
        renwuBG = GameObject.Find("TaskBG").GetComponent<RectTransform>();
        renwubgStartPos = renwuBG.anchoredPosition;
        targetRenWuPos =new Vector3(-494,0,0);

    }

    void Update()
    {
		
        // Control is recomputed every frame. During "atk" PlayerAnimationControl is skipped, and
        // because movement and turning happen inside it, they stop too.
        if (ps.info.IsName("atk"))
        {
            canControll = false;
        }
        else {
            canControll = true;
        }
        if (canControll) {
            PlayerAnimationControl();
        }
        if (myJoy.isPlayerDrag)
        {
            if (!ad.isPlaying)
             {
                // Footsteps start at pitch 0.7 only when they aren't already playing and the
                // player is neither sleeping nor dead.
                if (!ps.isSleep&& !ps.isDie)
                {
                    ad.Play();
                    ad.pitch = 0.7f;
                }

            }
            IsDrag = true;
            isWalk = true;
            // OriginPos is never assigned, so it stays at zero and dir is this object's normalized
            // local position.
            dir = (this.transform.localPosition - OriginPos).normalized;
        }
        // When the drag ends, both flags are cleared and the footsteps stop at once.
        if (myJoy.isPlayerDragEnd)
        {
            IsDrag = false;
            isWalk = false;
            ad.Stop();
        }
        // Releasing the run input resets the pitch that PlayerMove raises to 1 while running.
        if (Input.GetKeyUp(KeyCode.LeftShift) || ETCInput.GetButtonUp("runBT"))
        {
            ad.pitch = 0.7f;
        }
    }

    /// <summary>
    /// Moves in the Player's own space, with the stick's x as sideways and its y as forward, scaled
    /// by deltaTime. A full stick covers 7 units per second at the default walk speed and 12 when
    /// running.
    /// </summary>
    public void PlayerMove(Vector3 Dir)
    {
        if (isWalk && !isrun)
        {
            Player.transform.Translate(new Vector3(dir.x, 0, dir.y) * Time.deltaTime * playerWalkSpeed);
        }
        if (isrun)
        {
			ad.pitch = 1f;
            Player.transform.Translate(new Vector3(dir.x, 0, dir.y) * Time.deltaTime * playerRunSpeed);
        }
    }
    //动画
    private void PlayerAnimationControl()
    {
        if (ETCInput.GetButton("runBT") || Input.GetKey(KeyCode.LeftShift))
        {

            // Running also needs an active drag and ps.canRun; otherwise isrun is cleared so that
            // walking takes over.
            if (IsDrag&&ps.canRun )
            {
                isrun = true;
                PlayAnimation("run");

            }
            else
            {
                isrun = false;
                StopAnimation("run");
            }

        }
        else
        {
            isrun = false;
            StopAnimation("run");
        }
        if (isWalk&&!isrun)
        {
            PlayAnimation("walk");
        }
        else
        {
            StopAnimation("walk");
        }
        // A stick offset beyond ±20 units turns the player by a fixed amount per frame, 0.3
        // degrees walking or 0.5 running by default, so turn rate depends on frame rate.
        Vector2 v2 = this.GetComponent<RectTransform>().anchoredPosition;

        if (v2.x > 20f && IsDrag)
        {
            if (isrun)
            {
                Player.transform.Rotate(Vector3.up * rotateRunSpeed);

            }
            else
            {
                Player.transform.Rotate(Vector3.up * rotateWalkSpeed);
            }
        }
        if (this.GetComponent<RectTransform>().anchoredPosition.x < -20f&&IsDrag)
        {
            if (isrun)
            {
                Player.transform.Rotate(-Vector3.up * rotateRunSpeed);
            }
            else
            {
                Player.transform.Rotate(-Vector3.up * rotateWalkSpeed);
            }
        }

        if (IsDrag)
        {
            playerMoveEvent(dir);
        }
        // A camera swipe with no movement sets walk back to true, overriding the StopAnimation
        // call above in the same frame.
        if (camFollow.isSwipeRight || camFollow.isSwipeLeft)
        {
            if (!isWalk&&!isrun) {
                PlayAnimation("walk");
            }
        }
    }
    private void PlayAnimation(string anmName)
    {
        anm.SetBool(anmName, true);
    }
    private void StopAnimation(string anmName) {
        anm.SetBool(anmName, false);
    }
    public void TaskBgMove()
    {
        if (isShowTaskBG)
        {
            // Lerp with t = 1 returns its end value, so the panel jumps straight to the target
            // instead of sliding.
            renwuBG.anchoredPosition = Vector3.Lerp(renwubgStartPos, targetRenWuPos, 1);
            isShowTaskBG = false;
            shouqirenwu.image.sprite = hideRenwuSprite;
        }
        else
        {
            renwuBG.anchoredPosition = Vector3.Lerp(renwuBG.anchoredPosition, renwubgStartPos, 1);
            isShowTaskBG = true;
            shouqirenwu.image.sprite = showRenwuSprite;
        }
    }

    /// <summary>
    /// LoadScene needs these scene names to match scenes included in the build.
    /// </summary>
    public void BackToMenu()
    {
        SceneManager.LoadScene("Menu");

    }
    public void RestartGame()
    {
        SceneManager.LoadScene("GameScene");
    }

}
