/*
 * Base component for tower-room build screens. Awake looks up NPC data by the NPCMob id. Open
 * copies its arguments into a reusable list and passes them to the overridable Initialize. Close
 * invokes OnReturn with null. Completed sets LoadCompleted and labels a room-name widget with
 * Type. NPC names use one widget, created lazily and then reused.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 建设界面的基类
/// </summary>
public class BuildUIBase : MonoBehaviour {
    public TowerRoomType Type;//显示功能类型
    public int NPCMob;//当前界面NPC
    public MobSource mobData = null;//NPC数据
    public Action<GameObject> OnReturn;//返回
    public bool LoadCompleted;

    //每个界面需要的数据
    public virtual void Initialize(params object[] vars) { }
    //每个界面不需要重新加载，根据参数变化刷新当前显示
    public virtual void RenewUI(params object[] vars) { }

    public virtual void Completed() {
        LoadCompleted = true;

        displayRoomName();
    }

    public virtual void Awake() {
        mobData = SourceCache<MobSource>.GetSource(NPCMob);
    }

    /// <summary>
    /// 建设界面是否是空闲状态
    /// </summary>
    public virtual bool IsIdle { set; get; }

    /// <summary>
    /// 缓存参数
    /// </summary>
    private List<object> openParams = new List<object>();
    /// <summary>
    /// 界面打开调用
    /// </summary>
    /// <param name="vars">参数数组</param>
    public void Open(params object[] vars) {
        // Clearing first stops arguments from an earlier Open reaching the next Initialize, and a
        // null array becomes an empty one.
        openParams.Clear();
        if(vars != null)
            openParams.AddRange(vars);
        
        OnOpenFinished();
    }
    public void OnOpenFinished() {
        Initialize(openParams.ToArray());
    }

    public void Close() {
        OnCloseFinished();
        // The callback gets null, not this screen's GameObject.
        if (OnReturn != null)
            OnReturn(null);
    }
    public void OnCloseFinished() {

    }

    void displayRoomName() {
        // This widget is fetched on every call with no caching, unlike RoomNPCName.
        var name = GetRoomName();
        name.SetRoomType(Type);
    }

    public void displayNpcName(RoomUnit unit) {
        // Units without a head return early, so the NPC name widget is never created for them.
        if (unit == null || unit.unitHead == null)
            return;
        RoomNPCName.SetNPC(unit);
    }

    RoomName GetRoomName() {
        return UnityHelper.CreateContent<RoomName>(this, "UI/Components/Tower/RoomName", this.transform);
    }

    RoomNpcName _npcName;
    RoomNpcName RoomNPCName {
        get {
            // Built under this transform on first access only, then reused.
            if (_npcName == null)
                _npcName = UnityHelper.CreateContent<RoomNpcName>(this, "UI/Components/Tower/RoomNpcName", this.transform);
            return _npcName;
        }
    }

}
