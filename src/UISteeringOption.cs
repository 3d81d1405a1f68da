/*
 * Settings control that keeps a group of toggles, each tied to a steering Option, in step with an
 * integer stored under prefs_steering.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISteeringOption : MonoBehaviour
{
    public enum Option
    {
        ARROWS,
        TILTING,
        STEERING_WHEEL
    }

    [System.Serializable]
    public struct OptionToggle
    {
        public Toggle toggle;            
        public Option option;      
    }

    public OptionToggle[] toggles;

    const string PREFS_UI_STEERING = "prefs_steering";

    internal void Init()
    {
        Option loadOption = Load();

        // Turns on each toggle whose option matches the saved one and turns off the rest, so a
        // stored number outside the enum leaves every toggle off.
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].option == loadOption)
                    toggles[i].toggle.isOn = true;
                else
                    toggles[i].toggle.isOn = false;
            }
    }

    internal int GetActiveToggleId()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            var t = toggles[i];

            if (t.toggle.isOn == true)
            {
                return (int) t.option;
            }
        }
        // When no toggle is on, this falls back to 0, which is ARROWS.
        return 0;
    }

    public void Save()
    {
        int activeToggleId = GetActiveToggleId();
        PrefsHelper.SetInt(PREFS_UI_STEERING, activeToggleId);
    }

    public static Option Load()
    {
       return (Option) PrefsHelper.GetInt(PREFS_UI_STEERING, (int) Option.ARROWS);
    }
}
