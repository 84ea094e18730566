/*
 * Fills a fixed ad layout with set texts and makes its button open a fixed store page.
 */
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

public class LocalNativeAd : MonoBehaviour
{
    public Text title;
    public Text socialContext;
    /// <summary>
    /// ShowAd leaves both image fields as they are; only the text fields and the button are
    /// changed.
    /// </summary>
    public Image coverImage;
    public Image iconImage;
    public Text callToAction;
    public Button callToActionButton;
    public static LocalNativeAd Instance;
    private string DebugTag = "Native_Ad_LocalNative";
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowAd()
    {
        Debug.Log(DebugTag + "ad  show");
        title.text = "Tank.io";
        socialContext.text = "Funny game with special item";
        callToAction.text = "Play Now";
        // Removing the listener before adding it keeps exactly one listener on the button, however
        // many times ShowAd runs.
        callToActionButton.onClick.RemoveListener(OpenLocalAd);
        callToActionButton.onClick.AddListener(OpenLocalAd);
    }
    private void OpenLocalAd()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=io.tankr");
    }

}
