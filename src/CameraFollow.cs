using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform selfTransform;
    private Transform Target;

    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public float offsetHeight = 1.0f;

    public bool canCameraFollow;

    public bool isSwipeLeft = false;
    public bool isSwipeRight = false;
    public float swipeScreenRotateSpeed = 0.5f;

    void Start()
    {
        Target = GameObject.FindGameObjectWithTag("Player").transform;
        selfTransform = GetComponent<Transform>();
    }
    void LateUpdate()
    {
        if(!Target.GetComponent<PlayerState>().isDie && !Target.GetComponent<PlayerState>().isSleep)
        {
            if(isSwipeLeft)
            {
                Target.Rotate(-Vector3.up * swipeScreenRotateSpeed);
            }
            if(isSwipeRight)
            {
                Target.Rotate(Vector3.up * swipeScreenRotateSpeed);
            }
        }
      

        if (!canCameraFollow)
            return;
        // Early out if we don't have a target
        if (!Target)
            return;

        // Calculate the current rotation angles
        var wantedRotationAngle = Target.eulerAngles.y;
        var wantedHeight = Target.position.y + height;

        var currentRotationAngle = selfTransform.eulerAngles.y;
        var currentHeight = selfTransform.position.y;
          
        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height  
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
           
        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        selfTransform.position = Target.position;
        selfTransform.position -= currentRotation * Vector3.forward * distance;

        Vector3 temp = transform.position;
        // Set the height of the camera
        temp.y = currentHeight;
        selfTransform.position = temp;

        // Always look at the target
        selfTransform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Target.transform.position), Time.deltaTime * 10.0f);
        selfTransform.LookAt(Target.position + new Vector3(0, offsetHeight, 0)); 
    }

    public void SwipeRight()
    {
        isSwipeRight = true;
        isSwipeLeft = false;
    }

    public void SwipeLeft()
    {
        isSwipeLeft = true;
        isSwipeRight = false;
    }

    public void SwipeStop()
    {
        isSwipeLeft = false;
        isSwipeRight = false;
    }
}
