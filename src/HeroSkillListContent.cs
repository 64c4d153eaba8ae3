/*
 * Lists the book-learned abilities a hero could take at the shown ability's rarity, and fills a
 * LoopGrid with their sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class HeroSkillListContent : EffectAnimator
{
    public UILabel txtTitle;
    public LoopGrid gridOuter;
    public UIScrollView mScroller;
    private List<AbilitySource> abilitySourceList;

    protected override void Awake()
    {
        base.Awake();
        // All sources are copied once when the component wakes, then filtered on every RenewData.
        abilitySourceList = SourceCache<AbilitySource>.GetSourceList().ToList();
    }

    public void RenewData(Ability_UI abilityUI)
    {
        txtTitle.text = string.Format("{0}  {1}阶", abilityUI.Data.Name, ((int)abilityUI.Data.Rarity).ToInt());

        int basicRoleID = abilityUI.Hero.BasicRole.BasicRoleID;
        // An empty CanLearnBasicRoleList admits every role. Otherwise the hero's basic role ID
        // must be in it.
        List<AbilitySource> showList = abilitySourceList.Where(t => t.LearnType == AbilityLearnType.Book &&
            t.Rarity == abilityUI.Data.Rarity
            && (t.CanLearnBasicRoleList.Count <= 0 || t.CanLearnBasicRoleList.IndexOf(basicRoleID) != -1))
                .ToList();

        gridOuter.UpdateListItem(showList);

        // Deactivating and reactivating the scroll view reruns its disable and enable handling
        // after the grid content changes.
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }
}
