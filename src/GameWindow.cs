/*
 * Base component for UI windows, giving them destroy, hide and init hooks plus a helper that plays
 * an animation clip from its end and calls back once it stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameWindow : MonoBehaviour {


    /// <summary>
    /// Destroy自身
    /// </summary>
    public void destroy()
    {
        if (this.gameObject!=null)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 关闭自身
    /// </summary>
    public void close()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void init()
    {

    }

    /// <summary>
    /// With the default speed of -1 the clip runs backward from its last frame to its first.
    /// </summary>
    protected void playFinishAnimation(Animation anim, string animationStr, Action actionCallBack, float speed = -1)
    {
        anim.Stop();
        anim[animationStr].normalizedTime = 1;
        anim[animationStr].speed = speed;
        anim.Play(animationStr);
        StartCoroutine(waitingEndCallBack(anim, animationStr, actionCallBack));
    }

    IEnumerator waitingEndCallBack(Animation anim, string animationStr, Action actionCallBack)
    {
        while (anim.isPlaying)
        {
            yield return null;
        }

        // Restores start time and normal speed so a later forward play of the clip begins at its
        // start.
        anim[animationStr].normalizedTime = 0;
        anim[animationStr].speed = 1;

        if (actionCallBack != null)
        {
            actionCallBack();
        }
    }
}
