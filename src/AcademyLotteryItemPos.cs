using System;
using UnityEngine;

/// <summary>
/// A slot of the academy's exchange draw: Play pops the item placed in it into view and then
/// asks for the next slot through OnPlayNext.
/// </summary>
public class AcademyLotteryItemPos : MonoBehaviour
{
    public float Duration = 0.3f;

    public Action OnPlayNext;

    public void Play()
    {
        transform.localScale = Vector3.zero;
        TweenScale tween = TweenScale.Begin(gameObject, Duration, Vector3.one);
        tween.SetOnFinished(() => { if (OnPlayNext != null) OnPlayNext(); });
    }

    /// <summary>
    /// Takes the shown item out of the slot.
    /// </summary>
    public void Clear()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        OnPlayNext = null;
    }
}
