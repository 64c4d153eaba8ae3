/*
 * Lists the player's heroes by descending level, keeps one selected hero in curHeroItem, and shows
 * that hero's equipment in the five slot views of ListEquipItem. Clicking a slot opens a lazily
 * created equipment detail panel. RenewHeroData, PlayForgeEffect and TriggerRefineAndForgNovice
 * touch that panel only when it already exists, so they never create it. Disabling this content
 * hides the panel.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class SmithyForgingContent : MonoBehaviour
{
    public List<HeroDetailEquip> ListEquipItem;

    public Transform transHeroOuter;
    public UIScrollView mScroller;

    private SmithyHeroItem curHeroItem;
    private List<SmithyHeroItem> listCacheItem = new List<SmithyHeroItem>();

    private HeroEquipDetailContent _equipDetailContent;

    private void Start() {
        for (int i = 0; i < ListEquipItem.Count; i++){
            // Slot view i stands for EquipPosition i + 1 in renewHero, so the list order must
            // match those positions.
            ListEquipItem.Get(i).OnEquipClick = OnEquipItemClick;
        }
    }
    private void OnDisable() {
        if (this._equipDetailContent != null && this._equipDetailContent.gameObject.activeSelf) {
            NGUITools.SetActive(this._equipDetailContent.gameObject, false);
        }
    }

    public void RenewData() {
        List<Hero> listHeroes = LocalCache.Gamer.HeroList.OrderByDescending(t => t.Level).ToList() ;
        this.listCacheItem.ReShow<SmithyHeroItem, Hero>(listHeroes, this._getHeroItem);
        UnityHelper.RepositionUITable(transHeroOuter.gameObject);
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
        // The first renew selects row 0, the highest-level hero; later renews keep the existing
        // selection and refresh it.
        if (this.curHeroItem == null) {
            this.curHeroItem = this.listCacheItem.Get<SmithyHeroItem>(0);
        }
        if (this.curHeroItem != null) {
            OnHeroClickHandler(this.curHeroItem);
        }
    }
    public void RenewDisplay() {
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }

    private void renewHero(Hero hero) {
        
        // Exactly five slots are filled, EquipPosition 1 through 5; ListEquipItem needs at least
        // five entries.
        for (int i = 0; i < 5; i++){
            EquipPosition position = (EquipPosition)(i + 1);
            var equip = hero.EquipList.GetEquipByPos(position);
            var view = new Equip_UI(equip, position, EquipStatus.None, hero);
            ListEquipItem.Get(i).SetData(view);
        }
    }
    private void OnHeroClickHandler(SmithyHeroItem heroItem) {
        // The previous row is deselected first so only one hero shows as selected.
        if (this.curHeroItem != null) {
            this.curHeroItem.SetSelected(false);
        }
        this.curHeroItem = heroItem;
        this.curHeroItem.SetSelected(true);
        this.renewHero(this.curHeroItem.heroData);

        
    }

    private void OnEquipItemClick(Equip_UI equip) {    
        UnityHelper.SetGOActive(this.EquipDetailContent, true);
        this.EquipDetailContent.RefreshDisplay(equip.Hero, equip.Equip, false);
    }

    /// <summary>
    /// With no argument, the current hero is redrawn from its own data. With a hero, the slots and
    /// row are updated only when its HeroID matches the current hero, but an open detail panel is
    /// refreshed with that hero either way.
    /// </summary>
    public void RenewHeroData(Hero hero = null) {
        if (hero == null && this.curHeroItem != null) {
            this.renewHero(this.curHeroItem.heroData);
            this.curHeroItem.RenewData();

            if (this._equipDetailContent != null && this._equipDetailContent.isActiveAndEnabled) {
                this.EquipDetailContent.RenewData(this.curHeroItem.heroData);
            }
                    
            return;
        }
        if (this.curHeroItem != null && this.curHeroItem.heroData != null && this.curHeroItem.heroData.HeroID == hero.HeroID)
        {
            this.renewHero(hero);
            this.curHeroItem.SetData(hero);
        }
        if (this._equipDetailContent != null && this._equipDetailContent.isActiveAndEnabled) {
            this.EquipDetailContent.RenewData(hero);
        }
    }
    public void PlayForgeEffect() {
        if (this._equipDetailContent != null && this._equipDetailContent.isActiveAndEnabled) {
            this.EquipDetailContent.OnForgeEquipSuccess();
        }
    }
    /// <summary>
    /// Refreshes the detail panel with null and plays the forge effect. The novice trigger fires
    /// only if the player can pay the refine forge-coin cost and the item's rarity is exactly Rare,
    /// passing RefineLevel as text.
    /// </summary>
    public void TriggerRefineAndForgNovice(Equip equip) {
        if (this._equipDetailContent != null) {
            this._equipDetailContent.RenewData(null);
            this._equipDetailContent.OnForgeEquipSuccess();

            var cost = SmithyUIHelper.GetRefineForgeCoinCost(equip);
            bool enoughDiamond = GamerValidateHelper.ValidateCost(LocalCache.Gamer, cost);
            if (enoughDiamond && NoviceManager.Controller != null && equip.Data.Rarity == Rarity.Rare) {
                NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.FinishEquipRefineAndCanForging, equip.RefineLevel.ToString());
            }
        }
    }
    /// <summary>
    /// Row factory for ReShow; rows start deselected and report clicks to OnHeroClickHandler.
    /// </summary>
    private SmithyHeroItem _getHeroItem(int index)
    {
        var item = UnityHelper.CreateComponent<SmithyHeroItem>(listCacheItem, index, "UI/Components/Smithy/SmithyHeroItem", this.transHeroOuter);
        item.OnHeroClickEvent = OnHeroClickHandler;
        item.SetSelected(false);
        return item;
    }
    public HeroEquipDetailContent EquipDetailContent
    {
        get
        {
            if (this._equipDetailContent == null)
            {
                // Created on first slot click under this transform and reused afterwards.
                this._equipDetailContent = UnityHelper.CreateContent<HeroEquipDetailContent>(this, "UI/Components/Hero/HeroEquipDetailContent", this.transform);
            }
            return this._equipDetailContent;
        }
    }
}
