/*
 * Keeps the active lock buttons matched to whether the "rewardedVideo" ad is ready, and plays that
 * ad on request. A coroutine started in Start repeats the check every 5 seconds with no end, and
 * btnReset runs it at once. A fully watched ad calls mainManager.unlockChapter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityAds : MonoBehaviour
{
    public MainUIManager mainManager;
    public GameObject[] lockBtn;

    void Start()
    {
        StartCoroutine(adPlayCheck());
    }

    IEnumerator adPlayCheck()
    {
        // The first check comes 5 s after Start, so until then the buttons keep the sprite and
        // collider state the scene gave them.
        yield return new WaitForSeconds(5);

        if (Advertisement.IsReady("rewardedVideo"))
        {

            for (int i = 0; i < lockBtn.Length; i++)
            {
                // Inactive buttons are skipped and keep their last sprite and collider state until
                // a later check finds them active.
                if (lockBtn[i].activeSelf)
                {
                    lockBtn[i].GetComponent<SpriteRenderer>().sprite = mainManager.lockSprite;
                    lockBtn[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < lockBtn.Length; i++)
            {
                if (lockBtn[i].activeSelf)
                {
                    lockBtn[i].GetComponent<SpriteRenderer>().sprite = mainManager.lockedSprite;
                    lockBtn[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }

        // Restarts itself to poll again; this stops only when this object is deactivated or
        // destroyed.
        StartCoroutine(adPlayCheck());
    }

    /// <summary>
    /// Runs the same readiness check right away instead of waiting for the next poll.
    /// </summary>
    public void btnReset() {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            for (int i = 0; i < lockBtn.Length; i++)
            {
                if (lockBtn[i].activeSelf)
                {
                    lockBtn[i].GetComponent<SpriteRenderer>().sprite = mainManager.lockSprite;
                    lockBtn[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
        } else {
            for (int i = 0; i < lockBtn.Length; i++)
            {
                if (lockBtn[i].activeSelf)
                {
                    lockBtn[i].GetComponent<SpriteRenderer>().sprite = mainManager.lockedSprite;
                    lockBtn[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }

    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result) {
            // Only a finished view unlocks; Skipped and Failed leave everything unchanged.
            case ShowResult.Finished:
                mainManager.unlockChapter();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;

        }
    }

}
