/*
 * Shows the drinkbg image with scale one while a Player-tagged collider stays in this trigger, and
 * hides it with scale zero when one leaves; the image is found by name in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectWater : MonoBehaviour {
    private Image drinkImage;

	// Use this for initialization
	void Start () {
        drinkImage = GameObject.Find("drinkbg").GetComponent<Image>();


    }

    private void OnTriggerStay(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            drinkImage.transform.localScale = Vector3.one;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            drinkImage.transform.localScale = Vector3.zero;
        }
    }
}
