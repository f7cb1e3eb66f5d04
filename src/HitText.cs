using UnityEngine;

public class HitText : MonoBehaviour
{
    public float speed = 3;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {
        transform.rotation = Camera.main.transform.rotation;
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
}
