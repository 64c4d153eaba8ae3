/*
 * Shows one formation group in the group list, with the same layout as the picker row plus a
 * captain label and no selection mark. SetData fills in the name, the lock state, the hero slots
 * and the ability lines. RenewData redraws only the hero slots from a given FormationGroup, using
 * the group data that SetData stored. Add requests from the positions go out through OnAddAction
 * with this group's data and the position.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 阵型组合Item
/// </summary>
public class HeroGroupItem : MonoBehaviour, IDataFill
{
    public UILabel txtCaptain;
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

    public Action<GroupSource, int> OnAddAction;
    public int GroupID
    {
        get { return mGroupData == null ? 0 : mGroupData.GroupID; }
    }

    private GroupSource mGroupData;
    #region MonoBehaviour Methods

    void Start()
	{
        txtCaptain.text = TranslationHelper.Translate("Msg_DC");
        // Start routes each position's add request to onAddActionHandler.
        listPositions.ForEach(t => t.OnAddAction = onAddActionHandler);
	}

	#endregion MonoBehaviour Methods

	#region Interface Implementation

    public void SetData(object obj)
    {
        // obj must be a non-null GroupSource; the name is set before the level check, so locked
        // groups still show it.
        GroupSource groupData = (GroupSource)obj;
        mGroupData = groupData;
        txtName.text = groupData.Name;
        //等级不足
        if (LocalCache.Gamer.Level < groupData.RequireLevel)
        {
            // The locked branch skips the heroes and ability lines and leaves them as they were.
            UnityHelper.SetGOActive(spActivited, false);
            UnityHelper.SetGOActive(spLocked, true);
            txtReqireLevel.text = "" + TranslationHelper.Translate("Msg_NeedGamerLevel") + groupData.RequireLevel;
            txtDesc.text = groupData.Description;
            return;
        }
        UnityHelper.SetGOActive(spActivited, true);
        UnityHelper.SetGOActive(spLocked, false);
        FormationGroup group = FormationGroupHelper.GetFormationGroup(LocalCache.Gamer, mGroupData.GroupID);
        renewHeroSet(group);
        // Ability lines are filled only for unlocked groups.
        renewGroupAbility();
    }

    #endregion Interface Implementation

    /// <summary>
    /// 刷新组合中的英雄显示
    /// </summary>
    /// <param name="group"></param>
    public void RenewData(FormationGroup group)
    {
        // Needs an earlier SetData, because slot matching reads mGroupData's requirements.
        renewHeroSet(group);

    }
    #region Methods

    private void renewRoleSet()
    {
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
        List<Hero> heroList = group == null 
            ? new List<Hero> { null, null, null, null, null, } 
            : HeroHelper.GetHeroList(LocalCache.Gamer, group.HeroList, true, false);
        //组合是否可用
        bool isGroupActive = group == null ? false : FormationGroupHelper.IsGroupActive(mGroupData.GroupID, heroList);

        // Copies the first requirement set into a list that the loop below edits, so it must be
        // rebuilt on each call.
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
                                // Example: for requirements [A,B] and two heroes whose roles are
                                // both in A, slot 0 takes A and the list becomes [null,B]. Slot 1
                                // finds no match and gets only its hero, and the pass below then
                                // shows B at slot 1.
                                requireList[index] = requireList[j];
                            }
                            requireList[j] = null;
                            break;
                        }
                    }
                }
                pos.RenewData(hero);
            }
            else
            {
                //这里可以认为英雄列表和角色列表数据是相同的
                pos.RenewData(null);
            }
            // A missing group passes null, so positions get no hero ID list.
            pos.RenewState(group == null ? null : group.HeroList);
        }
        //刷新完第一个二维数组，显示剩下的职业数据
        for (int i = 0; i < requireList.Count; i++)
        {
            // Any requirement still unused is shown at the position with the same index.
            HeroGroupItemPosition pos = listPositions.Get(i);
            BasicRoleRequirement requirement = requireList.Get(i);
            if (pos != null && requirement != null)
            {
                pos.SetData(requirement);
            }
        }
    }

    private void renewGroupAbility()
    {
        //获取技能信息
        var abiSourceList = mGroupData.AbilityList.Select(t => SourceCache<AbilitySource>.GetSource(t)).ToList();
        // Example: 4 labels and 1 ability show label 0 and hide labels 1 to 3 before the grid is
        // re-laid.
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

    private void onAddActionHandler(int position)
    {
        // Requests that come before SetData are dropped, because there is no group to report.
        if (mGroupData == null)
            return;
        //添加新可用位置
        if (OnAddAction != null)
        {
            OnAddAction(mGroupData, position);
        }
    }
    #endregion Methods
}
