/*
 * Plays the "rewardedVideo" ad if it is ready. Only a fully watched view calls
 * uiManager.getHintStart(); a skipped or failed view does nothing, and nothing plays if the ad is
 * not ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameUnityAds : MonoBehaviour
{
    public GameUIManager uiManager;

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
        switch (result)
        {
            case ShowResult.Finished:
                uiManager.getHintStart();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;

        }
    }

}
