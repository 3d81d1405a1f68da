/*
 * Rewarded video button for the rewardedVideo placement. The button starts hidden, and Update
 * shows it once the placement reports ready. A click plays the ad, and HandleShowResult pays
 * REWARD_COINS only when the ad finished. It then refreshes the balance through MainMenuController
 * on the same GameObject and shows a message such as +$600.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour
{
    public static int REWARD_COINS = 600;

    public GameObject btnRewardAdButton;

    private void Start()
    {
        Button btn = btnRewardAdButton.GetComponent<Button>();
        btn.onClick.AddListener(() => ShowAd());

        btnRewardAdButton.SetActive(false);
    }

    private void Update()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            btnRewardAdButton.SetActive(true);
        }
    }

    public void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Log.i("The ad was successfully shown.");
                PrefsHelper.AddMoney(REWARD_COINS);
                GetComponent<MainMenuController>().UpdateMoney();
                UIMessage.Show("+$" + REWARD_COINS);
                break;
            // Skipped and failed ads only log and grant nothing.
            case ShowResult.Skipped:
                Log.i("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Log.i("The ad failed to be shown.");
                break;
        }
    }
}
