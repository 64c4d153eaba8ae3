/*
 * Shows a chosen treasure map's name, description, hero slots, explore-duration popup and money
 * cost, and starts the exploration. RenewDisplay resets state, loads the map source, fills the
 * duration popup from GlobalVar.TreasuremapExploreTimes, shows one slot per required hero and
 * prices the run. Clicking a slot asks the controller found in Start to open hero selection, and
 * its callback fills the slots. The explore button sends the map ID, the duration and the hero IDs
 * to that controller and then closes.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ExploreDetailContent : EffectAnimator
{
    public UILabel TxtMapName;
    public UILabel TxtMapDesc;
    public UIPopupList popExploreTime;
    public List<Transform> ListHeroOuters;
    public Transform transHeroOuter;
    public GameObject BtnExplore;
    public UILabel txtCost;
    public UISprite spCost;

    private int _mapID;
    private TreasureWindowController _controller;
    private List<Hero> _listSelectHero;
    private int MaxHeroNum;

    private TreasuremapSource mTreasureData;

    public ExploreDetailContent()
    {
        // Both lists are created here because Reset and renewExploreTime use them as soon as
        // RenewDisplay runs.
        this._listSelectHero = new List<Hero>();
        this.timeList = new List<string>();
    }

    void Start()
    {
        // Looked up once; if no controller exists, slot clicks do nothing.
        _controller = FindObjectOfType<TreasureWindowController>();
        for (int i = 0; i < ListHeroOuters.Count; i++)
        {
            UIEventListener.Get(ListHeroOuters.Get(i).gameObject).onClick = OnHeroOuterClick;
        }

        UIEventListener.Get(BtnExplore).onClick = OnExploreClick;
        UIHelper.SetButtonEnable(BtnExplore, true, false);
    }

    public void RenewDisplay(int mapID)
    {
        // Reset runs first so that heroes picked for a previous map are cleared.
        Reset();

        this._mapID = mapID;
        var source = SourceCache<TreasuremapSource>.GetSource(mapID);
        this.mTreasureData = source;
        if (source == null) { return; }

        // Index 2 selects the third entry of the duration list as the default.
        var type = 2;
        
        this.renewExploreTime(type);
        this.MaxHeroNum = source.RequireHeroNumber;

        this.TxtMapName.text = source.Name;
        this.TxtMapDesc.text = source.Description;

        for (int i = 0; i < ListHeroOuters.Count; i++)
        {
            // Slot i is visible while i < RequireHeroNumber, so 3 required heroes show slots 0
            // through 2.
            NGUITools.SetActive(ListHeroOuters.Get(i).gameObject, source.RequireHeroNumber > i);
        }

        UnityHelper.RepositionUITable(transHeroOuter.gameObject);

        this.renewCost();
    }

    private void renewHeroSelectd()
    {
        for (int i = 0; i < ListHeroOuters.Count; i++)
        {
            var contentItem = ListHeroOuters.Get(i).GetComponentInChildren<HeroContentItem>();
            // Each slot's HeroContentItem is created the first time the slot is needed and then
            // reused.
            if (contentItem == null)
            {
                contentItem = this._getHeroItem(ListHeroOuters.Get(i));
            }

            if (_listSelectHero.Count > i)
            {
                contentItem.SetData(_listSelectHero.Get(i).ToUIData() as Hero_UI);
                contentItem.transform.localScale = Vector3.one;
            }
            else
            {
                contentItem.transform.localScale = Vector3.zero;
            }
        }
    }

    private void renewCost()
    {
        if (this.mTreasureData == null) { return; }
        var time = this.GetExploreTime;
        // The cost scales with the chosen duration: RequireMoney 200 and a duration of 8 give
        // 1600.
        var cost = this.mTreasureData.RequireMoney * time;
        this.txtCost.text = MathHelper.ToDigital(cost);

        // The explore button is enabled only if the gamer's money covers the cost.
        UIHelper.SetButtonEnable(this.BtnExplore, GamerValidateHelper.ValidateCost(LocalCache.Gamer,GameValueType.Money,cost),false);
    }

    public void OnPopTimeChange()
    {
        this.renewCost();
    }

    private void OnExploreClick(GameObject go)
    {
        if (_mapID == 0)
        {
            return;
        }
        var time = this.GetExploreTime;

        // Hero IDs are joined with semicolons in selection order, for example "12;15".
        string herosID = string.Join(";", this._listSelectHero.Select(i => i.HeroID.ToString()).ToArray());

        _controller.StartTreasure(_mapID, time, herosID);

        this.Close();
    }

    private void OnHeroOuterClick(GameObject go)
    {
        if (_controller != null)
        {
            if (_mapID != 0)
            {
                // The current selection goes to the picker, and OnHeroSelectHandler receives the
                // result.
                _controller.OpenSelectHero(_mapID, _listSelectHero, OnHeroSelectHandler);
            }
        }
    }

    public void OnHeroSelectHandler(List<Hero> heroList)
    {
        // Takes the picker's list as the new selection and draws it into the slots.
        _listSelectHero = heroList;
        renewHeroSelectd();
    }

    private void Reset()
    {
        _mapID = 0;
        _listSelectHero.Clear();

        for (int i = 0; i < ListHeroOuters.Count; i++)
        {
            var contentItem = ListHeroOuters.Get(i).GetComponentInChildren<HeroContentItem>();
            if (contentItem != null)
            {
                contentItem.transform.localScale = Vector3.zero;
            }
        }
    }

    private List<string> timeList ;
    private void renewExploreTime(int mode)
    {
        this.timeList.Clear();
        string[] resource = GlobalVar.TreasuremapExploreTimes.Split(new char[]{';'});
        if (resource == null) { return; }
        for (int i = 0; i < resource.Length; i++)
        {
            // Each entry from the semicolon-separated config gets a translated suffix, and the
            // popup then selects the entry at index mode.
            timeList.Add(resource.Get(i) + TranslationHelper.Translate("Msg_XSTX") + "");
        }
        popExploreTime.items = timeList;
        popExploreTime.value = timeList.Get(mode);
    }

    private int GetExploreTime
    {
        get
        {
            // Maps the popup label back to its index and parses the same config entry; with config
            // "2;4;8", the third label yields 8. If the index is not below the entry count, 3 is
            // returned.
            var index = timeList.FindIndex(t => t == popExploreTime.value);
            string[] resource = GlobalVar.TreasuremapExploreTimes.Split(new char[] { ';' });
            if (resource != null && resource.Length > index)
            {
                return int.Parse(resource.Get(index));
            }
            return 3;
        }
    }

    private HeroContentItem _getHeroItem(Transform outer)
    {
        return UnityHelper.CreateContent<HeroContentItem>(this, "UI/Components/Hero/HeroContentItem", outer);
    }
}
