// Stand-in for the AppLovin SDK's Unity plugin: events reach the listener object as strings
// through SendMessage("onAppLovinEventReceived", ...).
using UnityEngine;

public static class AppLovin
{
    private static string listenerName;
    private static bool interLoaded;
    private static bool rewardLoaded;

    public static void InitializeSdk() { Debug.Log("[AppLovin] initialize SDK"); }

    public static void SetUnityAdListener(string objectName)
    {
        Debug.Log("[AppLovin] listener " + objectName);
        listenerName = objectName;
    }

    public static void PreloadInterstitial(string zoneId)
    {
        AdViewer.Load("AppLovin", "interstitial", zoneId,
            () => { interLoaded = true; Send("LOADEDINTER"); },
            error => Send("LOADINTERFAILED"));
    }

    public static void ShowInterstitialForZoneId(string zoneId)
    {
        if (AdViewer.Show("AppLovin", "interstitial", zoneId, interLoaded, null, () => Send("HIDDENINTER")))
            interLoaded = false;
    }

    public static void LoadRewardedInterstitial(string zoneId)
    {
        AdViewer.Load("AppLovin", "rewarded video", zoneId,
            () => { rewardLoaded = true; Send("LOADEDREWARDED"); },
            error => Send("LOADREWARDEDFAILED"));
    }

    public static void ShowRewardedInterstitialForZoneId(string zoneId)
    {
        if (AdViewer.Show("AppLovin", "rewarded video", zoneId, rewardLoaded,
            () => Send("REWARDAPPROVEDINFO"), () => Send("HIDDENREWARDED")))
            rewardLoaded = false;
    }

    private static void Send(string ev)
    {
        GameObject listener = listenerName == null ? null : GameObject.Find(listenerName);
        if (listener == null)
        {
            Debug.Log("[AppLovin] no listener for " + ev);
            return;
        }
        listener.SendMessage("onAppLovinEventReceived", ev);
    }
}
