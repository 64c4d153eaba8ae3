/*
 * Tracks a flag per notification type and builds the bubble UI objects shown over tower and room
 * units. Start subscribes OnNotifyAction to NotifyManager for most NotifyType values and
 * onRemoveNotify to Remove_Bubble, and OnDestroy removes the same handlers with the same skip
 * rule. Notifications raise flags in DicBubbles, Remove_Bubble and ResetNotify lower them, and
 * callers poll CheckNotify. The active instance is kept in CacheManager by Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Framework;
 
/// <summary>
/// 气泡管理器
/// </summary>
public class BubbleManager : MonoBehaviour {
    /// <summary>
    /// Flag per notification type; a type that was never notified has no key and reads as false in
    /// CheckNotify.
    /// </summary>
    private Dictionary<NotifyType, bool> DicBubbles = new Dictionary<NotifyType, bool>();
    public BubbleManager()
    {
    }

    /// <summary>
    /// Backed by a static slot in CacheManager rather than a field here, so the component stored in
    /// Awake is what Instance returns while that slot is set.
    /// </summary>
    private static BubbleManager _Instance
    {
        get
        {
            return CacheManager.BubbleManager__Instance;
        }
        set
        {
            CacheManager.BubbleManager__Instance = value;
        }
    }

    
    public static BubbleManager Instance
    {
        get{
            if (_Instance == null)
            {
                return new BubbleManager();
            }
            else
            {
                return _Instance;   
            }
        }
    }

    void Awake()
    {
        _Instance = this.GetComponent<BubbleManager>();
    }
      
    void Start()
    {
        Array allNotifyType = System.Enum.GetValues(typeof(NotifyType));
        for (int i = 0; i < allNotifyType.Length; i++)
        {
            NotifyType tempNotifyType = (NotifyType)allNotifyType.GetValue(i);
            // Unkown carries no flag and Remove_Bubble clears flags instead of setting them, so both
            // are kept out of the shared handler.
            if (tempNotifyType == NotifyType.Unkown
                || tempNotifyType == NotifyType.Remove_Bubble)
            {
                continue;
            }
            NotifyManager.Instance.AddAction(tempNotifyType, this.OnNotifyAction);
        }
        NotifyManager.Instance.AddAction(NotifyType.Remove_Bubble, this.onRemoveNotify);
    }

    void OnDestroy()
    {
        Array allNotifyType = System.Enum.GetValues(typeof(NotifyType));
        for (int i = 0; i < allNotifyType.Length; i++)
        {
            NotifyType tempNotifyType = (NotifyType)allNotifyType.GetValue(i);
            if (tempNotifyType == NotifyType.Unkown
                || tempNotifyType == NotifyType.Remove_Bubble)
            {
                continue;
            }
            NotifyManager.Instance.RemoveAction(tempNotifyType, this.OnNotifyAction);
        }
        NotifyManager.Instance.RemoveAction(NotifyType.Remove_Bubble, this.onRemoveNotify);
    }

    /// <summary>
    /// The first notification of a type stores true whatever obj is; only later ones read a bool
    /// payload. For example, a first call with false gives true and a second call with false gives
    /// false, while a non-bool payload sets true.
    /// </summary>
    private void OnNotifyAction(NotifyType type, object obj)
    {
        if (DicBubbles.ContainsKey(type))
        {
            if (obj is bool)
                DicBubbles[type] = (bool)obj;
            else
                DicBubbles[type] = true;
        }
        else
        {
            DicBubbles.Add(type, true);
        }

    }

    public bool CheckNotify(NotifyType type)
    {
        // True only when the key exists and its stored flag is true.
        return DicBubbles.ContainsKey(type) && DicBubbles.Get<NotifyType, bool>(type, false);
    }

    public void ResetNotify(NotifyType type)
    {
        // Types that were never notified stay absent rather than being added as false, and
        // CheckNotify treats both cases the same.
        if (DicBubbles.ContainsKey(type))
        {
            DicBubbles[type] = false;
        }
    }

    private void onRemoveNotify(NotifyType type, object arg)
    {
        // arg must box an int holding a NotifyType value; it is unboxed to int and then cast, so a
        // null arg throws.
        NotifyType tType = (NotifyType)(int)arg;
        ResetNotify(tType);
    }

    public void Clear()
    {
        DicBubbles.Clear();
        
    }
    #region

    /// <summary>
    /// 创建头顶对话气泡
    /// </summary>
    /// <param name="tParent"></param>
    /// <returns></returns>
    public TowerBubbleItem ShowTowerBubble(Transform tParent)
    {
        TowerBubbleItem m_component = _getTowerBubbleItem(tParent);

        // 设置初始化位置
        setBubblePos(m_component, tParent);
        return m_component;
    }

    public RoomBubbleItem ShowRoomBubble(RoomUnit unit)
    {
        // Returns null for a missing or disabled unit, so callers must check the result.
        if (unit == null || !unit.isActiveAndEnabled)
        {
            return null;
        }
        RoomBubbleItem tComp = _getRoomBubbleItem(unit.transform);
        setRoomBubblePos(tComp.transform, unit.unitHead);
        tComp.SetNPC(unit);
        return tComp;


    }

    /// <summary>
    /// 设置气泡位置
    /// </summary>
    /// <param name="tParent"></param>
    private void setBubblePos(TowerBubbleItem go, Transform tParent)
    {
        // 判断显示在左邊還是右邊, 側邊寬度80
        Vector3 screenPos = UICamera.mainCamera.WorldToScreenPoint(tParent.position);
        // Screen.width / 2 is integer division. With a width of 1080 the midpoint is 540: x above
        // 620 places the bubble at -338 with Direction 2, x below 460 places it at 338 with
        // Direction 1, and the band in between uses the right-side layout.
        if (screenPos.x > Screen.width / 2 + 80)
        {
            go.transform.localPosition = new Vector3(-338, 100, 0);
            go.Direction = 2; // 右侧
        }
        else if (screenPos.x < Screen.width / 2 - 80)
        {
            go.transform.localPosition = new Vector3(338, 100, 0);
            go.Direction = 1; // 左侧
        }
        else
        {
            go.transform.localPosition = new Vector3(-338, 100, 0);
            go.Direction = 2; // 右侧
        }
    }

    public void setRoomBubblePos(Transform go, Transform tPosTarget)
    {
        if (tPosTarget != null)
        {
            // 35 / 30F is about 1.167, so a head at local y 3 gives about 4.167; without a head
            // the bubble sits at y 4.
            float posY = tPosTarget.localPosition.y + 35 / 30F;
            go.localPosition = new Vector3(0, posY, 0);
        }
        else
        {
            go.localPosition = new Vector3(0, 4, 0);
        }

        // Replaces the unit scale set in _getRoomBubbleItem with 1/30, about 0.033 on each axis.
        go.localScale = new Vector3(1f / 30F, 1f / 30F, 1f / 30F);
    }
    private TowerBubbleItem _getTowerBubbleItem(Transform tParent)
    {
        string resPath = "UI/Components/Tower/TowerBubbleItem";
        TowerBubbleItem tComp = UnityHelper.CreateContent<TowerBubbleItem>(this, resPath, tParent);
        // The parent is set again and position and scale are reset, so the item starts at the
        // parent's origin before the Show methods move it.
        tComp.transform.parent = tParent;
        tComp.transform.localPosition = Vector3.zero;
        tComp.transform.localScale = Vector3.one;

        return tComp;
    }
    private RoomBubbleItem _getRoomBubbleItem(Transform tParent)
    {
        string resPath = "UI/Components/Tower/RoomBubbleItem";
        RoomBubbleItem tComp = UnityHelper.CreateContent<RoomBubbleItem>(this, resPath, tParent);
        tComp.transform.parent = tParent;
        tComp.transform.localPosition = Vector3.zero;
        tComp.transform.localScale = Vector3.one;

        return tComp;
    }
    #endregion
}
