/*
 * Wraps the GameObject's legacy Animation component so UI code can play a clip forward from its
 * start or backward from its end, and passes an integer id on to whoever subscribed to done. Each
 * play method returns without effect when no Animation component is attached.
 */
using UnityEngine;
using System;

public class PBAUIAnimationEvent : MonoBehaviour
{
    public bool disappearWhenIdle;

    public enum ID
    {
        START,
        END
    }


    public Action<int> done;

    /// <summary>
    /// Forwards id to the done listener; with no listener set the call does nothing.
    /// </summary>
    public void Done(int id)
    {
        if (done != null)
        {
            done(id);
        }
    }

    public void PlayBackward(string name)
    {
        var anim = GetComponent<Animation>();
        if (anim == null)
            return;
        // Starting at the clip's length with speed -1 runs it from its last frame back to its
        // first.
        GetComponent<Animation>()[name].time = GetComponent<Animation>()[name].length;
        GetComponent<Animation>()[name].speed = -1f;
        anim.Play(name);
    }

    public void Play()
    {
        var anim = GetComponent<Animation>();
        if (anim == null)
            return;
        GetComponent<Animation>()[anim.clip.name].time = 0f;
        GetComponent<Animation>()[anim.clip.name].speed = 1f;
        anim.Play();
    }

    public bool isPlaying()
    {
        var anim = GetComponent<Animation>();
        if (anim == null)
            return false;
        return anim.isPlaying;
    }

    public void Play(string name)
    {
        var anim = GetComponent<Animation>();
        if (anim == null)
            return;
        GetComponent<Animation>()[name].time = 0f;
        GetComponent<Animation>()[name].speed = 1f;

        anim.Play(name);
    }
}
