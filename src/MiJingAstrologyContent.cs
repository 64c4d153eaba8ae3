/*
 * Shows the astrology entries in the gamer's cached list one at a time, with left and right
 * buttons to page through them. RenewData goes back to the first entry and reads how many entries
 * there are. renewIndexData shows or hides the arrows, fills the title, description and date
 * range, and passes the entry's display rewards to renewReward. renewReward hides every pooled
 * icon, then fetches icons by index into three groups (special, normal, stone). Each group's outer
 * sprite is shown only when that group got icons, and then every table is repositioned. Start must
 * run first, because it binds the buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class MiJingAstrologyContent : EffectAnimator
{

    #region field
    public UILabel         txtTitle; //title
    public UILabel         txtTime;  // time
    public UILabel         txtAstrologyDesc; //description
    public UILabel         txtEventTitle; // EventTitle
    public UILabel         txtEventDesc;  //EventDescription
    public UISprite      spSpecialDropOuter; 
    public UITable       tableSpecialOuter;
    public UISprite      spNormalDropOuter;  
    public UITable       tableNormalOuter;
    public UISprite       spStoneDropOuter;
    public UITable       tableStoneOuter;
    public UITable       tableDropOuter; // tableDropOuter
    public ButtonBase    btnLeft;  //btnLeft
    public ButtonBase    btnRight;  // BtnRight

    /// <summary>
    /// One icon pool per group. Each pool is passed with an index to UnityHelper.CreateComponent.
    /// Every pooled icon is hidden at the start of renewReward, and only the ones fetched again are
    /// switched back on.
    /// </summary>
    public List<DropItemIcon> listCacheSpecial = new List<DropItemIcon>();
    public List<DropItemIcon> listCacheNormal = new List<DropItemIcon>();
    public List<StoneIcon> listCacheStones = new List<StoneIcon>();

    /// <summary>
    /// curIndex is the position in CurListAstrology. maxCount is the list's count when RenewData
    /// last ran, and the arrows use it to keep curIndex between 0 and maxCount - 1.
    /// </summary>
    private int curIndex;
    private int maxCount;
    #endregion
    #region method
    void Start()
    {
        UIEventListener.Get(btnLeft.gameObject).onClick  = onLeftClick;
        UIEventListener.Get(btnRight.gameObject).onClick = onRightClick;
    }

    public void RenewData()
    {
        curIndex = 0;
        maxCount = LocalCache.Gamer.CurListAstrology.Count;
        renewIndexData();
    }

    private void renewIndexData()
    {
        // With 3 entries, index 0 shows only the right arrow, index 1 shows both, and index 2
        // shows only the left arrow.
        UnityHelper.SetGOActive(btnRight, curIndex < maxCount - 1);
        UnityHelper.SetGOActive(btnLeft, curIndex > 0);

        var curAstrology = LocalCache.Gamer.CurListAstrology.Get(curIndex);
        // If the lookup yields null, only the arrows change, and the previous texts and icons stay
        // on screen.
        if (curAstrology == null)
            return;

        // Entry 0 uses one title key and every later entry uses the other.
        txtTitle.text = TranslationHelper.Translate(curIndex != 0 ? "Msg_XZZXSB" : "Msg_BZZXSB");
        txtAstrologyDesc.text = curAstrology.Data.Description;
        // Both ends use the same month/day pattern, built from the translated month and day
        // suffixes and joined by "~".
        var timestr = string.Format("{0}~{1}", TimeHelper.ToTimeDisplay(curAstrology.StartTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + string.Empty),
                                       TimeHelper.ToTimeDisplay(curAstrology.EndTime, "MM" + TranslationHelper.Translate("Msg_YUE") + "dd" + TranslationHelper.Translate("Msg_RI") + string.Empty));
        txtTime.text = timestr;

        renewReward(curAstrology.Data.DisplayRewardList);
    }

    private void renewReward(List<ItemRewardWithChance> rewardList)
    {
        // ToList makes a new list sorted by descending Chance, so higher-chance rewards get lower
        // icon indices. The caller's list is not reordered.
        rewardList = rewardList.OrderByDescending(t => t.Chance).ToList();
        listCacheSpecial.ForEach(t => UnityHelper.SetGOActive(t, false));
        listCacheNormal.ForEach(t => UnityHelper.SetGOActive(t, false));
        listCacheStones.ForEach(t => UnityHelper.SetGOActive(t, false));

        var gameValueList = ItemHelper.ToGameValueList(rewardList);
        var gameValueLen = gameValueList.Count;

        var normalIndex = 0;
        var stoneIndex = 0;
        var specialIndex = 0;

        // First pass: every game value is placed in the normal group and takes the first normal
        // indices.
        for (var i = 0; i < gameValueLen; i++)
        {
            var cIcon = _getNormalIcon(normalIndex);
            cIcon.SetGameValue(gameValueList.Get(i));
            normalIndex++;
        }

        // Second pass: items continue the normal numbering after the game values. Stone fragments
        // always go to the stone group, whatever their Chance. Other items with Chance > 0 go to
        // the special group, and the rest go to the normal group. For example, with 2 game values,
        // an item with Chance 0 becomes normal icon 2.
        var itemList = ItemHelper.ToItemList(rewardList);
        gameValueLen = itemList.Count;
        for (var i = 0; i < gameValueLen; i++)
        {
            var cItem = itemList.Get(i);
            if (cItem.Data.Type == ItemType.StoneFragment)
            {
                var cIcon = _getStoneIcon(stoneIndex);
                cIcon.SetData(cItem.ToItem());
                stoneIndex++;
                continue;
            }

            if (cItem.Chance > 0)
            {
                var cIcon = _getSpecialIcon(specialIndex);
                cIcon.SetData(cItem);
                specialIndex++;
                continue;
            }

            var nIcon = _getNormalIcon(normalIndex);
            nIcon.SetData(cItem);
            normalIndex++;
        }

        // Each outer sprite is shown only if its group received at least one icon in this call.
        UnityHelper.SetGOActive(spSpecialDropOuter, specialIndex != 0);
        UnityHelper.SetGOActive(spNormalDropOuter, normalIndex != 0);
        UnityHelper.SetGOActive(spStoneDropOuter, stoneIndex != 0);
        // The inner group tables are arranged first, then the outer table that holds the groups.
        tableSpecialOuter.Reposition();
        tableNormalOuter.Reposition();
        tableStoneOuter.Reposition();
        tableDropOuter.Reposition();
    }

    #region ButtonClickHandled
    /// <summary>
    /// This handler can only run while the left arrow is visible, that is when curIndex &gt; 0, so
    /// clicking never takes the index below zero.
    /// </summary>
    private void onLeftClick(GameObject go)
    {
        curIndex--;
        renewIndexData();
    }

    /// <summary>
    /// This handler can only run while the right arrow is visible, so the index stays below
    /// maxCount.
    /// </summary>
    private void onRightClick(GameObject go)
    {
        curIndex++;
        renewIndexData();
    }

    #endregion
    /// <summary>
    /// Each getter fetches the icon at this index from its group's pool, parented under the group's
    /// table, and switches it on because renewReward hid it. Special and normal icons use the same
    /// prefab but different pools and parents.
    /// </summary>
    private DropItemIcon _getSpecialIcon(int index)
    {
        var item = UnityHelper.CreateComponent<DropItemIcon>(listCacheSpecial, index, "UI/Components/Copy/DropItemIcon", tableSpecialOuter.transform);
        UnityHelper.SetGOActive(item, true);
        return item;
    }

    private DropItemIcon _getNormalIcon(int index)
    {
        var item = UnityHelper.CreateComponent<DropItemIcon>(listCacheNormal, index, "UI/Components/Copy/DropItemIcon", tableNormalOuter.transform);
        UnityHelper.SetGOActive(item, true);
        return item;
    }

    private StoneIcon _getStoneIcon(int index)
    {
        var item = UnityHelper.CreateComponent<StoneIcon>(listCacheStones, index, "UI/Components/StoneIcon", tableStoneOuter.transform);
        UnityHelper.SetGOActive(item, true);
        return item;
    }
    #endregion
}
