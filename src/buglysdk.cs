using UnityEngine;

public class buglysdk : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Debug mode is set before init, and exception capture is enabled last.
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
