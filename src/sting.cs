/*
 * Plays the attack clip, stopping all other clips, along with the attached audio, when StingMe is
 * received.
 */
using System;
using UnityEngine;

[Serializable]
public class sting : MonoBehaviour
{
    public Transform animator;

    public sting()
    {
    }

    public virtual void StingMe()
    {
        animator.animation.Play("irachaniusAttack", PlayMode.StopAll);
        audio.Play();
    }
}
