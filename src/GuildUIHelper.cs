/*
 * Static guild rules and helpers. They convert between join statuses and translated labels and
 * supply donation costs and gains. They compute level-based limits, read IDs from the different
 * guild message types, and check donation progress against cached data.
 */
using System;
using Destiny.Framework;
using Destiny.Game;

public static class GuildUIHelper
{
    /// <summary>
    /// Reverses GetStatusText by comparing with translated labels. Any unmatched text falls back to
    /// OnlyApply.
    /// </summary>
    public static GuildApplyStatus GetStatus(string value)
    {
        if (value == TranslationHelper.Translate("Msg_RHR"))
        {
            return GuildApplyStatus.DirectlyJoin; //直接加入
        }
        if (value == TranslationHelper.Translate("Msg_XYJRXK"))
        {
            return GuildApplyStatus.OnlyApply;//需要申请许可
        }
        if (value == TranslationHelper.Translate("Msg_TZZM"))
        {
            return GuildApplyStatus.Forbidden;//停止招募
        }
        return GuildApplyStatus.OnlyApply;
    }

    public static string GetStatusText(GuildApplyStatus staus)
    {
        switch (staus)
        {
            case GuildApplyStatus.DirectlyJoin:
                return TranslationHelper.Translate("Msg_RHR");
            case GuildApplyStatus.OnlyApply:
                return TranslationHelper.Translate("Msg_XYJRXK");
            case GuildApplyStatus.Forbidden:
                return TranslationHelper.Translate("Msg_TZZM");
            // Unknown statuses show the DirectlyJoin label.
            default:
                return TranslationHelper.Translate("Msg_RHR");
        }
    }

    /// <summary>
    /// Donation types 0 to 2 map to a fixed currency and amount. Any other type returns null, and
    /// GetDonateGain returns 0 for it.
    /// </summary>
    public static GameValue GetDonateCost(int donateType)
    {
        switch (donateType)
        {
            case 0:
                return new GameValue(GameValueType.Money, 50000);
            case 1:
                return new GameValue(GameValueType.RMB, 30);
            case 2:
                return new GameValue(GameValueType.RMB, 100);
            default:
                return null;
        }
    }
    public static int GetDonateGain(int donateType)
    {
        switch (donateType)
        {
            case 0:
                return 20;
            case 1:
                return 60;
            case 2:
                return 200;
            default:
                return 0;
        }
    }
    public static int GetMaxDailyWantTimes(int level)
    {
        // Integer division adds one per two levels. For example, level 5 gives 5 + 2 = 7.
        return 5 + (level / 2);
    }

    public static int GetMaxMemberNumber(int level)
    {
        // Adds two per level plus two more per full ten levels. For example, level 12 gives the
        // initial value + 24 + 2.
        return GlobalVar.GuildMaxNumberInitialValue + level * 2 + 2 * (level / 10);
    }
    /// <summary>
    /// Thresholds map levels below 2 to 2, then 3, 4 and 5 up to level 4. Levels 5 to 9 get 6,
    /// levels 10 to 14 get 7, and higher levels get 8.
    /// </summary>
    public static int GetMaxShopNumber(int level)
    {
        if (level < 2)
        {
            return 2;
        }
        if (level < 3)
        {
            return 3;
        }
        if (level < 4)
        {
            return 4;
        }
        if (level < 5)
        {
            return 5;
        }
        if (level < 10)
        {
            return 6;
        }
        if (level < 15)
        {
            return 7;
        }
        return 8;
    }
    /// <summary>
    /// Only operate, treasure-map donate and chat messages carry a gamer. All other messages yield
    /// Guid.Empty.
    /// </summary>
    public static Guid GetGamerID(this IGuildMessage msg)
    {
        if (msg is GuildOperateMessage)
        {
            return (msg as GuildOperateMessage).GamerID;
        }
        else if (msg is GuildTreasuremapDonateMessage)
        {
            return (msg as GuildTreasuremapDonateMessage).GamerID;
        }
        else if (msg is GuildChatMessage)
        {
            return (msg as GuildChatMessage).GamerID;
        }

        return Guid.Empty;
    }
    public static bool IsMine(this IGuildMessage msg)
    {
        // Compares the Guid's string form with the local gamer ID string, so the two must use the
        // same text format to match.
        return GetGamerID(msg).ToString() == LocalCache.Gamer.GamerID;
    }
    public static Guid GetUniqueID(this IGuildMessage msg)
    {
        if (msg is GuildTreasuremapDonateMessage)
        {
            return (msg as GuildTreasuremapDonateMessage).UniqueID;
        }
        return Guid.Empty;
    }
    public static string GetTitleText(Title title)
    {
        switch (title)
        {
            case Title.Leader:
                return TranslationHelper.Translate("Msg_HCn");
            case Title.Governor:
                return TranslationHelper.Translate("Msg_FHC");
            case Title.Normal:
                return TranslationHelper.Translate("Msg_CY");
            default:
                return TranslationHelper.Translate("Msg_CY");
        }
    }
    /// <summary>
    /// Marks the message complete once every material of the item has at least one donation entry
    /// with the same ItemID. The flag is only ever set here, never cleared, so an earlier true is
    /// returned unchanged.
    /// </summary>
    public static bool CheckComplete(this GuildTreasuremapDonateMessage donateMsg)
    {
        ItemSource source = Destiny.Framework.SourceCache<ItemSource>.GetSource(donateMsg.ItemID);
		
        if (source == null || donateMsg == null)
        {
            return false;
        }
        bool hasMissing = source.MaterialList.Has(m => !donateMsg.DonateList.Has(d => d.ItemID == m.ItemID));
        if (!hasMissing)
        {
            donateMsg.HasComplete = true;
        }
        return donateMsg.HasComplete;
    }
    public static bool HasSendApply(string guildID)
    {
        // True when the guild ID appears in GuildCache's list of guilds already applied to.
        return GuildCache.Instance.SendApplyGuildList.Has(gid => gid == guildID);
    }
}
