/*
 * Shows a popup that lists heroes and experience items and can ask the server to feed those items
 * to those heroes. Awake marks the popup as displayed in LocalCache until OnDestroy, and it
 * listens to ClientNotifier only while enabled. RenewData stores the lists and fills a fixed pool
 * of hero and item slots. The upgrade button sends both ID lists, and the HeroAutoEatExpItem reply
 * swaps the buttons and plays level-up effects on the matching hero slots.
 */
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;

public class HeroUpgradePrompt : EffectAnimator
{
    /// <summary>
    /// Hero列表
    /// </summary>
	public List<BattleResultHeroItem> ListHeroUI = new List<BattleResultHeroItem>();
    /// <summary>
    /// 升级英雄 
    /// </summary>
	public UIGrid GridHeroOuter;

    /// <summary>
    /// Item列表
    /// </summary>
	public List<ItemIcon> ListItems = new List<ItemIcon>();
    /// <summary>
    /// Item grid
    /// </summary>
	public UIGrid GridItemOuter;

    

    public GameObject BtnConfirm;
    public GameObject BtnCancel;
    public GameObject BtnUpgrade;

    private List<Hero> heroDataList = new List<Hero>();
    private List<Item> itemDataList = new List<Item>();

    protected override void Awake()
    {
        base.Awake();

        // The popup survives scene loads, so the LocalCache flag stays true until this object
        // itself is destroyed.
        DontDestroyOnLoad(this);
        LocalCache.IsHeroUpgradePromptDisplay = true;

        UIEventListener.Get(BtnUpgrade).onClick = OnUpgradeClick;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        ClientNotifier.GetInstance().Bind<HeroUpgradePrompt>(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        ClientNotifier.GetInstance().Unbind<HeroUpgradePrompt>(this);
    }

    void OnDestroy()
    {
        LocalCache.IsHeroUpgradePromptDisplay = false;
    }

    public void RenewData(List<Hero> heroList, List<Item> itemList)
    {
        // The lists are kept by reference and read again by OnUpgradeClick.
        heroDataList = heroList;
        itemDataList = itemList;

        int count = ListHeroUI.Count;

        //Hero Update
        for (int i = 0; i < count; i++)
        {
            var heroUI = ListHeroUI.Get(i);
            // Slots past the end of heroList, or holding a null entry, are hidden. For example, 5
            // slots and 3 heroes show slots 0 to 2 and hide 3 and 4. Entries beyond the slot count
            // are not displayed but are still sent by OnUpgradeClick.
            if (heroList.Count > i)
            {
                var heroData = heroList.Get(i);
                if (heroData != null)
                {
                    heroUI.heroContent.SetData(heroData.ToUIData() as Hero_UI);
                    NGUITools.SetActive(heroUI.gameObject, true);
                    continue;
                }
            }
            NGUITools.SetActive(heroUI.gameObject, false);
        }
        GridHeroOuter.Reposition();

        count = ListItems.Count;
        // Item slots follow the same rule as the hero slots. Visible ones also show a quantity
        // through NeedNum.
        for (int i = 0; i < count; i++)
        {
            var item = ListItems.Get(i);
            if (itemList.Count > i)
            {
                var itemData = itemList.Get(i);
                if (itemData != null)
                {
                    item.SetData(itemData);
                    item.NeedNum = true;
                    NGUITools.SetActive(item.gameObject, true);
                    continue;
                }
            }
            NGUITools.SetActive(item.gameObject, false);
        }
        GridItemOuter.Reposition();
    }

    void OnUpgradeClick(GameObject go)
    {
        // Nothing is sent unless both lists have at least one entry.
        if (heroDataList.Count == 0 || itemDataList.Count == 0) return;

        // IDs are joined with commas, so heroes 12 and 40 give "12,40".
        var heroIDStr = string.Join(",", heroDataList.Select(i => i.HeroID + "").ToArray());
        var itemIDStr = string.Join(",", itemDataList.Select(i => i.ItemID + "").ToArray());

        ClientHelper.SendRequest(this, GameRequestType.HeroAutoEatExpItem, heroIDStr, itemIDStr);
    }

    [Observer(GameLogType.HeroAutoEatExpItem)]
    public void OnHeroAutoEatReturn(GameEvent evt)
    {
        // After the reply, only the confirm button remains, so the same feed request cannot be
        // sent twice from this popup.
        NGUITools.SetActive(BtnConfirm, true);
        NGUITools.SetActive(BtnCancel, false);
        NGUITools.SetActive(BtnUpgrade, false);
        var heroIDList = evt.GetObj<List<int>>(0);
        var heroLvlList = evt.GetObj<List<int>>(1);

        renewHeroExp(heroIDList);
    }

    void renewHeroExp(List<int> heroIDList)
    {
        int count = heroIDList.Count;
        Hero hero;
        BattleResultHeroItem heroUI;
        for (int i = 0; i < count; i++)
        {
            int id = heroIDList.Get(i);
            hero = HeroHelper.GetHero(LocalCache.Gamer, id);
            // Slots are matched by the hero ID held in their content rather than by index, so the
            // reply's order need not match the slot order.
            heroUI = ListHeroUI.Find(t => t.heroContent.HeroData.HeroID == id);
            if (heroUI != null && hero != null)
            {
                // Each matched slot receives the player's level, 1 and the hero's AddExp. Heroes
                // with no slot or no local data are skipped.
                heroUI.ShowLevelUp(LocalCache.Gamer.Level, 1, hero.AddExp);
            }
        }
    }
}
