/*
 * Gift panel that pays coins for visiting a YouTube channel or subscribing to it. A reward method
 * stores the coin amount, sets rewardingActive and opens the external page. When the app regains
 * focus, OnApplicationFocus pays the stored coins once through PrefsHelper, tells MainMenu through
 * GiftConsumed and hides the panel. The subscription reward also writes a persistent flag, which
 * RefreshPanelUI reads to disable the subscribe button from then on.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftsPanel : MonoBehaviour 
{
    private static string PREFS_YOUTUBE_SUPSCRIPTION = "youtube_supscription_awarded";

    public Button btnSubscribe;

    private int rewardCoins;
    /// <summary>
    /// Both reward methods set this just before leaving the app, and payout clears it, so only the
    /// first focus return afterwards pays coins.
    /// </summary>
    private bool rewardingActive = false;

    public void Show()
    {
        RefreshPanelUI();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void RefreshPanelUI()
    {
        bool isYoutubeSubscriptionConsumed = PrefsHelper.GetBool(PREFS_YOUTUBE_SUPSCRIPTION, false);

        if (isYoutubeSubscriptionConsumed)
        {
            btnSubscribe.interactable = false;
        }
        else
        {
            btnSubscribe.interactable = true;
        }
    }

    public void RewardYoutubeSubscription(int coins)
    {
        Log.i("opening a reward: " + coins);

        rewardingActive = true;
        rewardCoins = coins;

        PrefsHelper.SetBool(PREFS_YOUTUBE_SUPSCRIPTION, true);

        NativeHandler.ToURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");
    }

    public void RewardYoutube(int coins)
    {
        Log.i("opening a reward: " + coins);

        rewardingActive = true;
        rewardCoins = coins;

        NativeHandler.ToYoutube();
    }

    void OnApplicationFocus(bool focusStatus)
    {
        Log.i("getting focus");
        if (focusStatus == true && rewardingActive == true)
        {
            ConsumeReward();
            rewardingActive = false;
            RefreshPanelUI();
        }
    }

    private void ConsumeReward()
    {
        Log.i("consuming a reward: " + rewardCoins);

        PrefsHelper.AddMoney(rewardCoins);

        FindObjectOfType<MainMenu>().GiftConsumed("Congrats! You claimed " + rewardCoins + " coins!");
        rewardCoins = 0;

        gameObject.SetActive(false);
    }
}
