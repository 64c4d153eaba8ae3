/*
 * Displays one challengeable opponent from an ArenaGamerDisplay and raises OnChallangeClick with
 * its own GameObject when clicked. SetData stores the display data and the target's ID as a
 * string, fills the labels, then mirrors the item horizontally according to where its Outer
 * transform sits. Outer therefore needs to be positioned before SetData is called.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using UnityEngine;

/// <summary>
/// 竞技场挑战目标角色
/// </summary>
public class ArenaOpponentItem : MonoBehaviour, IDataFill
{
    public Transform BottomObj;
    public GamerAvatarIcon HeadIcon;
    public UILabel LevelLabel;
    public UILabel NameLabel;
    public UILabel FightingLabel;
    public UILabel RankLabel;
    public Transform Outer;
    public Animator mAnimator;

    [HideInInspector]
    public int Index;
    [HideInInspector]
    public string TargetID;
    public ArenaGamerDisplay GamerDisplayData;
    public Action<GameObject> OnChallangeClick;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = _onChallengeClick;
    }

    public void SetData(object obj)
    {
        // The cast throws if obj is not an ArenaGamerDisplay, and a null obj fails on the
        // following lines.
        var data = (ArenaGamerDisplay)obj;
        GamerDisplayData = data;
        TargetID = data.GamerID.ToString();
        HeadIcon.SetNormal(int.Parse(data.Avatar), data.VIPLevel, data.AvatarAura);
        if (LevelLabel != null)
        {
            LevelLabel.text = data.Level.ToString();
        }
        NameLabel.text = data.Name;
        FightingLabel.text = data.Fighting.ToString();//根据策划的要求调整调整方向
        RankLabel.text = "" + TranslationHelper.Translate("Msg_Dn") + "" + data.Rank + "" + TranslationHelper.Translate("Msg_Mn") + "";
        RefreshDirection();
    }

    //根据坐标不同，调整显示的镜像
    void RefreshDirection()
    {
        float PosX = Outer.localPosition.x;
        // Both this transform and BottomObj are mirrored together, and each branch sets explicit
        // scales, so an item moved from right to left returns to normal orientation.
        if (PosX >= 180)//右侧的敌人
        {
            BottomObj.localScale = new Vector3(-1, 1, 1);
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else//左侧敌人
        {
            BottomObj.localScale = new Vector3(1, 1, 1);
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void _onChallengeClick(GameObject go)
    {
        // Passes this item's GameObject, so the handler can read Index, TargetID or
        // GamerDisplayData from it.
        if (OnChallangeClick != null)
            OnChallangeClick(gameObject);
    }
}
