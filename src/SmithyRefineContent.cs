/*
 * Shows the forge-coin balance and one hero's equipment slots, and hands a chosen equip to
 * RefineDetail for refining. The hero list panel is created on first use through HeroListContent.
 * A hero picked there comes back through OnHeroChooseHandler, which rebuilds the slots.
 */
using System.Collections.Generic;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

public class SmithyRefineContent : UnityEngine.MonoBehaviour {

    public UILabel TxtForgeCoin;
	
    /// <summary>
    /// 装备list
    /// </summary>
    public List<SmithyRefineEquipPosition> listEquips;

    public HeroContentItem CurrentHeroItem;
	public UnityEngine.GameObject BtnChangeHero;

    public SmithyRefineDetailContent RefineDetail;

    public SmithyEquipListDrag dragController;

    private Hero CurrentHero;

	private SmithyHeroListContent heroListContent;
	
    private void Start() {
        NGUITools.SetActive(CurrentHeroItem.gameObject, false);
		UIEventListener.Get(BtnChangeHero).onClick = OnHeroClick;
    }

    /// <summary>
    /// A null hero keeps the current one. An equip is shown against whatever CurrentHero already
    /// holds.
    /// </summary>
    public void Refresh(Hero hero = null, Equip equip = null) {
        TxtForgeCoin.text = LocalCache.Gamer.ForgeCoin.ToString();
        RefreshHero(hero);
        if(equip != null){
            RefineDetail.RefreshEquip(CurrentHero,equip);
        }
    }

   
    public void RefreshForgeValue()
    {
        TxtForgeCoin.text = LocalCache.Gamer.ForgeCoin.ToString();
    }

    private void RefreshHero(Hero hero) {
        if (hero == null) return;
        NGUITools.SetActive(CurrentHeroItem.gameObject, true);
        CurrentHero              = hero;
        CurrentHeroItem.SetData(hero.ToUIData() as Hero_UI);

        //装备列表
        for (var i = 0; i < listEquips.Count; i++) {
            // Each slot is filled from the hero's equip at that slot's position, then wrapped for
            // display.
            var equip = CurrentHero.EquipList.GetEquipByPos(listEquips[i].position);
            var equipUI = new Destiny.Game.Equip_UI(equip, listEquips[i].position, EquipStatus.None, hero);
            listEquips[i].SetData(equipUI);
        }

        dragController.Init(); //每次界面都重新刷一次
    }

    public void OnEqiupSelect(UnityEngine.GameObject go = null) {
        // The clicked object must carry SmithyRefineEquipPosition. Its data goes to the detail
        // panel together with the current hero.
        var equipObj = go.GetComponent<SmithyRefineEquipPosition>();
        RefineDetail.RefreshEquip(CurrentHero,equipObj.equipData); 
    }

    private void OnHeroClick(UnityEngine.GameObject go){
		// Reading the property first creates the panel, so the field used on the next line is
		// already set.
		NGUITools.SetActive(this.HeroListContent.gameObject, true);
		heroListContent.RefreshDisplay();
	}
	
	private void OnHeroChooseHandler(Hero hero) {
        RefreshHero(hero);
    }
	

	public  SmithyHeroListContent HeroListContent{
		get{
			if(heroListContent == null){
				// Created under this object with zero position and unit scale. Its choice callback
				// is hooked once, here.
				var f = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Smithy/SmithyHeroListContent");
				f.transform.parent = this.transform;
				f.transform.localPosition = UnityEngine.Vector3.zero;
				f.transform.localScale =  UnityEngine.Vector3.one;
				heroListContent = f.GetComponent<SmithyHeroListContent>();
				heroListContent.OnHeroChoose = OnHeroChooseHandler;
			}
			return heroListContent;
		}
	}

}
