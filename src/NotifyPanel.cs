using UnityEngine;

/// <summary>
/// Holds the notices shown one over another (rewards, level ups, progress): each is a child of
/// the panel until it is closed.
/// </summary>
public class NotifyPanel : MonoBehaviour
{
    /// <summary>Puts the content (a component) on the panel, on top; with hasEffect its tweens play from the start.</summary>
    public void Show(object content, bool hasEffect = false)
    {
        GameObject go = ((Component)content).gameObject;
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.SetAsLastSibling();
        go.SetActive(true);
        gameObject.SetActive(true);
        if (!hasEffect)
            return;
        foreach (UITweener tween in go.GetComponentsInChildren<UITweener>())
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

    /// <summary>Removes go, or without one the topmost notice shown.</summary>
    public void Close(GameObject go)
    {
        if (go == null)
        {
            for (int i = transform.childCount - 1; i >= 0 && go == null; i--)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                    go = transform.GetChild(i).gameObject;
            }
        }
        if (go != null)
            Destroy(go);
    }
}
