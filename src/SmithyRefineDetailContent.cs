/*
 * Shows one equip's refine state: name, +level, forge-coin cost, refined attribute rows and level
 * stars. The refine button is enabled only when the gamer can pay. Refining plays RefineEffect and
 * asks the SmithyBuildingController, found in the scene at Awake, to refine the hero's equip at
 * its slot position.
 */
using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;

public class SmithyRefineDetailContent : UnityEngine.MonoBehaviour {

    public UILabel TxtEquipName;
    public UILabel TxtRefineLevel;
    public UIGrid AttItemParent;
    public UILabel TxtCostForgeCoin;
    public UnityEngine.GameObject listStarParent;
    public UnityEngine.GameObject BtnRefine;

    public List<UnityEngine.GameObject> listRefineStars;

    /// <summary>
    /// Creates one attribute row under AttItemParent. _GetEquipDataItem uses it when the cache has
    /// no row at that index.
    /// </summary>
    private SmithyRefineLabel SmithyRefineAttLabel()
    {
        var f = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Smithy/SmithyRefineLabel");
        f.transform.parent = AttItemParent.transform;
        f.transform.localPosition = UnityEngine.Vector3.zero;
        f.transform.localScale = UnityEngine.Vector3.one;
        return  f.GetComponent<SmithyRefineLabel>();
    }

    /// <summary>
    /// Attribute Label List
    /// </summary>
    private List<SmithyRefineLabel> list_cache_attitems = new List<SmithyRefineLabel>();

    public UnityEngine.GameObject RefineEffect;


    private SmithyBuildingController _smithyController;

    private Hero CurrentHero;

    private Equip CurrentEquip;

    private void Awake() {
        UIEventListener.Get(BtnRefine).onClick = OnRefineClick;

        _smithyController = UnityEngine.Object.FindObjectOfType<SmithyBuildingController>();

        Reset();
    }

    public void RefreshEquip(Hero hero, Equip equip) {
        // Hero and equip are stored even when equip is null, so a later refine click sends no
        // request.
        CurrentHero = hero;
        CurrentEquip = equip;

        if (equip == null) {
            Reset();
            return;
        }

        TxtEquipName.text = equip.Name;
        //强化等级
        TxtRefineLevel.text = equip.RefineLevel != 0?("+" + equip.RefineLevel) : string.Empty;
        // 强化消耗锻造币
        var costList = SmithyUIHelper.GetRefineForgeCoinCost(equip);
        var cost = costList.Find(t => t.Type == GameValueType.ForgeCoin).Value;

        TxtCostForgeCoin.text = cost.ToString();
        NGUITools.SetActive(TxtCostForgeCoin.gameObject, true);
        var validate = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costList);
        // Enabled only if the gamer meets every entry in the cost list, not just the forge coin
        // shown.
        UIHelper.SetButtonEnable(BtnRefine, validate, false);

        var attItems = equip.Data.AttributeTable;
        var dataList = SmithyUIHelper.AttValueToRefineAttValue(attItems, equip.RefineLevel);

        UnityHelper.ReShow(list_cache_attitems, dataList, _GetEquipDataItem);

        AttItemParent.Reposition();

        for (var i = 0; i < listRefineStars.Count; i++) {
            // Star i is shown when RefineLevel exceeds i, so level 3 shows the first three stars.
            NGUITools.SetActive(listRefineStars[i],(equip.RefineLevel > i));
        }
    }

    private void Reset() {
        TxtEquipName.text = string.Empty;
        TxtRefineLevel.text = string.Empty;
        TxtCostForgeCoin.text = string.Empty;
        NGUITools.SetActive(TxtCostForgeCoin.gameObject, false);
        UIHelper.SetButtonEnable(BtnRefine, false, false);
        // Existing attribute rows are cleared but kept for reuse.
        for (var i = 0; i < list_cache_attitems.Count; i++) {
            list_cache_attitems[i].Reset();
        }

        for (var i = 0; i < listRefineStars.Count; i++) {
            NGUITools.SetActive(listRefineStars[i],false);
        }
    }

    private void OnRefineClick(UnityEngine.GameObject go) {
        // Turning the effect off first restarts it when it is already showing. It plays even when
        // no equip is selected.
        if(RefineEffect.activeInHierarchy){
            RefineEffect.SetActive(false);
        }
        RefineEffect.SetActive(true);
        if (CurrentHero != null && CurrentEquip != null) {
            _smithyController.Refine(CurrentHero.HeroID, (int) CurrentEquip.Position);
        }
    }

    private void OnCancelClick(UnityEngine.GameObject go) {
        NGUITools.SetActive(gameObject, false);
    }
	
	private SmithyRefineLabel _GetEquipDataItem(int index) {
        // Reuses the cached row at index, or creates one through SmithyRefineAttLabel.
        return list_cache_attitems.GetOrCreateNewComponent(index, SmithyRefineAttLabel);
    }
}
