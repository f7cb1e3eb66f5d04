/*
 * Moves four menu images with the phone's gyroscope for a layered shifting effect. Each frame,
 * every image is first clamped into its own anchored-position rectangle, then shifted vertically
 * by the rotation rate around x and horizontally by the rate around y times its side speed.
 * Because the clamp runs before the move, an image can sit up to one frame's movement past its
 * limit until the next frame pulls it back.
 */
using UnityEngine.UI;
using UnityEngine;

public class ShakeMenu : MonoBehaviour
{ 
    Gyroscope gyro;
    public Image s1;
    public Image s2;
    public Image s3;
    public Image s4;
    /// <summary>
    /// Horizontal multipliers per image; a larger value moves that image further per unit of
    /// rotation.
    /// </summary>
    public float S1sideSpeed=12;
    public float S2sideSpeed=1;
    public float S3sideSpeed=1;
    public float S4sideSpeed=10;
    float speed;//放大倍数
    private void Awake()
    {
        // The gyroscope must be enabled for rotationRateUnbiased to report values, and Update
        // enables it again every frame.
        gyro = Input.gyro;
        gyro.enabled = true;
    }
    
    private void Update()
    {
        gyro.enabled = true;
        ShakeOne();
        ShakeTwo();
        ShakeThree();
        ShakeFour();
    }
    void ShakeOne()
    {
        // s1 is held within y -30..30 and x -650..650.
        if (s1.rectTransform.anchoredPosition.y <= -30)
        {
            s1.rectTransform.anchoredPosition = new Vector2(s1.rectTransform.anchoredPosition.x, -30);
        }
        if (s1.rectTransform.anchoredPosition.y >= 30)
        {
            s1.rectTransform.anchoredPosition = new Vector2(s1.rectTransform.anchoredPosition.x, 30);
        }
        if (s1.rectTransform.anchoredPosition.x >= 650)
        {
            s1.rectTransform.anchoredPosition = new Vector2(650, s1.rectTransform.anchoredPosition.y);
        }
        if (s1.rectTransform.anchoredPosition.x <= -650)
        {
            s1.rectTransform.anchoredPosition = new Vector2(-650, s1.rectTransform.anchoredPosition.y);
        }
        s1.transform.Translate (-Vector3.up * gyro.rotationRateUnbiased.x );
        s1.transform.Translate(Vector3.left * gyro.rotationRateUnbiased.y* S1sideSpeed);
    }

    void ShakeTwo()
    {
        // s2 is held within y -40..0 and x 40..80.
        if (s2.rectTransform.anchoredPosition.y <= -40)
        {
            s2.rectTransform.anchoredPosition = new Vector2(s2.rectTransform.anchoredPosition.x, -40);
        }
        if (s2.rectTransform.anchoredPosition.y >= 0)
        {
            s2.rectTransform.anchoredPosition = new Vector2(s2.rectTransform.anchoredPosition.x, 0);
        }
        if (s2.rectTransform.anchoredPosition.x >= 80)
        {
            s2.rectTransform.anchoredPosition = new Vector2(80, s2.rectTransform.anchoredPosition.y);
        }
        if (s2.rectTransform.anchoredPosition.x <= 40)
        {
            s2.rectTransform.anchoredPosition = new Vector2(40, s2.rectTransform.anchoredPosition.y);
        }
        s2.transform.Translate(-Vector3.up * gyro.rotationRateUnbiased.x );
        // The side speed is negated, so s2 moves horizontally opposite to the other images.
        s2.transform.Translate(Vector3.left * gyro.rotationRateUnbiased.y * (-S2sideSpeed));
    }

    void ShakeThree()
    {
        // s3 is held within y 240..270 and x 260..300.
        if (s3.rectTransform.anchoredPosition.y <= 240)
        {
            s3.rectTransform.anchoredPosition = new Vector2(s3.rectTransform.anchoredPosition.x, 240);
        }
        if (s3.rectTransform.anchoredPosition.y >= 270)
        {
            s3.rectTransform.anchoredPosition = new Vector2(s3.rectTransform.anchoredPosition.x, 270);
        }
        if (s3.rectTransform.anchoredPosition.x >= 300)
        {
            s3.rectTransform.anchoredPosition = new Vector2(300, s3.rectTransform.anchoredPosition.y);
        }
        if (s3.rectTransform.anchoredPosition.x <= 260)
        {
            s3.rectTransform.anchoredPosition = new Vector2(260, s3.rectTransform.anchoredPosition.y);
        }
        s3.transform.Translate(-Vector3.up * gyro.rotationRateUnbiased.x );
        s3.transform.Translate(Vector3.left * gyro.rotationRateUnbiased.y * S3sideSpeed);
    }

    void ShakeFour()
    {
        // s4 is held within y -70..60 and x -280..-10.
        if (s4.rectTransform.anchoredPosition.y <= -70)
        {
            s4.rectTransform.anchoredPosition = new Vector2(s4.rectTransform.anchoredPosition.x, -70);
        }
        if (s4.rectTransform.anchoredPosition.y >= 60)
        {
            s4.rectTransform.anchoredPosition = new Vector2(s4.rectTransform.anchoredPosition.x, 60);
        }
        if (s4.rectTransform.anchoredPosition.x >= -10)
        {
            s4.rectTransform.anchoredPosition = new Vector2(-10, s4.rectTransform.anchoredPosition.y);
        }
        if (s4.rectTransform.anchoredPosition.x <= -280)
        {
            s4.rectTransform.anchoredPosition = new Vector2(-280, s4.rectTransform.anchoredPosition.y);
        }
        s4.transform.Translate(-Vector3.up * gyro.rotationRateUnbiased.x );
        s4.transform.Translate(Vector3.left * gyro.rotationRateUnbiased.y * S4sideSpeed);
    }
}
