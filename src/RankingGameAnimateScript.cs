/*
 * Forwards an animation event to the AnimationEvent callback whenever one is assigned.
 */
using System;
using UnityEngine;

public class RankingGameAnimateScript : MonoBehaviour 
{
    public Action AnimationEvent;

    public void OnAnimateEvent()
    {
        if (AnimationEvent != null)
        {
            AnimationEvent();
        }
    }
}
