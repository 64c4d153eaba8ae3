/*
 * Keeps one shared in-memory list of game notices, replaced wholesale or updated one at a time,
 * and asks the UI to refresh after changes. Notices are matched by the string form of UniqueID.
 */
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;

public static class NoticeManager
{
    // 通知列表
    private static List<GameNotice> _noticeList = new List<GameNotice>();

    public static void RenewAllNotice(List<GameNotice> noticeList)
    {
        // The caller's list is stored as is, so later changes through either reference affect the
        // other.
        _noticeList = noticeList;
        NotifyUI();
    }

    public static void AddNotice(GameNotice notice)
    {
        // Any earlier notice with the same UniqueID is removed first, so re-adding replaces it and
        // moves it to the end.
        _noticeList.RemoveAll(n => n.UniqueID.ToString() == notice.UniqueID.ToString());
        _noticeList.Add(notice);

        NotifyUI();
    }

    private static GameNotice GetNotice(string noticeID)
    {
        for (int i = 0, c = _noticeList.Count; i < c; i++)
        {
            if (_noticeList[i].UniqueID.ToString() == noticeID)
                return _noticeList[i];
        }
        return null;
    }

    public static List<GameNotice> GetCurrentNoticeList()
    {
        // Keeps notices whose StartTime has a remaining time of zero or less and whose EndTime has
        // one of zero or more, so both bounds count as current.
        return _noticeList.Where(n => TimeHelper.GetRemainTime(n.StartTime) <= 0 && TimeHelper.GetRemainTime(n.EndTime) >= 0).ToList();
    }

    public static void RemoveExpiredNotice()
    {
        _noticeList.RemoveAll(n => TimeHelper.GetRemainTime(n.EndTime) < 0);
    }

    public static void NotifyUI()
    {
        // The UI is refreshed only when at least one SystemTop notice is in the list.
        List<GameNotice> list = _noticeList.Where(n => n.Type == GameNoticeType.SystemTop).ToList();
        if (list.Count == 0) return;

        UIManager.RefreshNotice();
    }

    public static void RemoveNotice(string noticeID)
    {
        _noticeList.RemoveAll(n => n.UniqueID.ToString() == noticeID);
        UIManager.RefreshNotice();
    }
}
