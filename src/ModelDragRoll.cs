using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a shown model as the pointer drags over this object; a click plays the next of the
/// model's animations.
/// </summary>
public class ModelDragRoll : MonoBehaviour
{
    /// <summary>The parent of the model that turns.</summary>
    public Transform target;
    /// <summary>Degrees turned per UI unit dragged.</summary>
    public float speed = 0.5f;

    private List<string> mAnimateList = new List<string>();
    private int mAnimateIndex;

    public void SetAnimate(List<string> animateList)
    {
        mAnimateList = animateList ?? new List<string>();
        mAnimateIndex = 0;
    }

    /// <summary>Faces the model front again.</summary>
    public void Reset()
    {
        if (target != null)
            target.localRotation = Quaternion.identity;
    }

    void OnDrag(Vector2 delta)
    {
        if (target != null)
            target.localRotation = Quaternion.Euler(0f, -delta.x * speed, 0f) * target.localRotation;
    }

    void OnClick()
    {
        if (target == null || mAnimateList.Count == 0)
            return;
        Animator animator = target.GetComponentInChildren<Animator>();
        if (animator == null)
            return;
        animator.Play(mAnimateList[mAnimateIndex]);
        mAnimateIndex = (mAnimateIndex + 1) % mAnimateList.Count;
    }
}
