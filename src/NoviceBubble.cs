using UnityEngine;

// Stands in for the game's missing NoviceBubble: the tutorial's speech bubble, shown over the UI or
// next to a named object.
public class NoviceBubble : MonoBehaviour
{
    /// <summary>
    /// The bubble body; callers nudge its local position after SetData.
    /// </summary>
    public Transform ChildTransform;

    public UILabel LblText;

    public Animator mAnimator;

    /// <summary>
    /// Puts the bubble on the target's position.
    /// </summary>
    public void SetPosition(Transform target)
    {
        transform.position = target.position;
    }

    /// <summary>
    /// Shows text at localPosition, or on the object named targetName when there is one, and plays
    /// stateName on the animator when asked.
    /// </summary>
    public void SetData(string text, Vector3 localPosition, string stateName, string targetName, bool playAnimation = true)
    {
        LblText.text = text;
        ChildTransform.localPosition = localPosition;
        GameObject target = string.IsNullOrEmpty(targetName) ? null : GameObject.Find(targetName);
        if (target != null)
        {
            SetPosition(target.transform);
        }
        if (mAnimator != null)
        {
            mAnimator.enabled = playAnimation && !string.IsNullOrEmpty(stateName);
            if (mAnimator.enabled)
            {
                mAnimator.Play(stateName);
            }
        }
    }
}
