/*
 * Stores an item's unlocked state in PlayerPrefs under its id, with 1 meaning unlocked; Init keeps
 * an isUnlocked that is already true, and Unlock saves immediately.
 */
using UnityEngine;

public class UnlockableItem : MonoBehaviour 
{
    public string id;
    public int cost;

    public bool isUnlocked = false;

    public void Init()
    {
        if (isUnlocked)
            return;

        int prefValue = PlayerPrefs.GetInt(id, 0);
        isUnlocked = prefValue == 1;
    }

    public void Unlock()
    {
        PlayerPrefs.SetInt(id, 1);
        PlayerPrefs.Save();
        isUnlocked = true;
    }
}
