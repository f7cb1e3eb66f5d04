/*
 * Drives a loading bar on this object's Image. In the LoadGame scene it loads GameScene in the
 * background with activation held back, eases the bar toward the load progress each frame, and
 * lets the scene switch only when the bar reads 100%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

   // 挂上场景，直接IEnumerator AsyncLoad

public class LoadGameScene : MonoBehaviour {

    Image progressBar;
    Text progressAmount;

    AsyncOperation asOp;
    float targetValue;
    float loadSpeed = 1;

	// Use this for initialization
	void Start () {
        progressBar = GetComponent<Image>();
        progressAmount = GetComponentInChildren<Text>();

        progressBar.fillAmount = 0;

        if (SceneManager.GetActiveScene().name == "LoadGame")
            StartCoroutine(AsyncLoad());

    }
	
	// Update is called once per frame
	void Update () {

        if (asOp == null)
            return;
        targetValue = asOp.progress;
        // With activation disallowed, Unity's load progress stops at 0.9, so that value is treated
        // as finished.
        if (asOp.progress >= 0.9f)
        {
            targetValue = 1.0f;
        }

        if (targetValue != progressBar.fillAmount)
        {
            progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, targetValue, Time.deltaTime * loadSpeed);
            // Lerp closes only part of the gap each frame, so the bar snaps once it is within
            // 0.01, letting it reach exactly 1 and show 100.
            if (Mathf.Abs(progressBar.fillAmount - targetValue) < 0.01f)
            {
                progressBar.fillAmount = targetValue;
            }
        }
        progressAmount.text = ((int)(progressBar.fillAmount * 100)).ToString() + "%";

        if ((int)(progressBar.fillAmount * 100) == 100)
        {
            //允许场景跳转
            asOp.allowSceneActivation = true;
        }

    }
    IEnumerator AsyncLoad()
    {
        asOp = SceneManager.LoadSceneAsync("GameScene");
        //禁止场景跳转
        asOp.allowSceneActivation = false;
        yield return asOp;
    }



}
