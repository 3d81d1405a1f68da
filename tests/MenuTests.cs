/*
 * Exercises the main menu through the shared Run base, which clears PlayerPrefs and input, makes
 * ads finish, seeds Random with 7 and calls Host.Start(false) once before each test. Each test
 * then adds its own starts, scripted commands and stored prefs. Do captures what the commands
 * print, which is how opened links, leaderboard reports and sounds are checked. Text and
 * GameObject.Find check labels and whether panels exist, since a closed panel is no longer found.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Run
{
    /// <summary>
    /// True if any AudioSource is currently playing a clip with this name; the null check skips
    /// sources that have no clip.
    /// </summary>
    static bool Playing(string clip)
    {
        return UnityEngine.Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip != null && s.clip.name == clip);
    }

    [Fact]
    public void M1_StartShowsStoredScoreMoneyAndMusic()
    {
        // Stored before the restart on the next lines so the menu reads it on start.
        PrefsHelper.SetInt(GameController.PREFS_HIGHSCORE_LEVELS, 7);
        PrefsHelper.AddMoney(40);
        Host.Start(false);
        Assert.Equal("BEST: 7 CLOSE CALLS", Text("best"));
        Assert.Equal("$40", Text("money"));
        Assert.True(Playing("menu_music"));

        PrefsHelper.SetBool("player_music", false);
        Host.Start(false);
        Assert.False(Playing("menu_music"));
    }

    [Fact]
    public void M1_RatingDialogFromTheSixthStartUntilRatedOrClosed()
    {
        // The base constructor already made the first start, so these are starts two to five and
        // the call below is the sixth.
        for (int start = 2; start <= 5; start++)
            Host.Start(false);
        Assert.Null(GameObject.Find("rating"));
        Host.Start(false);
        Assert.NotNull(GameObject.Find("rating"));
        Do("click rating_close");
        Host.Start(false);
        Assert.Null(GameObject.Find("rating"));
    }

    [Fact]
    public void M1_MoreGamesBubbleOnAboutHalfOfTheStarts()
    {
        int shown = 0;
        // Random is seeded with 7 in the base constructor, so the count is repeatable; the 35 to
        // 65 range allows for it differing from an even split.
        for (int start = 0; start < 100; start++)
        {
            Host.Start(false);
            if (GameObject.Find("more_games_bubble") != null)
                shown++;
        }
        Assert.InRange(shown, 35, 65);
    }

    [Fact]
    public void M2_PlayShowsLoadingThenLoadsTheGame()
    {
        // After 0.1 seconds only the loading text shows and scene 0 is still active; the next 0.1
        // seconds switch to scene 1.
        Do("click play", "wait 0.1");
        Assert.Equal("loading...", Text("loading_text"));
        Assert.Equal(0, SceneManager.activeIndex);
        Do("wait 0.1");
        Assert.Equal(1, SceneManager.activeIndex);
    }

    [Fact]
    public void M3_SettingsShowStoredChoicesAndSaveOnClose()
    {
        // The choice is stored as the enum's int value, which the settings panel reads when it
        // opens.
        PrefsHelper.SetInt("prefs_steering", (int) UISteeringOption.Option.TILTING);
        Do("click settings_button");
        Assert.True(GameObject.Find("tilting").GetComponent<UnityEngine.UI.Toggle>().isOn);
        Assert.True(GameObject.Find("music_toggle").GetComponent<UnityEngine.UI.Toggle>().isOn);

        // Turning music off stops the menu music at once and saves false, so the default of true
        // passed to GetBool would show if nothing were saved.
        Do("click music_toggle");
        Assert.False(Playing("menu_music"));
        Assert.False(PrefsHelper.GetBool("player_music", true));

        Do("click steering_wheel", "click settings_close");
        Assert.Null(GameObject.Find("settings"));
        Assert.Equal(UISteeringOption.Option.STEERING_WHEEL, UISteeringOption.Load());
    }

    [Fact]
    public void M4_BackKeyClosesPanelsThenTogglesExitPrompt()
    {
        // Escape first closes an open panel; only with no panel open does it show the exit prompt,
        // and a second Escape hides it again.
        Do("click settings_button", "key Escape");
        Assert.Null(GameObject.Find("settings"));
        Do("click gifts_button", "key Escape");
        Assert.Null(GameObject.Find("gifts"));
        Do("key Escape");
        Assert.NotNull(GameObject.Find("exit_panel"));
        Do("key Escape");
        Assert.Null(GameObject.Find("exit_panel"));
        Do("key Escape", "click dont_exit");
        Assert.Null(GameObject.Find("exit_panel"));
        Do("key Escape", "click exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void M5_SubscribeGiftPaysOnceAndStaysDisabled()
    {
        string opened = Do("click gifts_button", "click subscribe");
        Assert.Contains("open https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1", opened);
        // Leaving the app and coming back is what pays the gift, not the click itself.
        Do("focus off", "focus on");
        Assert.Equal(1000, PrefsHelper.GetMoney());
        Assert.Equal("Congrats! You claimed 1000 coins!", Text("message"));
        Assert.Equal("$1000", Text("money"));
        Assert.Null(GameObject.Find("gifts"));

        // A second return pays nothing, so the money stays at 1000.
        Do("focus on");
        Assert.Equal(1000, PrefsHelper.GetMoney());

        // After a restart the subscribe button stays disabled and the click is reported as taking
        // no clicks.
        Host.Start(false);
        Assert.Contains("subscribe takes no clicks", Do("click gifts_button", "click subscribe"));
    }

    [Fact]
    public void M5_YoutubeGiftOpensTheChannelAndPays()
    {
        // This gift pays 300 on a single focus on, with no focus off before it.
        string opened = Do("click gifts_button", "click youtube", "focus on");
        Assert.Contains("open https://www.youtube.com/channel/YOUR_CHANNEL_ID", opened);
        Assert.Equal(300, PrefsHelper.GetMoney());
    }

    [Fact]
    public void M6_RateDialogPaysOpensStoreAndStopsComingBack()
    {
        // Starts two to six, so the rating dialog is open when rate is clicked.
        for (int start = 2; start <= 6; start++)
            Host.Start(false);
        string opened = Do("click rate");
        Assert.Contains("open market://details?id=" + MainMenuController.PACKAGE_ID, opened);
        Assert.Equal(500, PrefsHelper.GetMoney());
        Assert.Null(GameObject.Find("rating"));
        Host.Start(false);
        Assert.Null(GameObject.Find("rating"));
    }

    [Fact]
    public void M7_LeaderboardReportsTheBestScoreAndShowsTheBoard()
    {
        PrefsHelper.SetInt(GameController.PREFS_HIGHSCORE_LEVELS, 12);
        Host.Start(false);
        string shown = Do("click leaderboard");
        Assert.Contains("leaderboard " + MainMenuController.LEADERBOARD_ID + ": 12", shown);
        Assert.Null(GameObject.Find("message_panel"));
    }

    [Fact]
    public void O3_EditorClientFailsSignInAndShowsTheError()
    {
        // Started with true, the leaderboard sign-in fails and a closable error message is shown
        // instead of the board.
        Host.Start(true);
        Do("click leaderboard");
        Assert.Equal("Service currently unavailable!", Text("message"));
        Assert.NotNull(GameObject.Find("message_close"));
    }

    [Fact]
    public void M8_FinishedAdPaysAndOthersPayNothing()
    {
        // The reward button is missing right after start and appears once 0.02 seconds have
        // passed.
        Assert.Null(GameObject.Find("reward_ad"));
        Do("wait 0.02", "click reward_ad");
        Assert.Equal(600, PrefsHelper.GetMoney());
        Assert.Equal("+$600", Text("ui_message_text"));
        Assert.Equal("$600", Text("money"));

        // Skipped and failed ads pay nothing, so the balance stays at 600.
        Advertisement.result = ShowResult.Skipped;
        Do("click reward_ad");
        Advertisement.result = ShowResult.Failed;
        Do("click reward_ad");
        Assert.Equal(600, PrefsHelper.GetMoney());
    }

    [Fact]
    public void M9_LinksOpenTheirPages()
    {
        Assert.Contains("open http://studio.example?os=android", Do("click web"));
        Assert.Contains("open market://dev?id=", Do("click more_games"));
        Assert.Null(GameObject.Find("more_games_bubble"));
        // Escape opens the exit panel, which holds the exit ad button.
        string ad = Do("key Escape", "click exit_ad");
        Assert.Contains("com.studio.example.racer", ad);
        Assert.Contains("builtin-exit-ad", ad);
        Assert.Contains(MainMenuController.PACKAGE_ID, ad);
    }

    [Fact]
    public void M10_UnlockedItemIsStored()
    {
        // Two separate objects with the same id show that the unlock is read back from saved
        // prefs; the base constructor cleared them, so the first object starts locked.
        UnlockableItem item = new GameObject("helmet").AddComponent<UnlockableItem>();
        item.id = "helmet";
        item.Init();
        Assert.False(item.isUnlocked);
        item.Unlock();
        UnlockableItem later = new GameObject("helmet").AddComponent<UnlockableItem>();
        later.id = "helmet";
        later.Init();
        Assert.True(later.isUnlocked);
    }

    [Fact]
    public void O1_ShowcaseCameraOrbitsAndSoundEffectsPlayFromIt()
    {
        Transform camera = Find<Camera>().transform;
        // The offset is taken from the showcase point so that only the camera's own movement
        // counts.
        Vector3 before = camera.position - GameObject.Find("showcase_point").transform.position;
        Do("wait 1");
        Vector3 after = camera.position - GameObject.Find("showcase_point").transform.position;
        // Both asserts compare to 2 decimal places: x must change, while the squared horizontal
        // distance stays the same, so the camera circles the point at a fixed radius.
        Assert.NotEqual(before.x, after.x, 2);
        Assert.Equal(before.x * before.x + before.z * before.z, after.x * after.x + after.z * after.z, 2);

        SoundEffects effects = Find<SoundEffects>();
        // Sound effects are a child of the camera, so they play from its position.
        Assert.Equal(camera, effects.transform.parent);
        Assert.Contains("sound cash_in", Output(() => effects.Play(effects.cashIn)));
    }

    [Fact]
    public void O1_JointDrawsALineToEachChildInTheEditor()
    {
        // Lines are only recorded in the Gizmos list when started with true; one 0.02 second wait
        // gives one line for each of the two children.
        Host.Start(true);
        GameObject joint = new GameObject("joint");
        joint.AddComponent<VisualizeJoint>();
        new GameObject("a").transform.parent = joint.transform;
        new GameObject("b").transform.parent = joint.transform;
        Do("wait 0.02");
        Assert.Equal(2, Gizmos.lines.Count);
    }
}
