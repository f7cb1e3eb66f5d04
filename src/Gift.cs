/*
 * Base gift popup that starts hidden. Taking the gift registers the payment callbacks, sends a
 * message through the pay class and closes at once. A successful payment adds 700 to the saved
 * Golds count.
 */
using UnityEngine;

public class Gift : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.localScale = Vector3.zero;
    }

    public virtual void GetGift()
    {
        LorbetraPay.PaySuccessCallback = GiftPaySuccess;
        LorbetraPay.NoPaySdkCallback = Close;
        LorbetraPay.Instance.u3dToJava_msg("90");
        Close();
    }

    public virtual void GiftPaySuccess()
    {
        
        int gold = PlayerPrefs.GetInt("Golds");
        print(gold);
        gold += 700;
        PlayerPrefs.SetInt("Golds", gold);
        print(gold);
    }

    public virtual void Close()
    {
        transform.localScale = Vector3.zero;
    }
	

}
