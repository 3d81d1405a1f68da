/*
 * At start, fills two UI texts with the saved close-call highscore and money.
 */
using UnityEngine;

public class ScorePrinter : MonoBehaviour
{
    public UnityEngine.UI.Text highscore;
    public UnityEngine.UI.Text money;

    private void Start()
    {
        highscore.text = "BEST: " + PrefsHelper.GetInt(GameController.PREFS_HIGHSCORE_LEVELS, 0) + " CLOSE CALLS";
        money.text = "$"+ PrefsHelper.GetMoney();
    }
    
}
