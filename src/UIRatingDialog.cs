/*
 * Rating prompt: rating grants 500 coins and opens the store, and both buttons clear the flag
 * MainMenu checks before showing it.
 */
using UnityEngine;

public class UIRatingDialog : MonoBehaviour {

    public void OnRateClicked()
    {
        PrefsHelper.AddMoney(500);
        NativeHandler.ToGooglePlay();
        OnCloseClicked();

    }

    public void OnCloseClicked()
    {
        gameObject.SetActive(false);
        SetRated();
    }

    void SetRated()
    {
        PrefsHelper.SetBool("prefs_rating_required", false);
    }

}
