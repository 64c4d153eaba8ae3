/*
 * Handles the server's replies for guild point battles. Each static method takes a
 * Destiny.Framework.Message and reads values by position from its Int, Dbl and Obj lists. It
 * deserializes the object payloads and updates LocalCache where a reply carries lasting state. It
 * then passes the results as GameEvent arguments to MessageHelper.NotifyAll, and the order of the
 * addArgs calls sets each event's argument layout. GuildPointDefenderSet writes to the display
 * that GuildPointQuery cached, so that reply must arrive first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 军团拉锯战
/// </summary>
public class GuildPointDispatcher
{
    /// <summary>
    /// 据点信息返回协议
    /// </summary>
    /// <param name="msg"></param>
    public static void GuildPointQuery(Destiny.Framework.Message msg)
    {
        // Only the first entry of msg.Obj is read, since CollectionHelper.Get picks elements by
        // position and index 0 is asked for here.
        var display = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.GuildPointDisplay>(Destiny.Framework.CollectionHelper.Get(msg.Obj, 0));

        // The cache and the local variable refer to the same object, so the sorting below also
        // changes what the event at the end carries.
        LocalCache.CurrentGuildPointDisplay = display;
        if(LocalCache.CurrentGuildPointDisplay != null)
        {
            // Sorts guilds by Reputation, highest first. OrderByDescending is stable, so guilds
            // with equal reputation keep the order the server sent.
            LocalCache.CurrentGuildPointDisplay.GuildDisplayList = LocalCache.CurrentGuildPointDisplay.GuildDisplayList.OrderByDescending(t => t.Reputation).ToList();
            LocalCache.CurrentGuildPointDisplay.GuildDisplayList.ForEach(t =>
            {
                // rankNum is the zero-based position after sorting. Reputations 900, 500 and 700
                // sort to 900, 700, 500 and get ranks 0, 1 and 2.
                t.rankNum = LocalCache.CurrentGuildPointDisplay.GuildDisplayList.IndexOf(t);
            });
        }
        

        GameEvent e = new GameEvent();
        e.addArgs(display);

        Destiny.Game.MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// 返回     胜利军团ID，防御信息 
    /// </summary>
    /// <param name="msg"></param>
    public static void GuildPointAttack(Destiny.Framework.Message msg)
    {
        var guildID = Destiny.Framework.CollectionHelper.Get(msg.Int, 0);
        // The winning guild ID comes from the integer list and the defender list from the object
        // list, and the event carries them in that order.
        var defenders = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.GuildPointDefenderDisplay>>(Destiny.Framework.CollectionHelper.Get(msg.Obj, 0));


        GameEvent e = new GameEvent();
        e.addArgs(guildID);
        e.addArgs(defenders);

        Destiny.Game.MessageHelper.NotifyAll(msg, e);
    }


    /// <summary>
    /// 决斗返回战报
    /// </summary>
    /// <param name="msg"></param>
    public static void GuildPointEnterBattle(Destiny.Framework.Message msg)
    {
        byte[] battleInfoData = Destiny.Framework.CollectionHelper.Get(msg.Obj, 0);
        // When GlobalVar.EnableEncrypt is set, the battle report is AES-decrypted with the cached
        // key and IV before deserializing. Otherwise the bytes are used as received.
        var buff = GlobalVar.EnableEncrypt ? Destiny.Framework.EncryptHelper.AESDecrypt(battleInfoData, LocalCache.EncryptKey, LocalCache.EncryptIV) : battleInfoData;

        var battleInfo = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.BattleInfo>(buff);


        GameEvent ge = new GameEvent();
        ge.addArgs(battleInfo);

        // Listeners run before CurrentBattleID is updated below, so during NotifyAll they still
        // see the previous battle's ID.
        Destiny.Game.MessageHelper.NotifyAll(msg, ge);

        //---记录本地副本ID
        LocalCache.CurrentBattleID = battleInfo.UniqueID;
    }

    /// <summary>
    /// 建造
    /// </summary>
    /// <param name="msg"></param>
    public static void GuildPointBuild(Destiny.Framework.Message msg)
    {
        var buildCount = Destiny.Framework.CollectionHelper.Get(msg.Int, 0);


        // The reply's build count replaces the cached daily value instead of being added to it,
        // and the event carries no arguments.
        LocalCache.Gamer.GuildData.DailyPointBuildNumber = buildCount;

        GameEvent e = new GameEvent();

        Destiny.Game.MessageHelper.NotifyAll(msg, e);
    }

    public static void GuildPointDisplayQuery(Destiny.Framework.Message msg)
    {
        var display = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.GuildPointSimpleDisplay>>(Destiny.Framework.CollectionHelper.Get(msg.Obj, 0));

        GameEvent e = new GameEvent();
        e.addArgs(display);

        Destiny.Game.MessageHelper.NotifyAll(msg, e);
    }

    public static void GuildPointDefenderSet(Destiny.Framework.Message msg)
    {
        // Writes to the display cached by GuildPointQuery, so that reply must have arrived before
        // this one.
        LocalCache.CurrentGuildPointDisplay.HasSetDefender = true;

        UIManager.ShowMessage(TranslationHelper.Translate("Msg_SettingSuccess"), false);


        GameEvent e = new GameEvent();

        Destiny.Game.MessageHelper.NotifyAll(msg, e);
    }


    /// <summary>
    /// 重置次数
    /// </summary>
    /// <param name="msg"></param>
    public static void GuildPointTimesRenew(Destiny.Framework.Message msg)
    {
        var attackNumber = Destiny.Framework.CollectionHelper.Get(msg.Int, 0);
        // Index 0 is the daily attack number and index 1 the daily attack buy number, and both
        // overwrite the cached values as sent.
        var buyNumber = Destiny.Framework.CollectionHelper.Get(msg.Int, 1);


        LocalCache.Gamer.GuildData.DailyPointAttackNumber = attackNumber;
        LocalCache.Gamer.GuildData.DailyPointAttackBuyNumber = buyNumber;

        GameEvent e = new GameEvent();

        Destiny.Game.MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// 查询自己所在军团炸塔
    /// </summary>
    /// <param name="msg"></param>
    public static void GuildPointQuerySelf(Destiny.Framework.Message msg)
    {
        List<Destiny.Game.GuildPointDisplay> displayList = Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.GuildPointDisplay>>(Destiny.Framework.CollectionHelper.Get(msg.Obj, 0));

        Destiny.Game.GuildPointDisplay value = null;
        if(displayList.Count > 0)
        {
            // Picks the entry owned by the player's guild, and Find returns null when none
            // matches.
            value = displayList.Find(t => t.OwnGuildID == LocalCache.Gamer.GuildData.GuildID);
        }
        if (value != null)
        {
            // The cached data is replaced only if nothing is cached, the cached guild list is
            // empty, or the new entry lists more guilds. With 3 guilds cached and 5 received it is
            // replaced; with 3 cached and 2 received it is kept.
            if (LocalCache.Gamer.GuildPointData == null || LocalCache.Gamer.GuildPointData.GuildDisplayList.Count == 0 || LocalCache.Gamer.GuildPointData.GuildDisplayList.Count < value.GuildDisplayList.Count)
            {
                LocalCache.Gamer.GuildPointData = value;
            }
        }

        GameEvent e = new GameEvent();
        // The event carries the full received list, not just the player's entry.
        e.addArgs(displayList);

        Destiny.Game.MessageHelper.NotifyAll(msg, e);
    }

    /// <summary>
    /// 实时  进攻方信息  防守方信息  之前声望  
    /// </summary>
    /// <param name="msg"></param>
    public static void GuildPointBattleRepChange(Destiny.Framework.Message msg)
    {
        var attackerGuildDisplay = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.GuildPointGuildDisplay>(Destiny.Framework.CollectionHelper.Get(msg.Obj, 0));
        var defenderGuildDisplay = Destiny.Framework.SerializationHelper.Deserialize<Destiny.Game.GuildPointGuildDisplay>(Destiny.Framework.CollectionHelper.Get(msg.Obj, 1));
        // The previous reputation is read from the double list, and the event's argument order is
        // attacker, defender, previous reputation.
        var prevReputation = Destiny.Framework.CollectionHelper.Get(msg.Dbl, 0);

        GameEvent e = new GameEvent();
        e.addArgs(attackerGuildDisplay);
        e.addArgs(defenderGuildDisplay);
        e.addArgs(prevReputation);

       Destiny.Game.MessageHelper.NotifyAll(msg, e);
    }
}
