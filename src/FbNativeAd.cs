/*
 * Empty component that only requires a RectTransform and CanvasRenderer.
 */
using UnityEngine;
using AudienceNetwork;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(CanvasRenderer))]
public class FbNativeAd : MonoBehaviour
{

}
