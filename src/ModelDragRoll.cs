using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the shown hero model when the player drags over it; a click plays one of its animations.
/// </summary>
public class ModelDragRoll : MonoBehaviour
{
    /// <summary>
    /// The model's parent, turned around its up axis.
    /// </summary>
    public Transform Target;
    public float Speed = 0.5f;

    private List<string> _animateList = new List<string>();

    public void SetAnimate(List<string> animateList)
    {
        _animateList = animateList ?? new List<string>();
    }

    /// <summary>
    /// Faces the model forward again.
    /// </summary>
    public void Reset()
    {
        if (Target != null) Target.localRotation = Quaternion.identity;
    }

    void OnDrag(Vector2 delta)
    {
        if (Target != null) Target.Rotate(0f, -delta.x * Speed, 0f);
    }

    void OnClick()
    {
        if (Target == null || _animateList.Count == 0) return;
        Animator animator = Target.GetComponentInChildren<Animator>();
        if (animator != null) animator.Play(_animateList[Random.Range(0, _animateList.Count)]);
    }
}
