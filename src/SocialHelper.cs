/*
 * Holds static social helpers: friend and sent-apply lookups against LocalCache, online or
 * last-logout status text, and a one-day list of names that gave gifts. That list is kept in
 * friendHasGiveToMe and in LocalStorage under the player's GamerID, next to a key with "Day"
 * appended that holds the day it was saved. ReadFromLocal is the entry point for the list: it
 * clears it once the day changes, reuses the in-memory copy, or loads the stored copy only if it
 * was saved today. AddGiveFriend and HasGiveToMe call it first so the daily reset is applied
 * before they use the list.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;

public static class SocialHelper
{
    /// <summary>
    /// In-memory gift list; null until a read assigns it. CleanGiveFriend and SaveToLocal work on
    /// it directly.
    /// </summary>
    private static List<string> friendHasGiveToMe;
    /// <summary>
    /// Day number on which the cache must be cleared; -1 means no read has happened yet.
    /// </summary>
    private static int clearDay = -1;
 
    public static bool IsFriend(this LocalGamer gamer, string targetID)
	{
		// A null FriendList gives false instead of throwing; IDs are compared as strings.
		return gamer.SocialData.FriendList != null && gamer.SocialData.FriendList.Has((SocialGamer g) => g.GamerID.ToString() == targetID);
	}
    /// <summary>
    /// Has no null check, so it expects LocalCache.Gamer's FriendList to be set.
    /// </summary>
    public static bool IsFriend(string targetID)
    {
        return LocalCache.Gamer.SocialData.FriendList.Has((SocialGamer f) => f.GamerID.ToString() == targetID);
    }
    public static bool HasSendApply(string gamerID)
    {
        return LocalCache.SendAddFriendList.Has(gid => gid == gamerID);
    }

    public static string GetSocialStatusText(this SocialGamer socialGamer)
    {
        if (socialGamer.IsOnline)
        {
            return string.Concat(string.Empty, TranslationHelper.Translate("Msg_ZX"), string.Empty);
        }
        else
        {
            if (socialGamer.LastLogoutDate == DateTime.MinValue)
            {
                // With no logout time recorded, a fixed 10 is shown between the two translated
                // texts.
                return string.Concat(string.Empty, TranslationHelper.Translate("Msg_LXn"), 10, TranslationHelper.Translate("Msg_FZ"), string.Empty);
            }
            int num = (int)TimeHelper.GetRemainTime(socialGamer.LastLogoutDate);
            return string.Concat(string.Empty, TranslationHelper.Translate("Msg_LXn"), string.Empty, TimeHelper.GetRemainTimeStr7(-num));
        }
    }
    /// <summary>
    /// Uses the same rules as GetSocialStatusText, applied to a MiJing invite entry's IsOnline and
    /// LastLogoutTime.
    /// </summary>
    public static string GetMJInviteGamerStatusText(GamerMiJingInviteDisplay inviteGamer)
    {
        if (inviteGamer.IsOnline)
        {
            return string.Concat(string.Empty, TranslationHelper.Translate("Msg_ZX"), string.Empty);
        }
        else
        {
            if (inviteGamer.LastLogoutTime == DateTime.MinValue)
            {
                return string.Concat(string.Empty, TranslationHelper.Translate("Msg_LXn"), 10, TranslationHelper.Translate("Msg_FZ"), string.Empty);
            }
            int num = (int)TimeHelper.GetRemainTime(inviteGamer.LastLogoutTime);
            return string.Concat(string.Empty, TranslationHelper.Translate("Msg_LXn"), string.Empty, TimeHelper.GetRemainTimeStr7(-num));
        }
    }
    /// <summary>
    /// False for the player's own ID or an existing friend; an apply already sent does not block
    /// it.
    /// </summary>
    public static bool CanAddFriend(string gamerID)
    {
        if (gamerID == LocalCache.Gamer.GamerID)
        {
            return false;
        }
        if (LocalCache.Gamer.SocialData.FriendList.Has(f => f.GamerID.ToString() == gamerID))
        {
            return false;
        }
        return true;
    }
    public static void AddGiveFriend(string gamerName)
    {
        friendHasGiveToMe = SocialHelper.ReadFromLocal();
        // Duplicate names cause no change and no write.
        if (!friendHasGiveToMe.Contains(gamerName))
        {
            friendHasGiveToMe.Add(gamerName);
            SocialHelper.SaveToLocal();
        }
    }
    public static bool HasGiveToMe(string gamerName)
    {
        friendHasGiveToMe = SocialHelper.ReadFromLocal();
        return friendHasGiveToMe.Contains(gamerName);
    }
    /// <summary>
    /// Clears the same list instance, and still saves an empty string with today's day when no list
    /// is loaded.
    /// </summary>
    public static void CleanGiveFriend()
    {
        if (friendHasGiveToMe != null)
        {
            friendHasGiveToMe.Clear();
        }
        SocialHelper.SaveToLocal();
    }
    public static List<string> ReadFromLocal()
    {
        // Whole days are compared, so a clear also happens when several days have passed.
        if (clearDay != -1 && TodayIndex() >= clearDay)
        {
            SocialHelper.CleanGiveFriend();
            // Schedules the next clear for tomorrow.
            clearDay = TodayIndex() + 1;
            return friendHasGiveToMe;
        }
        if (friendHasGiveToMe != null)
        {
            return friendHasGiveToMe;
        }
        // Set before loading so the next call's day check has a target.
        clearDay = TodayIndex() + 1;
        string text = (string)LocalStorage.Load<string>(LocalStorageType.FriendWithGift, LocalCache.Gamer.GamerID);
        // Names saved on an earlier day are past their reset, so they are not loaded.
        if (text == null || (int)LocalStorage.Load<int>(LocalStorageType.FriendWithGift, LocalCache.Gamer.GamerID + "Day") != TodayIndex())
        {
            return new List<string>();
        }
        return text.Split(new char[]
		{
			'|'
		}).ToList<string>();
    }
    /// <summary>
    /// Whole days counted from DateTime ticks, so consecutive local days differ by exactly 1.
    /// </summary>
    private static int TodayIndex()
    {
        return (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
    }
    public static void SaveToLocal()
    {
        string giveStr = string.Empty;
        if (friendHasGiveToMe != null)
        {
            // Names are joined with '|', the separator ReadFromLocal splits on.
            giveStr = string.Join("|", friendHasGiveToMe.ToArray());
        }
        LocalStorage.Save<string>(LocalStorageType.FriendWithGift, giveStr, LocalCache.Gamer.GamerID);
        // The day of the save, so that a later start can tell an earlier day's names.
        LocalStorage.Save<int>(LocalStorageType.FriendWithGift, TodayIndex(), LocalCache.Gamer.GamerID + "Day");
    }

    // An arena lineup hero as the hero cards show it.
    public static HeroDisplay ToDisplay(this BattleHeroInfo info)
    {
        return new HeroDisplay { HeroID = info.HeroID, Level = info.Level, StarLevel = info.Star, RoleID = info.RoleID };
    }
}
