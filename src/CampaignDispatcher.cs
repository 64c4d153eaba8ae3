/*
 * Keeps the cached list of campaign histories current. CampaignRenewHistory merges one history by
 * CampaignID and notifies listeners, and it also queues the history in ZoneController when the
 * Zone scene is not loaded. CampaignRenewHistoryList replaces the whole list.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

public static class CampaignDispatcher
{
    public static void CampaignRenewHistory(Message msg)
    {
        CampaignHistory campaignHistory = SerializationHelper.Deserialize<CampaignHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        List<CampaignHistory> list = LocalCache.Gamer.CampaignHistoryList;
        int size = list.Count;
        CampaignHistory _item = null;
        // Linear search by CampaignID. The first match is updated in place through RenewData, so
        // existing references to it keep pointing at the current data, and a campaign with no
        // match is appended.
        for (int i = 0; i < size; i++)
        {
            CampaignHistory item = list[i];
            if (item.CampaignID == campaignHistory.CampaignID)
            {
                _item = item;
                break;
            }
        }
        if (_item == null)
        {
            list.Add(campaignHistory);
        }
        else
        {
            _item.RenewData(campaignHistory);
        }
        GameEvent evt = new GameEvent();
        evt.addArgs(campaignHistory);
        MessageHelper.NotifyAll(msg, evt);
        // Histories that arrive while the loaded level is not Zone are also collected in
        // ZoneController.MissedCampaignHistoryMsgList.
        if (!LoadManager.loadedLevelName.Contains("Zone"))
        {
            ZoneController.MissedCampaignHistoryMsgList.Add(campaignHistory);
        }
    }

    public static void CampaignRenewHistoryList(Message msg)
    {
        List<CampaignHistory> responseCampaignList = SerializationHelper.Deserialize<List<CampaignHistory>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.CampaignHistoryList = responseCampaignList;

        MessageHelper.NotifyAll(msg);
    }
}
