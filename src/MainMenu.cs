/*
 * Main menu controller that connects the menu buttons to scene loading, settings, gifts, external
 * links and the exit prompt. Start resets the time scale, randomly shows the more-games bubble,
 * decides whether to open the rating dialog and starts menu music if the saved preference allows
 * it. Update sends the Escape key to whichever panel is open, and GiftsPanel calls GiftConsumed
 * after it pays a reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour 
{
    public UIRatingDialog ratingDialog;

    public GameObject settings;
    public UISteeringOption steeringOptions;
    public Toggle musicToggle;

    public GiftsPanel giftsPanel;
    public GameObject moreGamesBubble;

    public GameObject exitPanel;
    public MessagePanel messagePanel;
    /// <summary>
    /// Default for the player_music preference when nothing has been saved yet.
    /// </summary>
    public bool musicOn;

    private MusicController musicPlayer;

    void Start()
    {
        // Time.timeScale persists across scene loads, so this undoes any value set elsewhere
        // before the player returns to the menu.
        Time.timeScale = 1.0f;

        exitPanel.SetActive(false);

        // Integer Random.Range excludes its upper bound, so it returns 0 to 99, and the 50 values
        // below 50 give a 50% chance.
        bool showBubble = Random.Range(0, 100) < 50;
        moreGamesBubble.SetActive(showBubble);

        // The dialog appears only when the value from RegisterAppStart exceeds 5 and the rating
        // flag, which defaults to true, has not been cleared by UIRatingDialog.
        if ((PrefsHelper.RegisterAppStart() > 5) && (PrefsHelper.GetBool("prefs_rating_required", true))) 
        {
            ratingDialog.gameObject.SetActive(true);
        }
           
        musicPlayer = FindObjectOfType<MusicController>();
        if (PrefsHelper.GetBool("player_music", musicOn) == true)
        {
            musicPlayer.PlayMenuMusic();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes settings first, then the gifts panel, and only toggles the exit prompt
            // when both are closed.
            if (settings.activeSelf)
            {
                OnSettingsCloseClicked();
            }
            else if (giftsPanel.gameObject.activeSelf)
            {
                giftsPanel.Close();
            }
            else
            {
                if (exitPanel.activeSelf)
                {
                    exitPanel.SetActive(false);
                }
                else
                {
                    exitPanel.SetActive(true);
                }
            }
        }
    }

    public void DontExit()
    {
        exitPanel.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void OnPlayClicked()
    {
        UILoading.Show("loading...");
        StartCoroutine(LoadLevelDelayed());
    }


    public void OnWebClicked()
    {
        NativeHandler.ToURL("http://studio.example?os=android");
    }

    public void OnMoreGamesClicked()
    {
        moreGamesBubble.SetActive(false);

        NativeHandler.ToMoreApps();
    }

    public void OnSettingsClicked()
    {
        if (settings != null)
        {
            if (steeringOptions != null)
            {
                steeringOptions.Init();
            }

            if (musicToggle != null)
            {
                musicToggle.isOn = PrefsHelper.GetBool("player_music", musicOn);
            }

            settings.SetActive(true);
            settings.GetComponent<CanvasGroup>().alpha = Mathf.Lerp(settings.GetComponent<CanvasGroup>().alpha, 1f, Time.deltaTime * 1.1f);
        }
    }

    public void OnSettingsCloseClicked()
    {
        settings.SetActive(false);
        // Closing settings is the step that saves the chosen steering toggle.
        steeringOptions.Save();
    }

    public void OnMusicToggleClicked()
    {
        Log.i("toggle clicked");
        if (musicToggle.isOn)
        {
            musicPlayer.PlayMenuMusic();
        }
        else
        {
            musicPlayer.Stop();    
        }

        
        PrefsHelper.SetBool("player_music", musicToggle.isOn);
    }

    public void OnGiftsClicked()
    {
        giftsPanel.Show();
    }

    public void GiftConsumed(string message)
    {
        messagePanel.ShowMessage(message, showCloseButton: true);
        // Expects a MainMenuController on this same GameObject to refresh the displayed balance.
        GetComponent<MainMenuController>().UpdateMoney();
    }

    /// <summary>
    /// A click event on the exit ad that opens the advertised app in the store.
    /// </summary>
    public void OnExitAdClicked(string packageId)
    {
        NativeHandler.ToGooglePlay(packageId, refCampaign: "builtin-exit-ad", refSource: MainMenuController.PACKAGE_ID);
    }

    IEnumerator LoadLevelDelayed()
    {
        // The short wait gives UILoading time to render before the synchronous LoadScene call
        // blocks the frame.
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene(1);
    }

}
