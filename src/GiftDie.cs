/*
 * Shows the GiftBGDie image when the player has died and the pay notice flag is not "0". Once the
 * gift is taken or closed, canShow stays false, so every later frame calls Close and this script
 * never shows the image again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftDie : Gift {
    private Image GiftBGDie;
    private PlayerState ps;
    private bool canShow = true;

    // Use this for initialization
    void Start()
    {
        GiftBGDie = GameObject.Find("GiftBGDie").GetComponent<Image>();
        GiftBGDie.transform.localScale = Vector3.zero;
    }
	
	// Update is called once per frame
	void Update () {
        ps = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>();
        if (!canShow)
        {
            Close();
        }
        if (ps.isDie && LorbetraPay.Instance.isShowNotice != "0" && canShow)
        {
            GiftBGDie.transform.localScale = Vector3.one;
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
