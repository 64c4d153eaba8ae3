/*
 * Marks an object that RoomNPCAction reacts to on trigger contact. It supplies the animation to
 * play, the chance of reacting, whether the animation keeps looping, and how long to wait before
 * resuming. At start it also adds one UIDragScrollView per scroll view found in the scene, so
 * drags on this object scroll those views.
 */
using UnityEngine;
using Destiny.Framework;

public class InteractionCollider : MonoBehaviour
{
    public string ActionName;
    public bool Loop;
    /// <summary>
    /// Probability from 0 to 1; RoomNPCAction multiplies it by 10000 for HasChance, so 0.25 gives
    /// 2500.
    /// </summary>
    public float TriggerRate = 1f;
    public float DelayTime = 5f;
    // Use this for initialization
    void Start()
    {
        AddDragScrollView();
    }
    void AddDragScrollView()
    {
        UIScrollView[] scrollViews = Transform.FindObjectsOfType<UIScrollView>();
        if (scrollViews != null && scrollViews.Length > 0)
        {
            for (int i = 0; i < scrollViews.Length; i++)
            {
                // A separate component is added for each scroll view, since each UIDragScrollView
                // forwards to one view.
                UIDragScrollView dsv = gameObject.AddComponent<UIDragScrollView>();
                dsv.scrollView = scrollViews[i];
            }
        }
    }
}
