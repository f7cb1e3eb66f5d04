using UnityEngine;
using UnityEngine.UI;

public class DetectWater : MonoBehaviour {
    private Image drinimge;

	// Use this for initialization
	void Start () {
        drinimge = GameObject.Find("drinkbg").GetComponent<Image>();


    }

    private void OnTriggerStay(Collider other)
    {
        if(other.transform.tag == "Player")
        {
            drinimge.transform.localScale = Vector3.one;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            drinimge.transform.localScale = Vector3.zero;
        }
    }
}
