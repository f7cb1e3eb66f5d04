/*
 * Shared enemy behaviour driven from Update: the animator state read each frame gates attacks, and
 * the distance to the tagged player drives walking. When hp falls to zero through BeHit, isdie is
 * set, and DieAction and DetectTask1 act on it. A dead enemy stays in place until the player,
 * standing within atkSphereRadius, finishes eating it, which refills hunger and health and
 * destroys the enemy. The base Update does not call DoHawl or DoEscape; subclasses may.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Base : MonoBehaviour {

    public float hp = 100f;
    public float atkSphereRadius;
    public float atkValue = 20f;
    public int dieExp;

    public bool isdie;

    public Animator anm;
    public AudioSource ad;

    public AnimatorStateInfo info;
    public RaycastHit hit;
    /// <summary>
    /// s is the time spent in the attack state since the last strike, and e is the number of
    /// seconds between strikes.
    /// </summary>
    public float s;
    public float e = 1;

    public Image eatbg;

    public float walkSpeed = 5f;
    public float atkDistance;
    public float playerDistance;

    public Transform hitTextPos;

    public bool canAddExp = true;
    public bool canTaskFinishedaddEXP = true;

    public bool canEscape;
    public float escapeSpeed = 10f;

    // Use this for initialization
    void Start () {


        ad = GameObject.Find("longneckatk").GetComponent<AudioSource>();

        atkDistance = 9f;
        atkSphereRadius = 4f;
        // The enemy stops walking once it is within this randomly chosen range of the player.
        playerDistance = Random.Range(80f, 280f);
        anm = GetComponent<Animator>();
        eatbg = GameObject.Find("eatbg").GetComponent<Image>();
        hitTextPos = transform.GetChild(0).transform;
        dieExp= 25 +Random.Range(0,5);
    }
	
	// Update is called once per frame
	void Update () {
        info = anm.GetCurrentAnimatorStateInfo(0);
        DieAction();
        AtkAction();
        DetectPlayer();
        CanDestroy();
        DetectTask1();
    }

    public virtual void AtkAction()
    {
        if (info.IsName("atk"))
        {
            s += Time.deltaTime;
            // With e = 1 at 60 frames per second, a strike lands roughly every 60 frames while the
            // attack state plays.
            if (s >= e)
            {
                
                
                //给球体下达指令
                Collider[] cols = Physics.OverlapSphere(transform.position, atkSphereRadius, LayerMask.NameToLayer("layername"));
                if (cols.Length > 0)
                {
                   
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (cols[i].transform.tag == "Player")
                        {
                            
                            // The sound is not restarted while it is still playing and is skipped
                            // for a dead player, but the hit is still applied.
                            if (!cols[i].GetComponent<PlayerState>().isDie && !ad.isPlaying)
                            {
                                ad.Play();
                            }
                            cols[i].transform.GetComponent<PlayerState>().Hit(atkValue);
                        }
                      
                    }
                }
                s = 0;
            }
        }
        // Beyond atkDistance, the animator's atk flag is cleared.
        if (Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) > atkDistance)
        {
            anm.SetBool("atk", false);
           
        }
    }

    public virtual void DieAction()
    {
        if (isdie)
        {
            // canAddExp limits the experience award to once, since DieAction runs every frame
            // after death.
            if(canAddExp)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>().LevelUpManager(dieExp);
                canAddExp = false;
            }
            
            // The corpse's collider becomes a trigger and its position is frozen, so it stays
            // where it died until eaten.
            GetComponentInChildren<BoxCollider>().isTrigger = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            Collider[] cols = Physics.OverlapSphere(transform.position, atkSphereRadius, LayerMask.NameToLayer("layername"));
            if (cols.Length > 0)
            {

                for (int i = 0; i < cols.Length; i++)
                {
                    if (cols[i].transform.tag == "Player")
                    {
                        // The eat prompt is set visible on every frame the player is within the
                        // sphere.
                        GameObject.Find("eatbg").GetComponent<Image>().transform.localScale = Vector3.one;
                        

                        if(cols[i].GetComponent<PlayerState>().isEatOver)
                        {
                            // Adding each maximum to its current value refills hunger and health.
                            cols[i].GetComponent<PlayerState>().curHug += cols[i].GetComponent<PlayerState>().maxHug;
                            cols[i].GetComponent<PlayerState>().curHp += cols[i].GetComponent<PlayerState>().maxHp;
                            GameObject.Find("eatbg").GetComponent<Image>().transform.localScale = Vector3.zero;
                            Destroy(gameObject);
                        }
                      
                    }

                }
            }

        }
    }

    void DetectTask1()
    {
        // Counts this kill once toward every Task1 in the scene.
        if (isdie && canTaskFinishedaddEXP)
        {
            canTaskFinishedaddEXP = false;
            Task1[] taskScripts= FindObjectsOfType<Task1>();
            foreach(Task1 task in taskScripts)
            {
                task.killNumber += 1;
            }
        }
    }

    public virtual void DetectPlayer()
    {
        if (Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) > playerDistance)
        {
                // The move uses the previous frame's facing, because LookAt runs after Translate.
                transform.Translate(Vector3.forward * walkSpeed * Time.deltaTime);
                transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform.position);
                anm.SetBool("walk", true);
            
            
        }
        else
        {
            anm.SetBool("walk", false);
        }
    }

    public virtual void BeHit(float damage)
    {

        // Example: hp 60 taking 25 per hit goes to 35, then 10, then -15, so the third hit kills.
        // Hit text only spawns while hp is still positive.
        if (hp > 0)
        {
            //冒血
            Instantiate(Resources.Load("HitValueCanvas"), hitTextPos.position, Quaternion.identity, hitTextPos);
            hp -= damage;
        }
        if(hp <= 0)
        {
            isdie = true;
            
            // The collider is turned off once the enemy is dead. The die trigger is set only when
            // the last-read animator state is not already die.
            GetComponent<Collider>().enabled = false;
            if(!info.IsName("die"))
            {
                anm.SetTrigger("die");
            }
        }
    }

    public virtual void CanDestroy()
    {
        if(transform.position.y <= -40)
        {
            Destroy(gameObject);
        }
    }

    public virtual IEnumerator StopEscape()
    {
        yield return new WaitForSeconds(4);
        canEscape = false;
    }

    public virtual void DoHawl()
    {
        // Each press starts its own four-second coroutine, so presses at 0 s and 3 s still end the
        // escape at 4 s, when the first coroutine finishes.
        if (ETCInput.GetButtonDown("hawlBT"))
        {
              
            canEscape = true;
            StartCoroutine(StopEscape());
        }
    }

    public virtual void DoEscape()
    {
        Vector3 dir = (transform.position - GameObject.FindGameObjectWithTag("Player").transform.position).normalized;
        // Tigers never flee. Other enemies face away from the player and run at escapeSpeed.
        if (canEscape && transform.tag != "Tiger")
        {
            transform.LookAt(transform.position + dir);
            transform.Translate(Vector3.forward * Time.deltaTime * escapeSpeed);
            anm.SetBool("run", true);
        }else
        {
            anm.SetBool("run", false);
        }
    }
}
