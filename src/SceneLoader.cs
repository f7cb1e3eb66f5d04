/*
 * Shows a splash for 2.5 seconds in the FirstLoad scene, then loads the Menu scene in the
 * background while a fill bar and a percentage text ease toward the load progress. WaitSplash
 * starts AsyncLoad, which holds activation back, and Update lets the scene switch once the
 * displayed value reaches 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneLoader : MonoBehaviour
{

    Image progressBar;  
    Image splashImage;
    Text progressAmount;
    AsyncOperation asOp;//场景异步处理（不影响当前运行）
    float targetValue;//异步加载场景，场景资源加载进度。
    float loadSpeed = 1f;//读取速度

    // Use this for initialization
    void Start()
    {
        splashImage = GameObject.Find("ktxx").GetComponent<Image>();
        progressBar = GetComponent<Image>();
        progressAmount = GetComponentInChildren<Text>();
        progressBar.fillAmount = 0;
        if (SceneManager.GetActiveScene().name == "FirstLoad")
        {
            StartCoroutine(WaitSplash());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (asOp != null)
        {
            targetValue = asOp.progress;
            // While activation is held back, Unity stops reporting progress at 0.9, so that value
            // is treated as complete.
            if (asOp.progress >= 0.9f)
            {
                targetValue = 1.0f;
            }

            if (targetValue != progressBar.fillAmount)
            {
                // Lerp eases the bar toward the target, and it snaps once within 0.01 so the
                // display can actually reach 100.
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, targetValue, Time.deltaTime * loadSpeed);
                if (Mathf.Abs(progressBar.fillAmount - targetValue) < 0.01f)
                {
                    progressBar.fillAmount = targetValue;
                }
            }
            progressAmount.text = ((int)(progressBar.fillAmount * 100)).ToString() + "%";

            if ((int)(progressBar.fillAmount * 100) == 100)
            {
                asOp.allowSceneActivation = true;
            }
        }

    }



    IEnumerator AsyncLoad()
    {
        asOp = SceneManager.LoadSceneAsync("Menu");
        asOp.allowSceneActivation = false;
        yield return asOp;
    }
    IEnumerator WaitSplash()
    {
        yield return new WaitForSeconds(2.5f);
        splashImage.transform.localScale = Vector3.zero;
        StartCoroutine( AsyncLoad());
    }
}
