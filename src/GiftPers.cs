/*
 * Every e seconds (30 by default), re-arms the gift and shows the GiftBGPer image if the pay
 * notice flag is "2".
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPers : Gift {
    private Image GiftBGPer;
    public float s = 0;
    public float e = 30;
    private bool canShow = true;
    // Use this for initialization
    void Start()
    {
        GiftBGPer = GameObject.Find("GiftBGPer").GetComponent<Image>();
        GiftBGPer.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update () {
        s +=  Time.deltaTime;
        // While canShow is false, Close runs every frame. The next timer tick sets canShow back to
        // true, so a gift closed at 10 s becomes eligible again at 30 s.
        if(!canShow)
        {
            Close();
        }
        if (s >= e)
        {
            canShow = true;
       
            if (LorbetraPay.Instance.isShowNotice == "2" && canShow)
            {
                GiftBGPer.transform.localScale = Vector3.one;
               
            }
            s = 0;
        }

       
    }

    public override void GetGift()
    {
        canShow = false;
        base.GetGift();
    }

    public override void GiftPaySuccess()
    {
        base.GiftPaySuccess();
    }

    public override void Close()
    {
        canShow = false;
        base.Close();
    }
}
