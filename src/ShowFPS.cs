/*
 * Caps the target frame rate at 60 and records the real startup time on Awake.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    public float UpdateInterval = 0.5f;
    private float _lastInterval;
    private int _frames;
    private float _fps;
    void Awake()
    {
        Application.targetFrameRate = 60;
        _lastInterval = Time.realtimeSinceStartup;
    }
}
