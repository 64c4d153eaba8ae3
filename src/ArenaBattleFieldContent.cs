/*
 * Fills a loop grid with the gamer's arena challenge history, newest first. Each item's share
 * button is wired to a request that shares that battle's replay. Start binds the component to the
 * client notifier, so a replay-share success event shows a translated confirmation message.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The gamer's arena challenges, newest first, each with replay and share buttons.
/// </summary>
public class ArenaBattleFieldContent : EffectAnimator
{
    public LoopGrid itemListOuter;
    public UIScrollView mScroll;
    public Transform EmptyObj;

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public void ShowDetail()
    {
        NGUITools.SetActive(gameObject, true);
        ArenaGamerData shadow = LocalCache.Gamer.ArenaShadowData;
        // Without shadow data the list is empty, which brings up the empty marker below.
        List<ArenaChallengeHistory> list = shadow == null ? new List<ArenaChallengeHistory>() : shadow.HistoryList.OrderByDescending(t => t.Date).ToList();
        itemListOuter.UpdateListItem<ArenaChallengeHistory>(list, null);
        mScroll.gameObject.SetActive(false);
        mScroll.gameObject.SetActive(true);
        itemListOuter.GetItemListInChildren<ArenaBattleFieldItem>().ForEach(t =>
        {
            // The callbacks are set after UpdateListItem, so they reach the items the grid has
            // just filled.
            t.shareCall = OnShareClick;
            t.SetShareBtnState(true);
        });
        // The empty marker is shown or hidden by its scale, not its active state: full size when
        // there are no rows, zero otherwise.
        EmptyObj.localScale = list.Count <= 0 ? Vector3.one : Vector3.zero;
    }

    private void OnShareClick(System.Guid battleReplayID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShareArenaBattleReplay, battleReplayID, 0);
    }

    [Observer(GameLogType.ReplayShareSuccess)]
    public void OnReplayShareSuccess(GameEvent e)
    {
        UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_Share_Success"), false);
    }
}
