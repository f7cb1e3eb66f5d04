/*
 * Shows the gift at start unless the pay notice flag is "0", and otherwise leaves all behaviour to
 * Gift.
 */
using UnityEngine;

public class GiftInGame : Gift {

	// Use this for initialization
	void Start () {
        if(LorbetraPay.Instance.isShowNotice == "0")
        {
            transform.localScale = Vector3.zero;
        }else
        {
            transform.localScale = Vector3.one;
        }
	}

    public override void GetGift()
    {
        base.GetGift();
    }

    public override void GiftPaySuccess()
    {
        base.GiftPaySuccess();
    }

    public override void Close()
    {
        base.Close();
    }
}
