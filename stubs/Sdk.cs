// Stand-in for the start-up SDKs (Facebook SDK for Unity, Tenjin, Bugly): initialisation that
// prints what was asked of it.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// onHideUnity is never called here, unlike the Facebook SDK, which calls it when its own
        /// interface hides or shows the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Debug.Log("[Facebook] init");
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { Debug.Log("[Facebook] activate app"); }
    }
}

public class Tenjin
{
    private readonly string apiKey;

    private Tenjin(string apiKey) { this.apiKey = apiKey; }

    public static Tenjin getInstance(string apiKey)
    {
        Debug.Log("[Tenjin] instance for API key " + apiKey);
        return new Tenjin(apiKey);
    }

    public void Connect() { Debug.Log("[Tenjin] connect " + apiKey); }
}

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable) { Debug.Log("[Bugly] debug mode " + enable); }

    public static void InitWithAppId(string appId) { Debug.Log("[Bugly] init app id " + appId); }

    public static void EnableExceptionHandler() { Debug.Log("[Bugly] exception handler enabled"); }
}
