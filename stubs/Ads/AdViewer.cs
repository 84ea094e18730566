// Stand-in for the ad networks' full-screen player, shared by every ad stand-in in stubs/Ads:
// a load answers on a later frame, a show plays the ad to its end (or closes early) on a later frame.
using System;
using UnityEngine;

public static class AdViewer
{
    /// <summary>When set, a shown ad is closed early by the viewer: no reward, just the close.</summary>
    public static bool CloseEarly;

    /// <summary>Answers a load on a later frame: loaded, or failed with "No fill" when the id is empty.</summary>
    internal static void Load(string network, string kind, string id, Action onLoaded, Action<string> onFailed)
    {
        Debug.Log("[" + network + "] load " + kind + " " + id);
        Host.Post(() =>
        {
            if (string.IsNullOrEmpty(id))
            {
                Debug.Log("[" + network + "] " + kind + " " + id + ": No fill");
                onFailed("No fill");
            }
            else
            {
                Debug.Log("[" + network + "] " + kind + " " + id + " loaded");
                onLoaded();
            }
        });
    }

    /// <summary>
    /// Plays a loaded ad on a later frame: onReward (if any) unless CloseEarly, then onClose.
    /// Returns false, doing nothing, when the ad is not loaded.
    /// </summary>
    internal static bool Show(string network, string kind, string id, bool loaded, Action onReward, Action onClose)
    {
        if (!loaded)
        {
            Debug.Log("[" + network + "] show " + kind + " " + id + ": not loaded, nothing shown");
            return false;
        }
        Debug.Log("[" + network + "] show " + kind + " " + id);
        Host.Post(() =>
        {
            if (CloseEarly)
            {
                Debug.Log("[" + network + "] " + kind + " " + id + " closed early");
            }
            else
            {
                Debug.Log("[" + network + "] " + kind + " " + id + " watched to the end");
                if (onReward != null) onReward();
            }
            onClose();
        });
        return true;
    }
}
