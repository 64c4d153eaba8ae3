/*
 * Shows one hero-group badge: the group name on both the active and the locked variants, with only
 * the one matching whether the given heroes activate the group made visible.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class FormationGroupBoard : MonoBehaviour
{
    public UISprite spActivited;            // 羁绊激活
    public UILabel txtAName;
    public UILabel txtAStatus;

    public UISprite spLocked;               // 羁绊未激活
    public UILabel txtLName;
    public UILabel txtLStatus;

    private BoxCollider mCollider;           

    void Start()
    {
        // Status captions are translated once, at Start.
        txtAStatus.text = "(" + TranslationHelper.Translate("Msg_YJH") + ")";
        txtLStatus.text = "(" + TranslationHelper.Translate("Msg_WJH") + ")";
    }

    public void RenewData(int groupID, List<int> heroIDList)
    {
        GroupSource group = SourceCache<GroupSource>.GetSource(groupID);
        // An unknown group leaves the previous display unchanged.
        if (group == null) { return; }

        txtAName.text = group.Name;
        txtLName.text = group.Name;

        List<Hero> heroList = HeroHelper.GetHeroList(LocalCache.Gamer, heroIDList, true, true);
        bool isActived = FormationGroupHelper.IsGroupActive(groupID, heroList);

        UnityHelper.SetGOActive(spActivited, isActived);
        UnityHelper.SetGOActive(spLocked, !isActived);
    }

    /// <summary>
    /// The collider is looked up once and cached; without one, this does nothing.
    /// </summary>
    public void SetEnabled(bool isEnable)
    {
        if (mCollider == null) { mCollider = GetComponent<BoxCollider>(); }
        if (mCollider != null) { mCollider.enabled = isEnable; }
    }
}
