/*
 * A hero picker for exploration. Candidates from TreasureHelper.GetCanExlporeHeroList appear as
 * HeroChooseContentItem rows, and up to MaxHeroNum chosen heroes fill the selection slots at the
 * top along with their combined Fighting. Clicking a row toggles that hero in _selectHeros, and
 * clicking a filled slot removes its hero; after each change the slots, row states and total are
 * drawn again. Confirm passes the selection to the callback given to RenewData and hides the
 * picker. Awake must run before RenewData, because it creates the slot items that renewHeroList
 * looks up.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExploreHeroChooseContent : EffectAnimator
{
    public List<Transform> listSelectHeroOuter;
    public UIGrid GridHeroOuter;
    public Transform HeroListOuter;
    public UIScrollView mListSCroller;
    public UILabel txtCurrentFighting;
    public UILabel txtAdvanceFighting;
    public ButtonBase BtnConfirm;
    public Action<List<Hero>> OnHeroSelected;

    private int MaxHeroNum;
    private int totalFight;
    private List<Hero> _selectHeros = new List<Hero>();
    private List<HeroContentItem> listHeroItem = new List<HeroContentItem>();
    private List<HeroChooseContentItem> listSelectHeroItem = new List<HeroChooseContentItem>();

    protected override void Awake()
    {
        base.Awake();

        UIEventListener.Get(BtnConfirm.gameObject).onClick = OnConfirmClick;
        // Each selection slot gets one HeroContentItem at start, hidden at zero scale, which
        // renewHeroList later fills or hides.
        for (int i = 0; i < listSelectHeroOuter.Count; i++)
        {
            UIEventListener.Get(listSelectHeroOuter.Get(i).gameObject).onClick = OnSelectHeroClickHandler;
            HeroContentItem item = _getHeroContentItem(i, listSelectHeroOuter.Get(i).transform);
            item.transform.localScale = Vector3.zero;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // The list scroll position is reset whenever the picker is disabled, so each opening
        // starts from the beginning.
        mListSCroller.ResetPosition();
    }

    public void RenewData(List<Hero> selectHeros, Action<List<Hero>> closeHandler, int maxHeroNum = 5)
    {
        // The handler is replaced on every call, so only the most recent caller is notified on
        // confirm.
        this.OnHeroSelected = closeHandler;

        _selectHeros.Clear();
        totalFight = 0;
        MaxHeroNum = maxHeroNum;

        for (int i = 0; i < listSelectHeroOuter.Count; i++)
        {
            // Slots at or beyond maxHeroNum are deactivated, and renewHeroList skips inactive
            // slots.
            NGUITools.SetActive(listSelectHeroOuter.Get(i).gameObject, i < maxHeroNum);
        }
        GridHeroOuter.Reposition();

        var listHeroData = TreasureHelper.GetCanExlporeHeroList();

        UnityHelper.ReShow(listSelectHeroItem, listHeroData, _getSelectHeroItem);

        UnityHelper.RepositionUITable(HeroListOuter.gameObject);
        UnityHelper.SetGOActive(mListSCroller, false);
        UnityHelper.SetGOActive(mListSCroller, true);
        mListSCroller.ResetPosition();

        renewHeroList(selectHeros);
    }

    public void RenewFight(int advanceFighting)
    {
        // Shows the totalFight stored by the last renewHeroList next to the value passed in.
        txtCurrentFighting.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_DQZL") + "：{0}", totalFight);
        txtAdvanceFighting.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_JYZL") + "：{0}", advanceFighting);
    }

    private void renewHeroList(List<Hero> listHero)
    {
        totalFight = 0;
        for (int i = 0; i < listSelectHeroOuter.Count; i++)
        {
            // Only active slots are drawn and counted: with 5 heroes in the list and 3 active
            // slots, only the first 3 add to totalFight.
            if (!listSelectHeroOuter.Get(i).gameObject.activeSelf)
            {
                continue;
            }

            var heroOuter = listSelectHeroOuter.Get(i).GetComponentInChildren<HeroContentItem>();
            if (listHero.Count > i)
            {
                var heroData = listHero.Get(i);
                totalFight += heroData.Fighting;
                heroOuter.SetData(heroData.ToUIData() as Hero_UI);
                heroOuter.transform.localScale = Vector3.one;
            }
            else
            {
                heroOuter.transform.localScale = Vector3.zero;
            }
        }

        for (int i = 0; i < listSelectHeroItem.Count; i++)
        {
            // Row states are refreshed against _selectHeros, not against the list that was drawn
            // into the slots.
            listSelectHeroItem.Get(i).RenewStatus(_selectHeros);
        }

        txtCurrentFighting.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_DQZL") + "：{0}", totalFight);
    }

    #region 事件处理

    private IEnumerator yieldToReposition()
    {
        // Waits one frame after the open animation finishes before reactivating the scroll view,
        // laying out the rows and drawing the selection again.
        yield return 0;
        UnityHelper.SetGOActive(mListSCroller, false);
        UnityHelper.SetGOActive(mListSCroller, true);
        UnityHelper.RepositionUITable(HeroListOuter.gameObject);
        mListSCroller.ResetPosition();

        renewHeroList(_selectHeros);
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();

        StartCoroutine(yieldToReposition());
    }

    private void OnConfirmClick(GameObject go)
    {
        if (OnHeroSelected != null)
        {
            OnHeroSelected(_selectHeros);
        }
        NGUITools.SetActive(this.gameObject, false);
    }

    private void OnHeroClickHandler(HeroChooseContentItem item)
    {
        Hero heroData = item.HeroItem.HeroData;

        // Selecting a hero already chosen deselects it. Adding one when the selection is already
        // full shows a message and returns without redrawing.
        if (_selectHeros.Contains(heroData))
        {
            _selectHeros.Remove(heroData);
        }
        else
        {
            if (_selectHeros.Count >= MaxHeroNum)
            {
                UIManager.ShowTransMessage(this, "Msg_OverMaxNumber", false);
                return;
            }

            _selectHeros.Add(heroData);
            if (heroData != null)
            {
                // The formation voice plays only when a hero is added, not when one is removed.
                MobHelper.TriggerUniqueVoice(heroData.Mob, VoiceTriggerType.Voice_SetToFormation, 100f, null, string.Empty, "Hero_Formation_Voice", null, false);
            }
        }

        renewHeroList(_selectHeros);
    }

    private void OnSelectHeroClickHandler(GameObject go)
    {
        // A click on an empty slot (no item, or its item hidden by scale) does nothing; otherwise
        // that slot's hero is deselected.
        var contentItem = go.GetComponentInChildren<HeroContentItem>();
        if (contentItem == null || contentItem.transform.localScale == Vector3.zero)
        {
            return;
        }
        // Removes the first list entry equal to the slot's hero and then redraws everything.
        _selectHeros.Remove(contentItem.HeroData);
        renewHeroList(_selectHeros);
    }

    #endregion 事件处理

    private HeroChooseContentItem _getSelectHeroItem(int index)
    {
        var chooseItem = UnityHelper.CreateComponent<HeroChooseContentItem>(listSelectHeroItem, index, "UI/Components/Common/HeroChooseContentItem", HeroListOuter);
        chooseItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // The position is zeroed because RepositionUITable later places each row.
        chooseItem.transform.localPosition = Vector3.zero;
        chooseItem.OnHeroClick = OnHeroClickHandler;
        return chooseItem;
    }

    private HeroContentItem _getHeroContentItem(int index, Transform outer)
    {
        // Slot items are pooled in listHeroItem by slot index.
        var heroItem = UnityHelper.CreateComponent<HeroContentItem>(listHeroItem, index, "UI/Components/Hero/HeroContentItem", outer);
        return heroItem;
    }

}
