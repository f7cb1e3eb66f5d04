/*
 * Moves its transform with the WASD keys and logs when its renderer becomes visible or invisible
 * to any camera.
 */
using UnityEngine;

public class WsAD : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each key is checked independently, so diagonals combine and opposite keys cancel.
        // Translate moves in local space at 444 units per second.
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 444);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate( -Vector3.forward * Time.deltaTime * 444);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(Vector3.left* Time.deltaTime *444);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector3.right * Time.deltaTime * 444);
        }
    }
    /// <summary>
    /// Unity calls this only if the object has a Renderer, including when the scene view camera
    /// sees it.
    /// </summary>
    private void OnBecameVisible()
    {
        print("can see");

    }
    private void OnBecameInvisible()
    {
        print("can not see");
    }
}
