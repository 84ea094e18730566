using UnityEngine;

public class TenJinsdk : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Gets the Tenjin instance for this API key and connects each time this component starts.
        var instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");
        instance.Connect();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
