using UnityEngine;

public class DestryLack : MonoBehaviour {

	void Start () {
        Destroy(gameObject, 1);
    }
	

}
