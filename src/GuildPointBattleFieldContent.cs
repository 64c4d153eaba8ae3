/*
 * Lists stronghold battle records newest first in a loop grid and shows an empty-state marker when
 * there are none. Each record can ask for its replay to be shared. The component binds to
 * ClientNotifier for its lifetime so that the share-success observer can show a confirmation
 * message.
 */
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;
using System.Linq;

public class GuildPointBattleFieldContent : EffectAnimator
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

    public void ShowDetail(List<GuildPointBattleRecord> data,System.Guid gamerID)
    {
        // The panel is activated before the null check, so it opens even when data is null; a null
        // list then leaves the earlier rows as they were.
        if (!gameObject.activeSelf)
        {
            NGUITools.SetActive(gameObject, true);
        }
        if (data == null)
        {
            return;
        }
        List<GuildPointBattleRecord> tmpLst = data.OrderByDescending(t => t.Date).ToList();
        // Records are sorted by Date, latest first, before the grid is filled.
        itemListOuter.UpdateListItem<GuildPointBattleRecord>(tmpLst, null);
        //刷新Scroll
        mScroll.gameObject.SetActive(false);
        mScroll.gameObject.SetActive(true);
        itemListOuter.GetItemListInChildren<ArenaBattleFieldItem>().ForEach(t => {
            t.shareCall = OnShareClick;
            // Share buttons are enabled only when the gamerID passed in matches the local gamer,
            // compared as strings.
            t.SetShareBtnState(gamerID.ToString() == LocalCache.Gamer.GamerID);
        });
        // Scale one shows the empty marker, and only for a zero-length list; otherwise it is
        // scaled to zero.
        EmptyObj.localScale = tmpLst.Count <= 0 ? Vector3.one : Vector3.zero;
    }

    private void OnShareClick(System.Guid battleReplayID)
    {
        object[] objs = new object[2];
        objs[0] = battleReplayID;
        objs[1] = 0;
        // The second request argument is always 0 here.
        ClientHelper.SendRequest(this, GameRequestType.ShareGuildPointBattleReplay, objs);
    }

    [Observer(GameLogType.ReplayShareSuccess)]
    public void OnReplayShareSuccess(GameEvent e)
    {
        UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_Share_Success"), false);
    }
}
