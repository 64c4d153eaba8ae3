/*
 * Handlers for RMB-buy-RMB activity messages. A query stores the activity and its record list on
 * the cached gamer. A result replaces the record list, merges the gamer's history for that
 * activity, and then broadcasts the VIP card ID through MessageHelper.NotifyAll.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

static public class RMBBuyRMBDispatcher
{
    #region RMBBuyRMB
    static public void RMBBuyRMBQuery(Destiny.Framework.Message msg)
    {
        Destiny.Game.RMBBuyRMBActivity activity = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.RMBBuyRMBActivity>(msg.Obj.Get(0));
        List<Destiny.Game.RMBBuyRMBRecord> recordList = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.RMBBuyRMBRecord>>(msg.Obj.Get(1));
        LocalCache.Gamer.RmbBuyRmbActivity = activity;
        LocalCache.Gamer.ListRMBBuyRMBRecord = recordList;

        GameEvent ge = new GameEvent();
        MessageHelper.NotifyAll(msg, ge);
    }

    static public void RMBBuyRMBResult(Destiny.Framework.Message msg)
    {
        int vipCardID = msg.Int.Get(0);
        Destiny.Game.RMBBuyRMBHistory history = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.RMBBuyRMBHistory>(msg.Obj.Get(0));
        List<Destiny.Game.RMBBuyRMBRecord> recordList = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.RMBBuyRMBRecord>>(msg.Obj.Get(1));
        LocalCache.Gamer.ListRMBBuyRMBRecord = recordList;

        // History is matched by UniqueID. An existing entry gets only its StepList replaced;
        // otherwise the whole history is appended to the special activity list.
        Destiny.Game.RMBBuyRMBHistory oldHistory = ActivityUIHelper.GetRMBBuyHistory(history.UniqueID);
        if (oldHistory != null)
        {
            oldHistory.StepList = history.StepList;
        }
        else
        {
            LocalCache.Gamer.SpecialActivityData.RMBBuyRMBHistoryList.Add(history);
        }

        GameEvent ge = new GameEvent();
        ge.addArgs(vipCardID);
        MessageHelper.NotifyAll(msg, ge);
    }
    #endregion RMBBuyRMB
}
