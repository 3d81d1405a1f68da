/*
 * Leaderboard button handler that signs the player in to Google Play Games, uploads their best
 * score and then opens the native leaderboard screen. Start activates PlayGamesPlatform so that
 * the Social API calls go to it. A click shows a wait message with its close button hidden. Each
 * asynchronous step starts the next one on success, and any failure shows the close button again
 * and replaces the text with an unavailable notice.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class LeaderboardController : MonoBehaviour
{
    public Button leaderbordButton;
    public MessagePanel messagePanel;

    private MainMenuController mainMenuController;

    void Start()
    {
        mainMenuController = GetComponent<MainMenuController>();

        leaderbordButton.onClick.AddListener(() => OnLeaderboardClicked());

        PlayGamesPlatform.DebugLogEnabled = Log.isDebug;
        PlayGamesPlatform.Activate();
    }

    public void OnLeaderboardClicked()
    {
        messagePanel.btnClose.gameObject.SetActive(false);
        messagePanel.ShowMessage("please wait...", showCloseButton: false);

        LoginToGooglePlayServices();
    }

    public void LoginToGooglePlayServices()
    {
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                SubmitScoreToLeaderboard();
            }
            else
            {
                messagePanel.btnClose.gameObject.SetActive(true);
                messagePanel.lblMessage.text = "Service currently unavailable!";
            }
        });
    }

    public void SubmitScoreToLeaderboard()
    {
        int score = mainMenuController.GetMaxIntScore();

        Social.ReportScore(score, MainMenuController.LEADERBOARD_ID, success =>
        {
            if (success == true)
                ShowLeaderboard();
            else
            {
                messagePanel.btnClose.gameObject.SetActive(true);
                messagePanel.lblMessage.text = "Service currently unavailable!";
            }
        });
    }

    public void ShowLeaderboard()
    {
        // The wait message is dismissed before the native leaderboard UI opens over the game.
        messagePanel.OnCloseClicked();

        PlayGamesPlatform.Instance.ShowLeaderboardUI(MainMenuController.LEADERBOARD_ID);
    }
}
