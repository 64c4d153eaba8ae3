/*
 * Shows the gamer's achievement point total and fills a scrolling grid with one item per
 * achievement reward. RenewData keeps reward rows of the Achievement type whose SourceVersion is
 * zero or more and sorts them. It passes each row to an item fetched by index through _getItem and
 * listCacheItem, then repositions the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class AchievementTab : MonoBehaviour
{
    public UILabel txtPoint;
    public UILabel txtPointPrefix;
    public UIGrid gridOuter;
    public UIScrollView mScroller;
    public ButtonBase btnDetail;

    /// <summary>
    /// Handed to UnityHelper.CreateComponent together with the row index each time _getItem needs
    /// an item.
    /// </summary>
    List<AchievementPointItem> listCacheItem = new List<AchievementPointItem>();

    void Start()
    {
        // The prefix is set once at start, so RenewData only has to update the number label.
        txtPointPrefix.text = TranslationHelper.Translate("Msg_DQCY");

        UIEventListener.Get(btnDetail.gameObject).onClick = onDetailClick;
    }

    #region Request

    public void RenewData()
    {
        txtPoint.text = MathHelper.ToDigital(LocalCache.Gamer.AchievementPoint);

        // OrderBy on a bool puts false first, so uncollected rewards come before collected ones,
        // and CompareValue orders each group ascending. For example, an uncollected row with value
        // 50 sorts before a collected row with value 10.
        List<RewardSource> list = SourceCache<RewardSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && t.Type == RewardType.Achievement).OrderBy(t=>RewardHelper.IsRewardGetted(t.RewardID)).ThenBy(t=>t.CompareValue).ToList();
        int num = list.Count;
        for (int i = 0; i < num; i++)
        {
            AchievementPointItem item = _getItem(i);
            item.SetData(CollectionHelper.Get(list, i));
        }

        // Runs after every SetData so the grid lays out the final set of children.
        gridOuter.Reposition();
    }

    #endregion

    #region EventListener

    void onDetailClick(GameObject go)
    {
        Tip.ShowNormalTip(TranslationHelper.Translate("Msg_CJDCSM"), TranslationHelper.Translate("Msg_CJDCTIPS"), go);
    }

    #endregion

    #region Func

    AchievementPointItem _getItem(int index)
    {
        AchievementPointItem item = UnityHelper.CreateComponent<AchievementPointItem>(listCacheItem, index, "UI/Components/Activity/Components/AchievementPointItem", gridOuter.transform);
        return item;
    }

    #endregion
}
