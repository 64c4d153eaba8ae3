/*
 * Keeps the client's arena state in LocalCache in step with server arena messages, then broadcasts
 * each message, often with a GameEvent carrying derived values. ArenaQuery loads the full state,
 * and the later handlers patch parts of it in place: ranks after a challenge, cooldown, purchased
 * challenge counts, the defence lineup, buffs and best ranks. Several handlers change ArenaData
 * and ArenaShadowData in place, and some of them check for null before doing so.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;

public static class ArenaDispatcher
{
    public static void ArenaQuery(Message msg)
    {
        // Obj slots 0 to 2 are read unconditionally: the gamer arena data, the gamer's own shadow
        // entry and the opponent display list.
        GamerArenaData arenaData = SerializationHelper.Deserialize<GamerArenaData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        ArenaGamerData shadowData = SerializationHelper.Deserialize<ArenaGamerData>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        List<ArenaGamerDisplay> displayList = SerializationHelper.Deserialize<List<ArenaGamerDisplay>>(CollectionHelper.Get<byte[]>(msg.Obj, 2));

        LocalCache.Gamer.ArenaData = arenaData;
        LocalCache.Gamer.ArenaShadowData = shadowData;
        LocalCache.Gamer.ArenaOpponentDisplayList = displayList;

        // These trailing fields are optional. A fourth Obj entry, a string and a bool are applied
        // only when the message carries them, so a shorter payload leaves the previous ExtraData
        // values untouched.
        if (msg.Obj.Count > 3)
        {
          ArenaGroupTheme groupTheme = SerializationHelper.Deserialize<ArenaGroupTheme>(CollectionHelper.Get<byte[]>(msg.Obj, 3));
          LocalCache.Gamer.ExtraData.ArenaGroupTheme = groupTheme;
        }

        if (msg.Str.Count > 0)
        {
          string groupName = CollectionHelper.Get<string>(msg.Str, 0);
          LocalCache.Gamer.ExtraData.ArenaGroupName = groupName;
        }

        if (msg.Bool.Count > 0)
        {
          bool arenaKingsGroupOpen = CollectionHelper.Get<bool>(msg.Bool, 0);
          LocalCache.Gamer.ExtraData.ArenaKingsGroupOpen = arenaKingsGroupOpen;
        }

        MessageHelper.NotifyAll(msg);
    }

    public static void ArenaQueryRank(Message msg)
    {
        int rankType = CollectionHelper.Get<int>(msg.Int, 0);
        List<ArenaGamerDisplay> arenaRank = SerializationHelper.Deserialize<List<ArenaGamerDisplay>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        ArenaGamerDisplay gamerDisplay = SerializationHelper.Deserialize<ArenaGamerDisplay>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

        // Renew is given the rank type as key together with the new list, so each rank type has
        // its own entry. The type is forwarded so listeners know which ranking changed.
        CollectionHelper.Renew(LocalCache.ArenaRankTable, rankType, arenaRank);
        LocalCache.Gamer.ArenaShadowDisplay = gamerDisplay;

        GameEvent evt = new GameEvent();
        evt.addArgs(rankType);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void ArenaBeChallenged(Message msg)
    {
        int newRank = CollectionHelper.Get<int>(msg.Int, 0);
        ArenaChallengeHistory history = SerializationHelper.Deserialize<ArenaChallengeHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // oldRank defaults to newRank, so with no cached shadow data listeners see an unchanged
        // rank. For example, a new rank of 15 gives an old rank of 15.
        int oldRank = newRank;
        ArenaGamerData shadowData = LocalCache.Gamer.ArenaShadowData;
        if (shadowData != null)
        {
            oldRank = shadowData.Rank;
            // PreviousRank must be copied before Rank is overwritten, or both fields would end up
            // holding the new value.
            shadowData.PreviousRank = shadowData.Rank;
            shadowData.Rank = newRank;
        }
        ArenaGamerDisplay shadowDisplay = LocalCache.Gamer.ArenaShadowDisplay;
        if (shadowDisplay != null)
        {
            // The display entry gets the same shift of Rank into PreviousRank.
            shadowDisplay.PreviousRank = shadowDisplay.Rank;
            shadowDisplay.Rank = newRank;
        }

        GameEvent evt = new GameEvent();
        evt.addArgs(oldRank);
        evt.addArgs(newRank);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void ArenaChallenge(Message msg)
    {
        byte[] rawBattle = CollectionHelper.Get<byte[]>(msg.Obj, 0);
        byte[] battleBytes = rawBattle;
        // When encryption is on, both blobs are AES-decrypted with the same two LocalCache values
        // before they are deserialized. Otherwise the raw bytes are deserialized directly.
        if(GlobalVar.EnableEncrypt)
        {
           battleBytes = EncryptHelper.AESDecrypt(rawBattle, LocalCache.EIXU_wno, LocalCache.MOE_howyCT);
        }
        BattleInfo battleInfo = SerializationHelper.Deserialize<BattleInfo>(battleBytes);

        byte[] rawArena = CollectionHelper.Get<byte[]>(msg.Obj, 1);
        byte[] arenaBytes = rawArena;
        if(GlobalVar.EnableEncrypt)
        {
           arenaBytes = EncryptHelper.AESDecrypt(rawArena, LocalCache.EIXU_wno, LocalCache.MOE_howyCT);
        }
        GamerArenaData arenaData = SerializationHelper.Deserialize<GamerArenaData>(arenaBytes);

        // Only the arena data is cached. The battle info goes to listeners as the only event
        // argument.
        LocalCache.Gamer.ArenaData = arenaData;

        GameEvent evt = new GameEvent();
        evt.addArgs(battleInfo);
        MessageHelper.NotifyAll(msg, evt);
    }

    public static void ArenaFinishChallenge(Message msg)
    {
        ArenaGamerData selfShadowData = SerializationHelper.Deserialize<ArenaGamerData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        List<ArenaGamerDisplay> displayList = SerializationHelper.Deserialize<List<ArenaGamerDisplay>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        ArenaChallengeHistory history = SerializationHelper.Deserialize<ArenaChallengeHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 2));
        int changedRank = CollectionHelper.Get<int>(msg.Int, 0);
        int oldRank = CollectionHelper.Get<int>(msg.Int, 1);
        int dailyWinTimes = CollectionHelper.Get<int>(msg.Int, 2);
        int dailyLoseTimes = CollectionHelper.Get<int>(msg.Int, 3);
       
        // A missing shadow entry ends the handler before anything is cached or broadcast, so
        // listeners get no notification.
        if (selfShadowData == null)
        {
            return;
        }

        GameEvent evt = new GameEvent();
        ArenaGamerData originalShadowData = LocalCache.Gamer.ArenaShadowData;
        // Without previous shadow data no arguments are added, so listeners receive an empty
        // event.
        if (originalShadowData != null)
        {
            int oldRankCmp = 0, newRank = 0;
            // For group 1 the king-group best ranks are compared, and for any other group the
            // normal best ranks. The group of the previously cached data decides which field is
            // used.
            if (originalShadowData.GroupID == 1)
            {
                oldRankCmp = originalShadowData.BestKingGroupRank;
                newRank = selfShadowData.BestKingGroupRank;
            }
            else
            {
                oldRankCmp = originalShadowData.BestRank;
                newRank = selfShadowData.BestRank;
            }
            // The first argument is the gain in best rank. For example, old 20 and new 12 give 8,
            // which is positive when the rank number drops.
            evt.addArgs(oldRankCmp - newRank);
            evt.addArgs(selfShadowData.GroupID);
            evt.addArgs(newRank);
            evt.addArgs(changedRank);
            evt.addArgs(selfShadowData);
        }

        // The cache is replaced only after the comparison above, because that comparison needs the
        // old shadow data.
        LocalCache.Gamer.ArenaShadowData = selfShadowData;
        LocalCache.Gamer.ArenaOpponentDisplayList = displayList;
        LocalCache.Gamer.ArenaData.DailyWinTimes = dailyWinTimes;
        LocalCache.Gamer.ArenaData.DailyLoseTimes = dailyLoseTimes;

        MessageHelper.NotifyAll(msg, evt);
    }

    public static void ArenaCleanCooldown(Message msg)
    {
        // MinValue is earlier than any real time, so this clears the stored challenge cooldown.
        LocalCache.Gamer.ArenaData.NextChallengeTime = DateTime.MinValue;
        MessageHelper.NotifyAll(msg);
    }

    public static void ArenaReset(Message msg)
    {
        int times = CollectionHelper.Get<int>(msg.Int, 0);
        int cost = CollectionHelper.Get<int>(msg.Int, 1);

        // The Int values are read first, but nothing is changed or sent while arena data has not
        // been loaded.
        if (LocalCache.Gamer.ArenaData == null)
        {
            return;
        }

        LocalCache.Gamer.ArenaData.DailyBuyTimes = times;
        LocalCache.Gamer.ArenaData.DailyChallengeTimes = cost;
        LocalCache.Gamer.ArenaData.NextChallengeTime = DateTime.MinValue;

        MessageHelper.NotifyAll(msg);

        // A second, locally built DepositGain message follows the reset notification. Its event
        // carries, in this order, the value type, the maximum challenge count from ArenaHelper, an
        // empty item list and an unknown deposit type.
        Message deposit_msg = new Message(GameLogType.DepositGain, 0);

        GameEvent deposit_evt = new GameEvent();
        deposit_evt.addArgs(GameValueType.ChallengeTimes);
        deposit_evt.addArgs(ArenaHelper.GetArenaMaxChallengeTimes());
        deposit_evt.addArgs(new List<Item>());
        deposit_evt.addArgs(DepositType.Unknown);

        MessageHelper.NotifyAll(deposit_msg, deposit_evt);
    }

    public static void ArenaDefenceChange(Message msg)
    {
        BattleGamer bg = SerializationHelper.Deserialize<BattleGamer>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // The defence lineup is replaced on the cached shadow data object in place.
        LocalCache.Gamer.ArenaShadowData.BattleGamer = bg;

        MessageHelper.NotifyAll(msg);
    }

    public static void ArenaBuffRenew(Message msg)
    {
        List<ArenaBuff> buffList = SerializationHelper.Deserialize<List<ArenaBuff>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

      // Buffs are cached only if arena data exists, but the message is broadcast either way.
      if (LocalCache.Gamer.ArenaData!=null)
			{
				LocalCache.Gamer.ArenaData.BuffList = buffList;
			}
      GameEvent evt = new  GameEvent();
      // The maximum buff count is optional. Without an Int entry the event is sent with no
      // arguments.
      if (msg.Int.Count >0 )
			{
				int arenaMaxBuffNum = CollectionHelper.Get<int>(msg.Int, 0);
				evt.addArgs(arenaMaxBuffNum);
			}
      MessageHelper.NotifyAll(msg,evt);
    }
    public static void ArenaGamerBestRankRenew(Message msg)
    {
        bool changeKingGroupRank = CollectionHelper.Get<bool>(msg.Bool, 0);
        int bestRank = CollectionHelper.Get<int>(msg.Int, 0);
     
        if (LocalCache.Gamer.ArenaData != null)
        {
            // The bool decides which best-rank field receives the value: true sets the king-group
            // field and false the normal-group field.
            if (changeKingGroupRank)
            {
                LocalCache.Gamer.ArenaData.BestKingsGroupRank = bestRank;
            }
            else
            {
                LocalCache.Gamer.ArenaData.BestNormalGroupRank = bestRank;
            }
        }   
        GameEvent evt = new GameEvent();
        MessageHelper.NotifyAll(msg, evt);
    }
	

}
