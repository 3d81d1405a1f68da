using UnityEngine;

/// <summary>
/// Opens web and store pages on the device.
/// </summary>
public class NativeHandler
{
    const string STORE_URL = "market://details?id=";

    public static void ToURL(string url)
    {
        Application.OpenURL(url);
    }

    public static void ToMoreApps()
    {
        ToURL("market://dev?id=STUDIO_DEVELOPER_ID");
    }

    public static void ToGooglePlay()
    {
        ToURL(STORE_URL + MainMenuController.PACKAGE_ID);
    }

    /// <summary>
    /// The campaign and the source go into the store's referrer, so installs can be traced back.
    /// </summary>
    public static void ToGooglePlay(string packageId, string refCampaign, string refSource)
    {
        ToURL(STORE_URL + packageId + "&referrer=utm_source%3D" + refSource + "%26utm_campaign%3D" + refCampaign);
    }

    public static void ToYoutube()
    {
        ToURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID");
    }
}
