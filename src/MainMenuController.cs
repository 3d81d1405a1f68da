using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public const string PACKAGE_ID = "com.studio.example.bike";
    public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public Text money;

    public void UpdateMoney()
    {
        money.text = "$" + PrefsHelper.GetMoney();
    }

    public int GetMaxIntScore()
    {
        return PrefsHelper.GetInt(GameController.PREFS_HIGHSCORE_LEVELS, 0);
    }
}
