/*
 * Displays a gem count string in a UI Text and reveals its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemUI : MonoBehaviour
{
    [Tooltip("钻石数")]
    [SerializeField] private Text gemText;


    public void onGemChange(string num)
    {
        gemText.text = num;
        this.gameObject.SetActive(true);
    }
}
