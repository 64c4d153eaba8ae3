/*
 * One row in the group picker. It shows the group name, the ability lines and one slot per role
 * position, or a lock with the required level when the player's level is below it. SetData takes a
 * GroupSource, fetches the player's FormationGroup for unlocked groups, and then pairs each hero
 * with a role requirement. RenewFormationHeroList redraws the slots from a list of hero IDs
 * instead of the saved group. The selection mark is shown or hidden by scaling spSelected.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class HeroGroupChooseItem : MonoBehaviour, IDataFill
{
	public UILabel txtName;
	public UISprite spActivited;
	public UISprite spShadow;
    public UIGrid gridAbilityDesc;
    public List<UILabel> listAbilityTxt;
    public UIGrid gridRoleOuter;
    public List<HeroGroupItemPosition> listPositions;
    public UISprite spLocked;
    public UILabel txtReqireLevel;
    public UILabel txtDesc;

    public UISprite spSelected;
    public int GroupID
    {
        // Returns 0 when no group data is set.
        get { return mGroupData == null ? 0 : mGroupData.GroupID; }
    }

    public bool IsSelected
    {
        set
        {
            // Selection is shown by scale, 1 or 0, and the sprite is never deactivated.
            spSelected.transform.localScale = value ? Vector3.one : Vector3.zero;
        }
    }

    public bool IsLocked
    {
        // A row with no group data counts as locked, as does a row whose required level the player
        // has not reached.
        get { return mGroupData == null || LocalCache.Gamer.Level < mGroupData.RequireLevel; }
    }

    private GroupSource mGroupData;
    private FormationGroup mGroup;
    #region Interface Implementation

    public void SetData(object obj)
	{
        // Any object that is not a GroupSource throws InvalidCastException here, while null hides
        // the row.
        mGroupData = (GroupSource)obj;
        //显示为空数据，将此Item隐藏
        if (mGroupData == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }
        //等级不足
        if (LocalCache.Gamer.Level < mGroupData.RequireLevel)
        {
            // The locked branch returns before the group is fetched, so mGroup and the slots keep
            // whatever an earlier call left.
            UnityHelper.SetGOActive(spActivited, false);
            UnityHelper.SetGOActive(spLocked, true);
            txtReqireLevel.text = "" + TranslationHelper.Translate("Msg_NeedGamerLevel") + mGroupData.RequireLevel;
            txtDesc.text = mGroupData.Description;
            return;
        }
        UnityHelper.SetGOActive(spActivited, true);
        UnityHelper.SetGOActive(spLocked, false);

        mGroup = FormationGroupHelper.GetFormationGroup(LocalCache.Gamer, mGroupData.GroupID);

        UnityHelper.SetGOActive(this, true);
        renewDisplay();
        renewHeroSet(mGroup);
    }

    public void RenewFormationHeroList(List<int> formationID)
    {
        if (formationID == null)
        {
            return;
        }
        renewHeroSet(formationID);
    }

    #endregion

    private void renewDisplay()
    {
        txtName.text = mGroupData.Name;
        var abiSourceList = mGroupData.AbilityList.Select(t => SourceCache<AbilitySource>.GetSource(t)).ToList();
        // The label count is the limit. Example: 3 labels and 2 abilities show labels 0 and 1 and
        // hide label 2.
        for (int i = listAbilityTxt.Count, j = 0; j < i; j++)
        {
            UILabel txt = listAbilityTxt.Get(j);
            if (abiSourceList.Count > j)
            {
                UnityHelper.SetGOActive(txt, true);
                txt.text = "◆ " + UIHelper.GetAbilityDescription(abiSourceList.Get(j).Description);
            }
            else
            {
                UnityHelper.SetGOActive(txt, false);
            }
        }
        gridAbilityDesc.Reposition();
    }

    private void renewRoleSet()
    {
        // Only the first requirement set of the group is used.
        List<BasicRoleRequirement> roleList = mGroupData.BasicRoleRequirementList.Get(0).ToRequirement();
        for (int i = listPositions.Count, j = 0; j < i; j++)
        {
            HeroGroupItemPosition pos = listPositions.Get(j);
            if (roleList.Count > j)
            {
                UnityHelper.SetGOActive(pos, true);
                pos.SetData(roleList.Get(j));
            }
            else
            {
                UnityHelper.SetGOActive(pos, false);
            }
        }
        gridRoleOuter.Reposition();
    }

    private void renewHeroSet(FormationGroup group)
    {
        // A missing group becomes five empty hero slots, so every position is reset to no hero.
        List<Hero> heroList = group == null ? new List<Hero> { null, null, null, null, null, } : HeroHelper.GetHeroList(LocalCache.Gamer, group.HeroList, true, false);
        //组合是否可用
        bool isGroupActive = group == null ? false : FormationGroupHelper.IsGroupActive(mGroupData.GroupID, heroList);

        List<BasicRoleRequirement> requireList = mGroupData.BasicRoleRequirementList.Get(0).ToRequirement();
        // The shadow covers the row unless the group's heroes make it active.
        spShadow.transform.localScale = isGroupActive ? Vector3.zero : Vector3.one;
        for (int i = listPositions.Count, j = 0; j < i; j++)
        {
            HeroGroupItemPosition pos = listPositions.Get(j);
            //如果当前判断的位置上有英雄，那么如果有与当前英雄匹配的职业那么，让其显示
            if (heroList.Count > j)
            {
                Hero hero = heroList.Get(j);
                BasicRoleRequirement requirement = null;
                if (hero != null)
                {
                    int roleId = hero.Data.BasicRoleID;
                    //如果当前位置有英雄，若要索引的索引位置上的值不等于空，那么索引将继续添加，若其值等于空，那么索引将继续增加.
                    for (int index = 0, length = requireList.Count; index < length; index++)
                    {
                        if (requireList[index] != null && requireList[index].Contains(roleId))
                        {
                            requirement = requireList[index];
                            pos.SetData(requirement);
                            ///如果当前下标位置的英雄不匹配将相匹配英雄数据与当前英雄交换位置
                            if (j != index)
                            {
                                // The matched requirement is shown at slot j, and the requirement
                                // that was at j moves into the matched index. Example: for [A,B,C]
                                // with a slot 0 hero whose role is in B, slot 0 shows B and the
                                // list becomes [null,A,C], so each requirement is used once.
                                requireList[index] = requireList[j];
                            }
                            requireList[j] = null;
                            break;
                        }
                    }

                }
                // Called for empty slots as well, so a slot with no hero is cleared.
                pos.RenewData(hero);
            }
            else
            {
                //这里可以认为英雄列表和角色列表数据是相同的
                pos.RenewData(null);
            }
            pos.RenewState(group == null ? null : group.HeroList);
        }
        //刷新完第一个二维数组，显示剩下的职业数据
        for (int i = 0; i < requireList.Count; i++)
        {
            // Any requirement that no hero used is shown at the position with the same index; in
            // the example, A goes to slot 1 and C to slot 2.
            HeroGroupItemPosition pos = listPositions.Get(i);
            BasicRoleRequirement requirement = requireList.Get(i);
            if (pos != null && requirement != null)
            {
                pos.SetData(requirement);
            }
        }
    }

    /// <summary>
    /// Unlike the FormationGroup overload, a matched requirement is only blanked where it was found
    /// and is not moved. There is no second pass, so unmatched requirements are not redrawn on
    /// empty slots.
    /// </summary>
    private void renewHeroSet(List<int> formationIDList)
    {
        List<Hero> heroList = formationIDList.Select(t => HeroHelper.GetHero(LocalCache.Gamer, t)).ToList();
        bool isGroupActive = mGroupData == null ? false : FormationGroupHelper.IsGroupActive(mGroupData.GroupID, heroList);
        List<BasicRoleRequirement> requireList = mGroupData.BasicRoleRequirementList.Get(0).ToRequirement();
        spShadow.transform.localScale = isGroupActive ? Vector3.zero : Vector3.one;
        for (int i = listPositions.Count, j = 0; j < i; j++)
        {
            HeroGroupItemPosition pos = listPositions.Get(j);
            //如果当前判断的位置上有英雄，那么如果有与当前英雄匹配的职业那么，让其显示
            if (heroList.Count > j)
            {
                Hero hero = heroList.Get(j);
                BasicRoleRequirement requirement = null;
                //表示当前没有英雄，无需显示需求
                if (hero != null)
                {
                    int roleId = hero.Data.BasicRoleID;
                    //如果当前位置有英雄，若要索引的索引位置上的值不等于空，那么索引将继续添加，若其值等于空，那么索引将继续增加.
                    for (int index = 0, length = requireList.Count; index < length; index++)
                    {
                        if (requireList[index] != null && requireList[index].Contains(roleId))
                        {
                            requirement = requireList[index];
                            break;
                        }
                    }
                }
                pos.RenewData(hero);
                if (requirement != null)
                {
                    // Example: for [A,B,C] with a slot 0 hero in B, slot 0 shows B and the list
                    // becomes [A,null,C], so B cannot match a later hero.
                    pos.SetData(requirement);
                    //清除当前显示的需求，避免重复显示
                    requireList[requireList.IndexOf(requirement)] = null;
                }
            }
            else
            {
                //这里可以认为英雄列表和角色列表数据是相同的
                pos.RenewData(null);
            }
            // The raw ID list is passed on, so a slot's state follows the given formation rather
            // than the saved group.
            pos.RenewState(formationIDList);
        }
    }
}
