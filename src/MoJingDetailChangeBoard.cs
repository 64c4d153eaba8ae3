/*
 * Drives the panel for swapping a magic crystal's prefixes. The owner passes in the hero and
 * crystal through RenewData. The player picks another crystal from a list to spend on a relearn;
 * this yields up to three temporary prefix sets. The player then picks one of four attribute slots
 * and confirms. The selected list item and selected attribute slot are held in fields that the
 * click handlers share. Server requests are sent straight from the handlers, and later RenewData
 * calls redraw the list and slots. PlayAnim chooses which board animation shows, based on whether
 * temporary prefixes are pending.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Game;
using Destiny.Core;
using Destiny.Framework;

public class MoJingDetailChangeBoard : MonoBehaviour
{
    public Animator boardAni;

    public GameObject mojingListObj;
    public GameObject attributeObj;
    public UIScrollView mListScroller;
    public UIGrid gridListOuter;
    public CostValueButton btnChange; //替换按钮

    public List<MojingChangeAttItem> listAttItem;

    public ButtonBase btnConfirm; //替换确定按钮
    public ButtonBase btnDetail; //属性详情按钮

    public MoJingDetailContent detailContent;

    private Hero mHero;
    private MoJing mMojing;

    /// <summary>
    /// Tested with Unity's object truth check in RenewData, so a destroyed item also counts as no
    /// selection.
    /// </summary>
    private MoJingBreakItem _curBreakItem = null; //当前选中的要分解的魔晶
    private MojingChangeAttItem _changeAttItem = null; //当前被选择替换的魔晶词条
    private List<MoJingBreakItem> listCacheItem = new List<MoJingBreakItem>(); //替换列表item缓存

    /// <summary>
    /// Set by onChangeClick and cleared by CheckShowEffect, so only the first RenewData after a
    /// change click can take the effect path.
    /// </summary>
    private bool bChangeClick = false; //是否点击了替换按钮

    private MoJingBreakConfirmPanel _breakConfirmPanel; 
    private MoJingChargeEnergyContent _chargeEnergyContent;
    private MoJingAttributeListContent _attributeListCtx;

    void Start()
    {
        UIEventListener.Get(btnChange.gameObject).onClick = onChangeClick;
        UIEventListener.Get(btnConfirm.gameObject).onClick = onConfirmClick;
        UIEventListener.Get(btnDetail.gameObject).onClick = onAttDetailClick;

        // Each of the four attribute slots routes its click to onAttItemClick, which reads the
        // clicked object's MojingChangeAttItem.
        for (int i = 0; i < listAttItem.Count; i++)
        {
            UIEventListener.Get(listAttItem.Get(i).gameObject).onClick = onAttItemClick;
        }
    }

    private void ResetPosition()
    {
        mListScroller.ResetPosition();
    }

    void OnEnable()
    {
        gridListOuter.Reposition();
        PlayAnim(true);

        // Delayed so the scroll view resets after the grid reposition has taken effect.
        Invoke("ResetPosition", 0.1f);
    }

    void OnDisable()
    {
        _curBreakItem = null;
    }

    /// <summary>
    /// Expects mMojing to be set. Material crystals play nothing. OnEnable (bAble) plays MJ_Default
    /// when no temp prefixes exist. RenewData (bConfirm) plays MoJingList_In in that same case and
    /// nothing otherwise. The animation callback (both false) plays MoJingList_In with no temp
    /// prefixes and MJAttribute_In with some.
    /// </summary>
    private void PlayAnim(bool bAble = false, bool bConfirm = false)
    {
        if (!isActiveAndEnabled) return;

        if (bAble && !mMojing.IsMaterial && mMojing.TempPrefixList.Count == 0)
        {
            boardAni.Play("MJ_Default");
            return;
        }

        if (bConfirm && !mMojing.IsMaterial && mMojing.TempPrefixList.Count == 0)
        {
            boardAni.Play("MoJingList_In");
            return;
        }

        if (!bConfirm && !mMojing.IsMaterial && mMojing.TempPrefixList.Count == 0)
            boardAni.Play("MoJingList_In");

        if (!bConfirm && !mMojing.IsMaterial && mMojing.TempPrefixList.Count != 0)
            boardAni.Play("MJAttribute_In");
    }

    public void RenewData(Hero hero, MoJing mojing, bool reActive = true)
    {
        mHero = hero;
        mMojing = mojing;

        // This path is taken only after a change click with an item selected, on a refresh that is
        // not a reactivation, and only when the spent crystal is gone or flags an effect. It
        // redraws through the animation callback and skips the list-view animation.
        if (bChangeClick && _curBreakItem && !reActive && CheckShowEffect())
        {
            onBreakItemAniCallback();
            return;
        }

        PlayAnim(false, true);

        renewMojingList(reActive);
        renewMojingPrefixList();

        btnChange.RenewBtn(GameValueType.RMB, 0, 0);
        btnChange.SetButtonEnable(false, false);
    }

    /// <summary>
    /// Looks the selected crystal up by UniqueID in the local gamer's collection. It returns true
    /// when the crystal no longer exists or has ShowEffect set. Example: a consumed crystal gives
    /// null, so this returns true.
    /// </summary>
    private bool CheckShowEffect()
    {
        bChangeClick = false;

        var remix = false;
        var mojing = HeroHelper.GetMoJing(LocalCache.Gamer, _curBreakItem.myMojing.UniqueID);
        if (mojing == null)
        {
            remix = true;
        }
        else if (mojing.ShowEffect)
        {
            remix = true;
        }

        return remix;
    }

    /// <summary>
    /// 刷新魔晶分解列表
    /// </summary>
    void renewMojingList(bool reActive = true)
    {
        if (mMojing == null) return;

        // Clearing the selection here keeps it from pointing at an item that ReShow may rebind to
        // another crystal.
        _curBreakItem = null;

        var listBreakable = HeroHelper.GetMoJingListByRarity(mMojing, 15, 5);
        // _getItem is passed so cached entries can be created by index as the list needs them.
        listCacheItem.ReShow(listBreakable, _getItem);

        if (reActive)
        {
            // The off/on toggle re-enables the scroll view; it happens only when reActive is true.
            UnityHelper.SetGOActive(mListScroller, false);
            UnityHelper.SetGOActive(mListScroller, true);
        }

        gridListOuter.Reposition();
        mListScroller.ResetPosition();
    }

    /// <summary>
    /// 刷新替换后属性列表
    /// </summary>
    void renewMojingPrefixList()
    {
        if (mMojing == null) return;

        // Slot 0 shows the current prefixes with index -1 and is selected by default. Slots 1 to 3
        // show temporary sets 0 to 2.
        listAttItem.Get(0).SetData(mMojing, mMojing.PrefixIDList, -1, -1);
        onAttItemClick(listAttItem.Get(0).gameObject);

        listAttItem.Get(1).SetData(mMojing, _GetTempPrefixIDList(mMojing, 0), 0, 0);
        listAttItem.Get(2).SetData(mMojing, _GetTempPrefixIDList(mMojing, 1), 1, 1);
        listAttItem.Get(3).SetData(mMojing, _GetTempPrefixIDList(mMojing, 2), 2, 2);
    }

    //按住显示Tip,放开关闭Tip
    void OnItemPress(GameObject go, bool isShow)
    {
        MoJingBreakItem item = go.GetComponent<MoJingBreakItem>();

        if (isShow)
        {
            // Entries with an empty UniqueID show no tip.
            if (item == null || item.MoJingUniqueID == string.Empty)
            {
                return;
            }

            Tip.ShowMoJingTip(item.myMojing, null, item.gameObject, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }

    /// <summary>
    /// 魔晶替换列表点击响应
    /// </summary>
    /// <param name="go"></param>
    void OnItemClick(GameObject go)
    {
        MoJingBreakItem item = go.GetComponent<MoJingBreakItem>();

        if (item == null || item.MoJingUniqueID == string.Empty) return;

        // A crystal that needs energy opens the charge panel instead of being selected.
        if (item.myMojing.NeedEnergy)
        {
            UnityHelper.SetGOActive(ChargeEnergyCtx, true);
            ChargeEnergyCtx.RenewData(item.myMojing);
            return;
        }

        if (_curBreakItem != null)
        {
            _curBreakItem.IsSelected = false;
            // Clicking the selected entry again deselects it and resets the change button to a
            // disabled zero cost.
            if (_curBreakItem.MoJingUniqueID == item.MoJingUniqueID)
            {
                _curBreakItem = null;

                btnChange.RenewBtn(GameValueType.RMB, 0, 0);
                btnChange.SetButtonEnable(false, false);
                return;
            }
        }

        _curBreakItem = item;
        _curBreakItem.IsSelected = true;

        // The button shows the relearn cost of the crystal being spent.
        var GameValue = FormulaHelper.GetMoJingReLearnCost(_curBreakItem.myMojing);
        btnChange.RenewBtn(GameValue, 0, true);
    }

    void onChangeClick(GameObject go)
    {
        if (mMojing != null && _curBreakItem != null)
        {
            bChangeClick = true;
            // A non-material crystal goes through the confirmation panel first, and a material one
            // sends the relearn request directly.
            if (!_curBreakItem.myMojing.IsMaterial)
            {
                UnityHelper.SetGOActive(BreakConfirmPanel, true);
                BreakConfirmPanel.RenewData(mMojing, mHero, _curBreakItem.myMojing);
            }
            else
            {
                // The holder ID is the hero's ID only when the crystal is equipped on a non-null
                // hero, and 0 otherwise.
                var holderid = HeroHelper.IsMoJingEquip(mMojing, mHero) ? mHero == null ? 0 : mHero.HeroID : 0;
                ClientHelper.SendRequest(this, GameRequestType.ReLearnMoJingPrifix,
                    holderid, mMojing.UniqueID.ToString(), HeroHelper.GetConfigType(mMojing, mHero).ToInt(), _curBreakItem.MoJingUniqueID);
            }
        }
    }

    void onConfirmClick(GameObject go)
    {
        if (_changeAttItem != null && mMojing != null)
        {
            var holderid = HeroHelper.IsMoJingEquip(mMojing, mHero) ? mHero == null ? 0 : mHero.HeroID : 0;
            // PrefixIndex comes from the selected slot: -1 keeps the current prefixes, and 0 to 2
            // pick a temporary set.
            ClientHelper.SendRequest(this, GameRequestType.ChooseMoJingPrefix, 
                mMojing.UniqueID.ToString(), _changeAttItem.PrefixIndex, holderid, HeroHelper.GetConfigType(mMojing, mHero).ToInt());
        }
    }

    void onAttItemClick(GameObject go)
    {
        MojingChangeAttItem item = go.GetComponent<MojingChangeAttItem>();
        // Slots without prefix data cannot be selected, so an empty temporary slot leaves the
        // previous selection in place.
        if (!item.HasPrefixAtt) return;

        if (_changeAttItem != null)
        {
            _changeAttItem.IsSelect = false;
        }
        _changeAttItem = item;
        _changeAttItem.IsSelect = true;
    }

    void onAttDetailClick(GameObject go)
    {
        UnityHelper.SetGOActive(AttributeListCtx, true);
        AttributeListCtx.RenewData(mMojing);
    }

    /// <summary>
    /// Also registered as every list item's animation callback, so it runs when an item's animation
    /// finishes.
    /// </summary>
    private void onBreakItemAniCallback()
    {
        PlayAnim(false);

        renewMojingList();
        renewMojingPrefixList();

        btnChange.RenewBtn(GameValueType.RMB, 0, 0);
    }

    /// <summary>
    /// 创建一个列表Item
    /// </summary>
    /// <param name="index"></param>
    private MoJingBreakItem _getItem(int index)
    {
        MoJingBreakItem mjBreak = listCacheItem.CreateComponent(index, "UI/Components/Hero/MoJing/MoJingBreakItem", gridListOuter.transform);
        // Rotation is reset so that pooled items parented under the grid show upright.
        mjBreak.transform.localRotation = Quaternion.Euler(Vector3.zero);
        UIEventListener.Get(mjBreak.gameObject).onTooltip = OnItemPress;
        UIEventListener.Get(mjBreak.gameObject).onClick = OnItemClick;
        mjBreak.SetAnimCallback(onBreakItemAniCallback);

        return mjBreak;
    } 

    /// <summary>
    /// Each lazy panel is created once, under detailContent's transform, on first access.
    /// </summary>
    public MoJingBreakConfirmPanel BreakConfirmPanel
    {
        get
        {
            if (_breakConfirmPanel == null)
            {
                _breakConfirmPanel = UnityHelper.CreateContent<MoJingBreakConfirmPanel>(this, "UI/Components/Hero/MoJing/MoJingBreakConfirmPanel", detailContent.transform);
            }
            return _breakConfirmPanel;
        }
    }

    MoJingChargeEnergyContent ChargeEnergyCtx
    {
        get
        {
            if (_chargeEnergyContent == null)
            {
                _chargeEnergyContent = UnityHelper.CreateContent<MoJingChargeEnergyContent>(this, "UI/Components/Hero/MoJing/MoJingChargeEnergyContent", detailContent.transform);
            }
            return _chargeEnergyContent;
        }
    }

    MoJingAttributeListContent AttributeListCtx
    {
        get
        {
            if (_attributeListCtx == null)
            {
                _attributeListCtx = UnityHelper.CreateContent<MoJingAttributeListContent>(this, "UI/Components/Hero/MoJing/MoJingAttributeListContent", detailContent.transform);
            }
            return _attributeListCtx;
        }
    }

    /// <summary>
    /// Returns null when no temporary set exists at that index, which leaves the matching slot
    /// without prefixes.
    /// </summary>
    List<int> _GetTempPrefixIDList(MoJing mojing, int index)
    {
        var temp = mojing.TempPrefixList.Get(index);
        if (temp == null) return null;
        return temp.MoJingPrefixList;
    }
}
