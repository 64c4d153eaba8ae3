/*
 * Keeps a mail NPC hidden and out of the room until one of the bubble notifications in ListTypes
 * is active. Then it walks in along a forward path. Once no listed bubble remains and no room is
 * open, it walks back out along a reversed path. Listeners for each listed type and for
 * Remove_Bubble are registered after a short delay and removed on destroy. While the NPC is in the
 * room, Update polls the bubbles again every frame, and CheckAction lets other code force that
 * check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using Destiny.Framework;

public class Action_Hall_Email : RoomNPCAction
{
    /// <summary>
    /// Tracks whether the NPC has entered. It makes entering and leaving one-shot, so repeated
    /// notifications do not restart the walk.
    /// </summary>
    private bool isInRoom = false;

    public List<NotifyType> ListTypes;

    private bool isReady;
    /// <summary>
    /// The unit is only assigned in AddPath, so it may still be null here and is checked first.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if(unit != null) {
            unit.IsInRoom = false;
        }
    }
     
    /// <summary>
    /// Does not call base.Start, so no random path starts. Zero scale hides the NPC until a path's
    /// scale tween grows it.
    /// </summary>
    protected override void Start()
    {
        transform.localScale = Vector3.zero;
        isReady = true;
        StartCoroutine(AddBubbleListener());
    }

    private void OnDestroy()
    {
        RemvoveBubble();
    }

    /// <summary>
    /// The short wait lets the notify and bubble managers get ready before listeners are added.
    /// Bubbles already present at that point trigger the entrance right away.
    /// </summary>
    private IEnumerator AddBubbleListener()
    {
        yield return new WaitForSeconds(0.2f);
        NotifyManager.Instance.AddAction(NotifyType.Remove_Bubble, onRemoveNotify);

        bool hasBubble = false;
        for (int i = 0; i < ListTypes.Count; i++)
        {
            NotifyType type = ListTypes.Get(i);
            NotifyManager.Instance.AddAction(type, OnBubbleNotify);
            // Sets the flag if any listed type has a bubble; a later type without one never clears
            // it.
            hasBubble = BubbleManager.Instance.CheckNotify(type) ? true : hasBubble;
        }
        if (hasBubble)
        {
            PlayNotifyAction();
        }
    }

    private void OnBubbleNotify(NotifyType type, object obj)
    {
        PlayNotifyAction();
    }

    private void RemvoveBubble()
    {
        for (int i = 0; i < ListTypes.Count; i++)
        {
            NotifyManager.Instance.RemoveAction(ListTypes.Get(i), OnBubbleNotify);
        }
        NotifyManager.Instance.RemoveAction(NotifyType.Remove_Bubble, onRemoveNotify);
    }

    void onRemoveNotify(NotifyType type, object arg)
    {
        CheckBubbleNotify();
    }

    void CheckBubbleNotify()
    {
        bool containsNotify = false;
        for (int i = 0; i < ListTypes.Count; i++)
        {
            NotifyType type = ListTypes.Get(i);
            containsNotify = BubbleManager.Instance.CheckNotify(type) ? true : containsNotify;
        }

        if (!containsNotify)
        {
            RemoveNotifyAction();
        }
    }

    /// <summary>
    /// Play refuses to start while Status is Pause. A paused NPC is therefore re-enabled and set to
    /// Playing first. The first non-reversed path is then played once, since isLoop is false.
    /// </summary>
    void PlayNotifyAction()
    {
        if (isInRoom)
        {
            return;
        }

        isInRoom = true;
        unit.IsInRoom = true;

        if (Status == TowerActionStatus.Pause)
        {
            IsEnable = true;
            unit.isOperator = false;

            Status = TowerActionStatus.Playing;
            NPCPath toPath = ListPath.Find(t => t.IsReverse == false);
            Play(toPath, false);
        }
        else
        {
            NPCPath toPath = ListPath.Find(t => t.IsReverse == false);
            Play(toPath, false);
        }
    }

    /// <summary>
    /// Leaving is skipped while the NPC is disabled or any room is open. Update keeps re-checking,
    /// so the exit happens once both clear.
    /// </summary>
    void RemoveNotifyAction()
    {
        if (!isInRoom)
        {
            return;
        }

        if (!IsEnable)
        {
            return;
        }

        if (TowerManager.HasRoomOpen)
        {
            return;
        }

        isInRoom = false;
        unit.IsInRoom = false;
        // ListPath holds reversed clones added by AddPath, so the first reversed one walks the NPC
        // back out.
        NPCPath toPath = ListPath.Find(t => t.IsReverse);
        Play(toPath, false);
    }

    public override void CheckAction()
    {
        base.CheckAction();

        CheckBubbleNotify();
    }

    /// <summary>
    /// Runs the base path and turning update every frame. It polls bubbles only while the NPC is
    /// inside and no room is open.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        if (!isInRoom)
        {
            return;
        }

        if (TowerManager.HasRoomOpen)
        {
            return;
        }
        CheckBubbleNotify();
    }
}
