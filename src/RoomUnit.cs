/*
 * Drives one NPC in a tower room. AddUnitModel loads its model once and sets up animator states,
 * the NPC layer and outline control; units with HasUnitEvent also get a trigger BoxCollider and a
 * gravity-free Rigidbody. Start wires clicks and drag scrolling, and keeps the collider off until
 * DisplayOutLine enables it together with the outline. PlayAction and PlayIdle switch animations,
 * and isOperator, set by ShineUnit, blocks PlayAction. Bubble notifications are subscribed 0.1 s
 * after Start or a later enable, once the model exists, and are removed on disable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;

public class RoomUnit : MonoBehaviour {
    public int MobID;
    public string PrefabPath;
    public TowerRoomType Type;
    [HideInInspector]
    public bool IsInRoom=true;
    [HideInInspector]
    public AnimatorEx unitAnimator;
    public string StateName;
    
    NPCShaderControl shaderControl;
    public Action<RoomUnit> OnNPCClick;

    public string[] LoopState;
    public List<NotifyType> listBubbltType;

    public bool HasUnitEvent;

    List<string> idleStates;
    bool IsIdle;

    [HideInInspector]
    public Transform unitHead;

    RoomNPCAction roomAction;

    [HideInInspector]
    public bool isOperator;

    /// <summary>
    /// RoomNPCAction must sit on the same GameObject, since AddUnitModel calls it without a null
    /// check.
    /// </summary>
    void Awake()
    {
        roomAction = GetComponent<RoomNPCAction>();
    }

    public void AddUnitModel()
    {
        // The hasUnityModel flag makes repeated calls do nothing, so the model is loaded and
        // parented only once.
        if (hasUnityModel)
        {
            return;
        }
        hasUnityModel = true;

        GameObject model = PreLoadControl.Instance.GetTowerModel(PrefabPath);
        model.transform.parent = transform;
        model.transform.localPosition = Vector3.zero;
        model.transform.localScale = Vector3.one * 1.3f;

        unitAnimator = GetComponentInChildren<AnimatorEx>();
        if (unitAnimator != null && unitAnimator.HasAction("Idle01"))
        {
            unitAnimator.defaultState = "Idle01";
        }

        // unitHead stays null when the model has no AnimatorEx; bubble and name placement both
        // read it.
        unitHead = unitAnimator == null ? null : unitAnimator.transform.FindChild("Head");

        idleStates = new List<string>();
        // Each LoopState is added to the animator's LoopList without duplicates, and those whose
        // name contains "Idle" become the pool PlayIdle picks from.
        if (unitAnimator != null && LoopState != null && LoopState.Length>0)
        {
            for (int i = 0;i< LoopState.Length;i++)
            {
                string state = LoopState.Get(i);
                if (!unitAnimator.LoopList.Contains(state))
                {
                    unitAnimator.LoopList.Add(state);
                }
                if (state.IndexOf("Idle") != -1)
                {
                    idleStates.Add(state);
                }
            }
        }

        roomAction.AddPath();
        foreach(Transform t in gameObject.GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = Layer.NPC;
        }
        gameObject.layer = Layer.NPC;
        if (unitAnimator != null && unitAnimator.GetComponent<NPCShaderControl>() == null)
        {
            shaderControl = gameObject.AddComponent<NPCShaderControl>();
        }

        if (unitAnimator != null && HasUnitEvent)
        {
            Rigidbody rig=gameObject.AddComponent<Rigidbody>();
            BoxCollider box = gameObject.GetComponent<BoxCollider>();
            if (box == null)
            {
                box = gameObject.AddComponent<BoxCollider>();
            }
            box.isTrigger = true;

            SkinnedMeshRenderer skin;
            MeshRenderer mesh;

            // The box is sized from the first SkinnedMeshRenderer, or else the first MeshRenderer,
            // scaled by 15, with its center raised to the box height. For example, bounds of
            // 0.1×0.2×0.1 give a 1.5×3×1.5 box centred 3 up. With neither renderer, the box keeps
            // its existing size.
            if ((skin=unitAnimator.GetComponentInChildren<SkinnedMeshRenderer>())!=null)
            {
                box.size = skin.bounds.size * 15;
                var pos = box.center;
                pos.y = box.size.y;
                box.center = pos;

            }
            else if ((mesh = unitAnimator.GetComponentInChildren<MeshRenderer>()) != null)
            {
                box.size = mesh.bounds.size * 15;
                var pos = box.center;
                pos.y = box.size.y;
                box.center = pos;
            }
            rig.useGravity = false;
        }

        hasUnityModel = true;
    }

    BoxCollider mCollider;
    bool isReady;
    bool hasUnityModel;
    void Start()
    {
        // Only HasUnitEvent units get click handling. The collider found here is the only one
        // DisplayOutLine toggles, and it starts disabled.
        if (HasUnitEvent)
        {
            AddDragScrollView();
            UIEventListener.Get(gameObject).onClick = OnMouseClick;
            mCollider = GetComponent<BoxCollider>();
            if (mCollider != null)
            {
                mCollider.enabled = false;
            }
        }
        isReady = true;

        StartCoroutine(AddBubbleListener());

    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start, so isReady keeps the first enable from subscribing a
        // second time alongside the coroutine Start runs.
        if (isReady)
        {
            StartCoroutine(AddBubbleListener());
        }
    }

    void OnDisable()
    {
        RemvoveBubble();
    }

    void AddDragScrollView()
    {
        // One UIDragScrollView is added for each scroll view present in the scene when Start runs.
        var scrollViews = GameObject.FindObjectsOfType<UIScrollView>();
        if (scrollViews != null && scrollViews.Length > 0)
        {
            for (int i = 0; i < scrollViews.Length; i++)
            {
                var drag = gameObject.AddComponent<UIDragScrollView>();
                drag.scrollView = scrollViews[i];
            }
        }
    }


    void OnMouseClick(GameObject go)
    {
        if(OnNPCClick!=null)
        OnNPCClick(this);
    }

    /// <summary>
    /// The collider, and with it clicking, follows the same flag as the outline request.
    /// </summary>
    public void DisplayOutLine(bool isDisplay)
    {
        if (shaderControl != null)
        {
            shaderControl.DisplayOutline(isDisplay);
        }

        if (mCollider != null)
        {
            mCollider.enabled = isDisplay;
        }
    }

    /// <summary>
    /// 执行高亮状态下，npc模型操作禁用
    /// </summary>
    public void ShineUnit(bool isShine)
    {
        // While isOperator is true, PlayAction ignores requests, and any bubble shown later
        // receives the same flag through hideBubble.
        isOperator = isShine;

        hideBubble(isShine);
    }

    public void PlayAction(string action)
    {
        if (unitAnimator == null)
        {
            return;
        }

        if (action == string.Empty)
        {
            return;
        }

        if (isOperator)
        {
            return;
        }

        // StateName is recorded and IsIdle cleared even when the animator has no such action, in
        // which case nothing plays.
        StateName = action;
        IsIdle = false;
        if (unitAnimator.HasAction(StateName))
        {
            unitAnimator.Play(StateName, false, true, true);
        }
    }

    public void PlayIdle()
    {
        if (unitAnimator == null)
        {
            return;
        }

        IsIdle = true;
        var state = idleStates.Random();
        StateName = state;
        unitAnimator.Play(StateName, false, true, true);
    }

    System.Collections.IEnumerator _yiledToIdle()
    {
        // Waits for the clip length of the current StateName plus 0.1 s, then returns to a random
        // idle.
        float length = AnimatorHelper.GetAnimationClipTime(unitAnimator.animator, StateName);
        yield return new WaitForSeconds(length + 0.1f);
        PlayIdle();
    }

    RoomBubbleItem bubbleItem;
    IEnumerator AddBubbleListener()
    {
        // The 0.1 s delay runs before the hasUnityModel check, so a model added within that window
        // still gets its bubble listeners.
        yield return new WaitForSeconds(0.1f);
        
        if (hasUnityModel)
        {
            NotifyManager.Instance.AddAction(NotifyType.Remove_Bubble, onRemoveNotify);
            bool hasBubble = false;
            for (int i = 0; i < listBubbltType.Count; i++)
            {
                var type = listBubbltType.Get(i);
                NotifyManager.Instance.AddAction(type, OnBubbleNotify);
                // hasBubble ends true if BubbleManager reports a pending notification for any
                // listed type.
                hasBubble = BubbleManager.Instance.CheckNotify(type) ? true : hasBubble;
            }

            if (hasBubble)
            {
                AddBubble();
            }
        }
    }

    void OnBubbleNotify(NotifyType type, System.Object obj)
    {
        AddBubble();
    }

    void AddBubble()
    {
        // The bubble is requested from BubbleManager only once and reused; after that it is only
        // toggled active.
        if (bubbleItem == null)
        {
            bubbleItem = BubbleManager.Instance.ShowRoomBubble(this);
        }
        NGUITools.SetActive(bubbleItem.gameObject, true);
        hideBubble(isOperator);
    }

    void RemvoveBubble()
    {
        if (bubbleItem != null)
        {
            NGUITools.SetActive(bubbleItem.gameObject, false);
            // Destroy here removes the RoomBubbleItem component, and clearing the reference makes
            // the next AddBubble request a new bubble.
            Destroy(bubbleItem);
            bubbleItem = null;
        }

        for (int i = 0; i < listBubbltType.Count; i++)
        {
            NotifyManager.Instance.RemoveAction(listBubbltType.Get(i), OnBubbleNotify);
        }
        NotifyManager.Instance.RemoveAction(NotifyType.Remove_Bubble, onRemoveNotify);
    }

    void onRemoveNotify(NotifyType type, System.Object arg)
    {
        // After a removal, the bubble is shown again if any listed type still has a pending
        // notification; otherwise it is hidden but kept.
        bool hasBubble = false;
        for (int i = 0; i < listBubbltType.Count; i++)
        {

            var check = listBubbltType.Get(i);
            hasBubble = BubbleManager.Instance.CheckNotify(check) ? true : hasBubble;
        }

        if (hasBubble)
        {
            AddBubble();
        }
        else if (bubbleItem != null)
        {
            NGUITools.SetActive(bubbleItem.gameObject, false);
        }
    }

    void hideBubble(bool isHide)
    {
    }
}
