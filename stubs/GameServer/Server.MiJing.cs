// The mijing's requests: the secret-land slots and the mijing crawl.
using System;
using System.Collections.Generic;
using System.Globalization;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleMiJing(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null)
                return;
            Message message;
            switch (request.Type)
            {
                case (int)GameRequestType.MiJingQuery:
                    // MiJingDispatcher.MiJingQuery: the activities, then the gamer's mijing data.
                    message = Reply(GameLogType.MiJingQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingList));
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingData));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.QueryMultipleMiJingList:
                    // MiJingDispatcher.MiJingMultipleQuery: the present list, then the reservations (none kept).
                    message = Reply(GameLogType.MiJingMultipleQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingDisplayList));
                    message.Obj.Add(SerializationHelper.Serialize(new List<MiJingDisplay>()));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingSingleEnter:
                    // The gamer goes alone into the mijing, at its first room, with the heroes of its formation (after the
                    // mijing's ID): MiJingDispatcher.MiJingEnter reads the mijing.
                    int miJingID = int.Parse(Var(request, 1));
                    MiJingSlotInfo slot = account.MiJingData.SlotList.Find(s => s.MiJingActivity != null && s.MiJingActivity.MiJingID == miJingID);
                    if (slot == null || !State.MiJingRoomList.TryGetValue(miJingID, out List<int> rooms))
                    {
                        replies.Add(Fail(GameExceptionType.MiJingNotFound));
                        break;
                    }
                    MiJing single = NewMiJing(miJingID, slot.MiJingActivity.UniqueID, MiJingMode.Single, rooms);
                    single.TryTimes = slot.TryTimes;
                    single.MaxTryTimes = State.GlobalVar[28];
                    JoinMiJing(account, single, Var(request, 2), replies);
                    break;
                case (int)GameRequestType.MiJingUseKey:
                    // The key goes from the bag and opens the closed slot on the key's mijing: the slots renewed, then the use.
                    int keyID = int.Parse(Var(request, 1));
                    int order = int.Parse(Var(request, 2));
                    MiJingSlotInfo closed = account.MiJingData.SlotList.Find(s => s.Order == order && s.Status == MiJingDoorInfoStatus.Close);
                    if (closed == null || !State.MiJingKeys.TryGetValue(keyID, out int keyMiJingID) || account.Items.Find(i => i.ItemID == keyID) == null)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingNotFound));
                        break;
                    }
                    closed.Status = MiJingDoorInfoStatus.Open;
                    closed.StartTime = DateTime.Now;
                    closed.MiJingActivity = new MiJingActivity { MiJingID = keyMiJingID, UniqueID = Guid.NewGuid(), IsFromKey = true };
                    replies.Add(DepositPay(account, DepositType.UseItem, GameValueType.Unknown, 0, new List<Item> { new Item(keyID, 1) }));
                    message = Reply(GameLogType.MiJingSlotDataRenew);
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingData.SlotList));
                    replies.Add(message);
                    replies.Add(Reply(GameLogType.MiJingUseKey));
                    break;
                case (int)GameRequestType.QueryMiJingTopLadderList:
                    // The ladders' leaders of the mijings asked (IDs joined by ';'), each with the gamer's own entry (an empty
                    // one when the gamer is not among them: MijingResultContent makes it from the best record), then the
                    // gamer's best records, which MiJingRankContent shows once they come.
                    List<string> asked = new List<string>(Var(request, 1).Split(';'));
                    message = Reply(GameLogType.MiJingTopLadderList);
                    message.Obj.Add(SerializationHelper.Serialize(State.MiJingLadderList.FindAll(l => asked.Contains(l.MiJingID.ToString())).ConvertAll(l =>
                        new MiJingLadderTopDisplay { MiJingID = l.MiJingID, TopGamerList = l.TopGamerList,
                            SelfLadder = l.TopGamerList.Find(g => g.Key.ToString() == account.GamerID) ?? new MiJingLadder() })));
                    replies.Add(message);
                    message = Reply(GameLogType.MiJingBestRecordQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingData.BestRecordList));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.ForgeTreasureKey:
                    // Five keys of one kind become the treasure key asked: the keys paid, the treasure key gained, then the
                    // forge (its key, the forges of the day).
                    int treasureKeyID = int.Parse(Var(request, 1));
                    int materialID = int.Parse(Var(request, 2));
                    if (account.Items.Find(i => i.ItemID == materialID && i.Number >= 5) == null)
                    {
                        replies.Add(Fail(GameExceptionType.ItemNotEnough));
                        break;
                    }
                    replies.Add(DepositPay(account, DepositType.MiJingForgeKey, GameValueType.Unknown, 0, new List<Item> { new Item(materialID, 5) }));
                    replies.Add(DepositGain(account, DepositType.MiJingForgeKey, GameValueType.Unknown, 0, new List<Item> { new Item(treasureKeyID, 1) }));
                    account.MiJingData.DailyForgeTreasureKeyTimes++;
                    message = Reply(GameLogType.MiJingKeyForge);
                    message.Obj.Add(SerializationHelper.Serialize(new Item(treasureKeyID, 1)));
                    message.AddInt(account.MiJingData.DailyForgeTreasureKeyTimes);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingDetailQuery:
                    // MiJingDispatcher.MiJingDetailQuery: the running mijing, then the gamer's mijing data; none running, none.
                    if (account.MiJing == null)
                    {
                        replies.Add(Reply(GameLogType.GamerHasNoMiJing));
                        break;
                    }
                    message = Reply(GameLogType.MiJingDetailQuery);
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJing));
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingData));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingMultipleEnter:
                    // The gamer joins the team's running mijing that the display names (its unique ID after the formation's
                    // four).
                    Account leader = State.Accounts.Find(a => a.MiJing != null && a.MiJing.UniqueID.ToString() == Var(request, 5));
                    if (leader == null)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingNotFound));
                        break;
                    }
                    JoinMiJing(account, leader.MiJing, Var(request, 1), replies);
                    break;
                case (int)GameRequestType.MiJingGuildBossEnter:
                    // The gamer goes into its guild's boss mijing of the ID (after the formation's four), at its first room:
                    // the one another member of its guild runs, or a new one.
                    int bossMiJingID = int.Parse(Var(request, 5));
                    Account guildMember = State.Accounts.Find(a => a != account && a.MiJing != null && a.MiJing.Mode == MiJingMode.GuildBoss
                        && a.MiJing.MiJingID == bossMiJingID && a.GuildData.GuildID == account.GuildData.GuildID);
                    List<int> bossRooms = null;
                    if (guildMember == null && !State.MiJingRoomList.TryGetValue(bossMiJingID, out bossRooms))
                    {
                        replies.Add(Fail(GameExceptionType.MiJingNotFound));
                        break;
                    }
                    JoinMiJing(account, guildMember != null ? guildMember.MiJing : NewMiJing(bossMiJingID, Guid.NewGuid(), MiJingMode.GuildBoss, bossRooms), Var(request, 1), replies);
                    break;
                case (int)GameRequestType.MiJingMove:
                    MiJingMove(account, double.Parse(Var(request, 2), CultureInfo.InvariantCulture), double.Parse(Var(request, 3), CultureInfo.InvariantCulture));
                    break;
                case (int)GameRequestType.MiJingTriggerEvent:
                    // The gamer sets off an event of its room, by its tag: a chest drops its items, an open door takes it to
                    // the door's next room (MiJingDispatcher.MiJingEnterRoom reads who, the room, whether from a battle).
                    MiJingGamer trigger = account.MiJing == null ? null : account.MiJing.GamerList.Find(g => g.GamerID.ToString() == account.GamerID);
                    MiJingRoom room = trigger == null ? null : account.MiJing.RoomList.Find(r => r.RoomID == int.Parse(Var(request, 2)));
                    MiJingMonster monster = room == null ? null : room.MonsterList.Find(m => m.Tag == Var(request, 3));
                    if (monster != null)
                    {
                        // A monster: the gamer, with its heroes, is its challenger (MiJingDispatcher.MiJingBattleMemberChange).
                        MiJingChallangeGamer challenger = new MiJingChallangeGamer { GamerID = trigger.GamerID, JoinTime = DateTime.Now };
                        monster.Status = MiJingMonsterStatus.Waiting;
                        monster.ChallengeList.Add(challenger);
                        monster.HeroList = trigger.HeroList.ConvertAll(h => new MiJingChallengeHero { GamerID = trigger.GamerID, HeroID = h.HeroID });
                        replies.Add(MiJingBattleMemberChange(monster, true, SerializationHelper.Serialize(challenger)));
                        break;
                    }
                    MiJingChest chest = room == null ? null : room.ChestList.Find(c => c.Tag == Var(request, 3) && !c.PickedGamerList.Contains(trigger.GamerID));
                    if (chest != null)
                    {
                        // A chest: the gamer gains its drop group's items and is one who picked it
                        // (MiJingDispatcher.MiJingPickChest reads the room, the tag, the items, the values).
                        List<Item> drops = State.ItemDropGroups.GetValueOrDefault(chest.ItemDropGroupID, new List<Item>());
                        chest.PickedGamerList.Add(trigger.GamerID);
                        replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.Unknown, 0, drops));
                        message = Reply(GameLogType.MiJingPickChest);
                        message.AddInt(room.RoomID);
                        message.AddString(chest.Tag);
                        message.Obj.Add(SerializationHelper.Serialize(drops));
                        message.Obj.Add(SerializationHelper.Serialize(chest.GameValueList));
                        replies.Add(message);
                        break;
                    }
                    MiJingDoor door = room == null ? null : room.DoorList.Find(d => d.Tag == Var(request, 3));
                    if (door == null || !door.IsOpen)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingNotFound));
                        break;
                    }
                    replies.Add(MiJingEnterRoom(account, trigger, door.NextRoomID));
                    break;
                case (int)GameRequestType.MiJingEnterMonsterBattle:
                    // The challenger fights the monster's battle with the heroes of its formation (MiJingDispatcher.MiJingBattleEnter).
                    MiJingGamer fighter = account.MiJing == null ? null : account.MiJing.GamerList.Find(g => g.GamerID.ToString() == account.GamerID);
                    MiJingMonster fought = fighter == null ? null : account.MiJing.RoomList.Find(r => r.RoomID == fighter.RoomID).MonsterList.Find(m => m.Tag == Var(request, 2));
                    if (fought == null)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingNotFound));
                        break;
                    }
                    fought.Status = MiJingMonsterStatus.Fighting;
                    BattleGroupInfo challengers = BattleGroup(account, 1, string.Join(",", fought.HeroList.ConvertAll(h => h.HeroID)));
                    var crawlBattle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.MiJingBattle, BattleID = fought.BattleID, GroupList = { challengers } };
                    crawlBattle.Var.MiJingMonsterTag = fought.Tag;
                    crawlBattle.Var.MiJingRoomID = fighter.RoomID;
                    account.MiJingBattle = crawlBattle;
                    EnterBattle(account, crawlBattle, GameLogType.MiJingBattleEnter, replies);
                    break;
                case (int)GameRequestType.FinishBattle:
                    // The result itself is taken in Server.Battle.cs; a won crawl battle beats its monster.
                    BattleResult result = request.ObjectTable[1].Deserialize<BattleResult>();
                    if (account.MiJingBattle == null || result.BattleID != account.MiJingBattle.UniqueID)
                        break;
                    if (result.Status == BattleResultStatus.Win)
                        MiJingMonsterBeaten(account, account.MiJingBattle.Var.MiJingMonsterTag, replies);
                    account.MiJingBattle = null;
                    break;
                case (int)GameRequestType.MiJingCalculate:
                    // MiJingDispatcher.MiJingMemberCalculated: the gamer, its scores as MijingResultContent.SetScoreData shows
                    // them (the crawl's score, no time or difficulty score, the final score, the best score, no experience or
                    // energy, the best score's difficulty), whether a record, its records. A score above the best record is
                    // the new best record (MiJingBestRecordRenew).
                    MiJingGamer scored = account.MiJing == null ? null : account.MiJing.GamerList.Find(g => g.GamerID.ToString() == account.GamerID);
                    if (scored == null)
                        break;
                    MiJingBestRecord best = account.MiJingData.BestRecordList.Find(r => r.MiJingID == account.MiJing.MiJingID);
                    scored.HasCalculated = true;
                    scored.FinalScore = scored.Score;
                    scored.NewRecord = scored.Score > (best == null ? 0 : best.Score);
                    scored.ScoreRecordList.Add(new MiJingMemberScoreRecord { Difficulty = account.MiJing.Difficulty, Score = scored.Score });
                    if (scored.NewRecord)
                    {
                        account.MiJingData.BestRecordList.Remove(best);
                        best = new MiJingBestRecord { MiJingID = account.MiJing.MiJingID, DifficultyLevel = account.MiJing.Difficulty, Score = scored.Score };
                        account.MiJingData.BestRecordList.Add(best);
                        message = Reply(GameLogType.MiJingBestRecordRenew);
                        message.Obj.Add(SerializationHelper.Serialize(best));
                        replies.Add(message);
                    }
                    message = Reply(GameLogType.MiJingMemberCalculated);
                    message.AddString(account.GamerID);
                    foreach (int value in new[] { scored.Score, 0, 0, scored.FinalScore, best == null ? 0 : best.Score, 0, 0, 0, best == null ? 0 : best.DifficultyLevel })
                        message.AddInt(value);
                    message.AddBool(scored.NewRecord);
                    message.Obj.Add(SerializationHelper.Serialize(scored.ScoreRecordList));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingPickCard:
                    // The scored gamer turns one of its cards: its item is gained (MiJingDispatcher.MiJingMemberPickCard reads
                    // who, the score used, the card, whether paid).
                    MiJingGamer picker = account.MiJing == null ? null : account.MiJing.GamerList.Find(g => g.GamerID.ToString() == account.GamerID);
                    MiJingCard card = picker == null || picker.HasPickedCard ? null : picker.CardList.Find(c => c.Index == int.Parse(Var(request, 2)));
                    if (card == null)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingNotFound));
                        break;
                    }
                    picker.HasPickedCard = true;
                    replies.Add(DepositGain(account, DepositType.MiJingLeave, GameValueType.Unknown, 0, new List<Item> { card.Item }));
                    message = Reply(GameLogType.MiJingMemberPickCard);
                    message.AddString(account.GamerID);
                    message.AddInt(picker.UseScore);
                    message.Obj.Add(SerializationHelper.Serialize(card));
                    message.AddBool(false);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingLeaveBattleGamer:
                    // The gamer leaves the monster's challengers with its heroes; none left, the monster waits no more.
                    MiJingGamer leaving = MiJingMember(account);
                    MiJingMonster left = MiJingRoomMonster(account, leaving, Var(request, 2));
                    if (left == null)
                        break;
                    left.ChallengeList.RemoveAll(c => c.GamerID == leaving.GamerID);
                    left.HeroList.RemoveAll(h => h.GamerID == leaving.GamerID);
                    if (left.ChallengeList.Count == 0)
                        left.Status = MiJingMonsterStatus.None;
                    replies.Add(MiJingBattleMemberChange(left, false, SerializationHelper.Serialize(leaving.GamerID)));
                    break;
                case (int)GameRequestType.MiJingSetBattleFormation:
                    // A challenger's hero goes into or out of the monster's formation (after the tag, the gamer, the hero,
                    // whether in): MiJingDispatcher.MijingMonsterFormationRenew reads the tag and the formation.
                    MiJingGamer setter = MiJingMember(account);
                    MiJingMonster formed = MiJingRoomMonster(account, setter, Var(request, 2));
                    if (formed == null)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingMonsterNotFound));
                        break;
                    }
                    Guid heroGamerID = new Guid(Var(request, 3));
                    int formedHeroID = int.Parse(Var(request, 4));
                    formed.HeroList.RemoveAll(h => h.GamerID == heroGamerID && h.HeroID == formedHeroID);
                    if (bool.Parse(Var(request, 5)))
                        formed.HeroList.Add(new MiJingChallengeHero { GamerID = heroGamerID, HeroID = formedHeroID });
                    message = Reply(GameLogType.MiJingMonsterFormationRenew);
                    message.AddString(formed.Tag);
                    message.Obj.Add(SerializationHelper.Serialize(formed.HeroList));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingChangeLeaderHero:
                    // The hero asked leads the gamer's heroes, the one the crawl shows walking.
                    MiJingGamer led = MiJingMember(account);
                    HPHero leaderHero = led == null ? null : led.HeroList.Find(h => h.HeroID == int.Parse(Var(request, 2)));
                    if (leaderHero == null)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingMemberNotFound));
                        break;
                    }
                    led.HeroList.Remove(leaderHero);
                    led.HeroList.Insert(0, leaderHero);
                    replies.Add(MiJingHeroHPChange(led));
                    break;
                case (int)GameRequestType.MiJingHealHero:
                    // The hurt heroes alive are healed for the heal's money (GlobalVar.MiJingHealCost, the global value 34).
                    MiJingGamer healed = MiJingMember(account);
                    if (healed == null || !healed.HeroList.Exists(h => h.HPRatio > 0 && h.HPRatio < 1))
                    {
                        replies.Add(Fail(GameExceptionType.MiJingMemberNoNeedHeal));
                        break;
                    }
                    if (!PayValue(account, GameValueType.Money, State.GlobalVar[34], replies))
                        break;
                    healed.HeroList.FindAll(h => h.HPRatio > 0).ForEach(h => h.HPRatio = 1);
                    replies.Add(MiJingHeroHPChange(healed));
                    break;
                case (int)GameRequestType.MiJingRedropCard:
                    // The gamer's turned cards are dealt again (MiJingDispatcher.MiJingCardRedrop: the cards, the redrops made).
                    MiJingGamer redropper = MiJingMember(account);
                    if (redropper != null)
                        RedropCards(account, redropper.CardList, ref redropper.RedropCardTimes, GameLogType.MiJingCardRedrop, replies);
                    break;
                case (int)GameRequestType.RedropAutoMiJingCard:
                    // The same for the auto run's turned cards (MiJingDispatcher.MiJingAutoCardRedrop).
                    AutoMiJingData auto = account.MiJingData.AutoMiJingData;
                    RedropCards(account, auto.CardList, ref auto.RedropTimes, GameLogType.MiJingAutoCardRedrop, replies);
                    break;
                case (int)GameRequestType.PickAutoMiJingCard:
                    // The auto run's card of the index is turned for its price, the run's score or diamonds: it shows the first
                    // item of its drop group, which is gained (MiJingDispatcher.MiJingMemberPickCardAuto: the card, whether
                    // diamonds paid; the client counts the score used).
                    AutoMiJingData run = account.MiJingData.AutoMiJingData;
                    MiJingCard turned = run.CardList.Find(c => c.Index == int.Parse(Var(request, 1)));
                    if (turned == null || turned.HasOpen || !State.ItemDropGroups.TryGetValue(turned.DropGroupID, out List<Item> cardDrops))
                    {
                        replies.Add(Fail(GameExceptionType.MiJingCardNotFound));
                        break;
                    }
                    bool useRMB = turned.CostType == GameValueType.RMB;
                    if (!useRMB && run.TotalScore - run.UsedScore < turned.CostValue)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingScoreNotEnough));
                        break;
                    }
                    if (useRMB && !PayValue(account, GameValueType.RMB, turned.CostValue, replies))
                        break;
                    if (!useRMB)
                        run.UsedScore += turned.CostValue;
                    run.HasPickedRMBCard |= useRMB;
                    turned.Item = cardDrops[0];
                    replies.Add(DepositGain(account, DepositType.MiJingLeave, GameValueType.Unknown, 0, new List<Item> { turned.Item }));
                    message = Reply(GameLogType.MiJingMemberPickCardAuto);
                    message.Obj.Add(SerializationHelper.Serialize(turned));
                    message.AddBool(useRMB);
                    replies.Add(message);
                    break;
                case (int)GameRequestType.GetAutoMiJingReward:
                    // The auto run ends, its cards' items gained as they were turned (MiJingDispatcher.MiJingAutoReward: no more
                    // items or values, the gamer's auto run, none now).
                    account.MiJingData.AutoMiJingData = new AutoMiJingData();
                    message = Reply(GameLogType.MiJingAutoReward);
                    message.Obj.Add(SerializationHelper.Serialize(new List<Item>()));
                    message.Obj.Add(SerializationHelper.Serialize(new List<GameValue>()));
                    message.Obj.Add(SerializationHelper.Serialize(account.MiJingData.AutoMiJingData));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingBuyShopItem:
                    // The gamer buys an item of the room's shop NPC (after the room, the NPC's tag, the item) for its price,
                    // once a buy of its stack: MiJingDispatcher.MiJingNPCBuyItem reads the room, the tag, the item sold.
                    MiJingRoom shopRoom = account.MiJing == null ? null : account.MiJing.RoomList.Find(r => r.RoomID == int.Parse(Var(request, 2)));
                    MiJingNPC shop = shopRoom == null ? null : shopRoom.NPCList.Find(n => n.Tag == Var(request, 3));
                    MiJingShopItem sold = shop == null ? null : shop.ShopItemList.Find(i => i.ItemID == int.Parse(Var(request, 4)));
                    if (sold == null || sold.BuyHistory.Count >= sold.MaxStackNumber)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingEventNotFound));
                        break;
                    }
                    if (!PayValue(account, sold.CostType, sold.CostValue, replies))
                        break;
                    sold.BuyHistory.Add(new Guid(account.GamerID));
                    replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.Unknown, 0, new List<Item> { new Item(sold.ItemID, sold.ItemNumber) }));
                    message = Reply(GameLogType.MiJingNPCBuyItem);
                    message.AddInt(shopRoom.RoomID);
                    message.AddString(shop.Tag);
                    message.Obj.Add(SerializationHelper.Serialize(sold));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingTransport:
                    // The gamer goes to a room of its mijing it has opened, picked on the map.
                    MiJingGamer traveller = MiJingMember(account);
                    MiJingRoom target = traveller == null ? null : account.MiJing.RoomList.Find(r => r.RoomID == int.Parse(Var(request, 2)));
                    if (target == null || !target.IsUnlock)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingRoomIsLocked));
                        break;
                    }
                    replies.Add(MiJingEnterRoom(account, traveller, target.RoomID));
                    break;
                case (int)GameRequestType.MiJingTryAgain:
                    // A single mijing is left to be tried again from its slot, one try more (MiJingDispatcher.MiJingTryAgain:
                    // the slot's activity, its tries, its records of the day).
                    MiJingSlotInfo tried = account.MiJing == null ? null : account.MiJingData.SlotList.Find(s => s.MiJingActivity != null && s.MiJingActivity.UniqueID == account.MiJing.UniqueID);
                    if (tried == null || account.MiJing.Mode != MiJingMode.Single)
                    {
                        replies.Add(Fail(GameExceptionType.MiJingTryAgainRequireSingle));
                        break;
                    }
                    tried.TryTimes++;
                    account.MiJing = null;
                    account.CurrentMiJingID = account.MiJingData.CurrentMiJingID = Guid.Empty;
                    message = Reply(GameLogType.MiJingTryAgain);
                    message.AddString(tried.MiJingActivity.UniqueID.ToString());
                    message.AddInt(tried.TryTimes);
                    message.Obj.Add(SerializationHelper.Serialize(tried.DailyRecordList));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.QueryMiJingInviteGamerList:
                    // The gamers the gamer may invite to its mijing: its friends, then its guild's members (MiJingDispatcher.MiJingInviteQuery).
                    message = Reply(GameLogType.MiJingInviteQuery);
                    message.Obj.Add(SerializationHelper.Serialize(InviteDisplays(a => account.Friends.Contains(new Guid(a.GamerID)))));
                    message.Obj.Add(SerializationHelper.Serialize(InviteDisplays(a => a != account && account.GuildData.GuildID != Guid.Empty && a.GuildData.GuildID == account.GuildData.GuildID)));
                    replies.Add(message);
                    break;
                case (int)GameRequestType.MiJingInvite:
                    // The gamer invites another (its ID before the mijing's): the invite is the mijing's (MiJingDispatcher.MiJingInviteRenew:
                    // the mijing, the invite); the one invited finds the mijing on its team tab and is told who invites it to which
                    // (MiJingDispatcher.MiJingInvite: the mijing's ID, its unique ID, the inviter's name).
                    Account invited = State.Accounts.Find(a => a.GamerID == Var(request, 1));
                    if (invited == null || account.MiJing == null || account.MiJing.InviteList.Exists(i => i.GamerID.ToString() == invited.GamerID))
                    {
                        replies.Add(Fail(invited == null || account.MiJing == null ? GameExceptionType.MiJingInviteTargetIsInvalid : GameExceptionType.MiJingAlreadyInviteTarget));
                        break;
                    }
                    MiJingInvite invite = new MiJingInvite { GamerID = new Guid(invited.GamerID), Status = MiJingApplyStatus.Apply };
                    account.MiJing.InviteList.Add(invite);
                    invited.MiJingDisplayList.Add(new MiJingDisplay { UniqueID = account.MiJing.UniqueID, MiJingID = account.MiJing.MiJingID, Mode = account.MiJing.Mode,
                        CreateGamerName = account.GamerName, CurrentNumber = account.MiJing.GamerList.Count, RemainSeconds = (int)(account.MiJing.EndDate - DateTime.Now).TotalSeconds });
                    message = Reply(GameLogType.MiJingInviteRenew);
                    message.AddString(account.MiJing.UniqueID.ToString());
                    message.Obj.Add(SerializationHelper.Serialize(invite));
                    replies.Add(message);
                    message = Reply(GameLogType.MiJingInvite);
                    message.AddInt(account.MiJing.MiJingID);
                    message.AddString(account.MiJing.UniqueID.ToString());
                    message.AddString(account.GamerName);
                    Push(invited, message);
                    break;
                case (int)GameRequestType.MiJingApplyInvite:
                    // The one invited answers the invite to the mijing of the unique ID; refused, the mijing goes from its team tab.
                    Guid invitingID = new Guid(Var(request, 1));
                    MiJingApplyStatus answer = Enum.Parse<MiJingApplyStatus>(Var(request, 2));
                    State.Accounts.FindAll(a => a.MiJing != null && a.MiJing.UniqueID == invitingID).ForEach(a =>
                        a.MiJing.InviteList.FindAll(i => i.GamerID.ToString() == account.GamerID).ForEach(i => i.Status = answer));
                    if (answer == MiJingApplyStatus.Refuse)
                        account.MiJingDisplayList.RemoveAll(d => d.UniqueID == invitingID);
                    break;
                case (int)GameRequestType.MiJingLeave:
                    // The gamer is out of its mijing: MiJingDispatcher.MijingLeave reads who left and whether a team member
                    // (a solo player is not: it stays in the list, flagged as left).
                    if (account.MiJing == null)
                        break;
                    account.MiJing = null;
                    account.CurrentMiJingID = Guid.Empty;
                    account.MiJingData.CurrentMiJingID = Guid.Empty;
                    message = Reply(GameLogType.MiJingLeave);
                    message.Obj.Add(SerializationHelper.Serialize(new Guid(account.GamerID)));
                    message.AddBool(false);
                    replies.Add(message);
                    break;
            }
        }

        // A mijing opened now for an hour, its rooms with the things the state gives them, its first room open.
        MiJing NewMiJing(int miJingID, Guid uniqueID, MiJingMode mode, List<int> rooms)
        {
            MiJing mijing = new MiJing { MiJingID = miJingID, UniqueID = uniqueID, Mode = mode, StartDate = DateTime.Now, EndDate = DateTime.Now.AddHours(1) };
            foreach (int roomID in rooms)
            {
                MiJingRoom room = SerializationHelper.Deserialize<MiJingRoom>(SerializationHelper.Serialize(State.MiJingRooms.GetValueOrDefault(roomID, new MiJingRoom { RoomID = roomID })));
                room.IsUnlock = roomID == rooms[0];
                mijing.RoomList.Add(room);
            }
            return mijing;
        }

        // The gamer goes into the mijing, at its first room, with the heroes of its formation: the members in it are told
        // (MiJingDispatcher.MiJingGamerEnter), the gamer gets the mijing (MiJingEnter).
        void JoinMiJing(Account account, MiJing mijing, string heroIDs, List<Message> replies)
        {
            MiJingGamer joined = EnteringGamer(account, heroIDs, mijing.RoomList[0].RoomID);
            Message message = Reply(GameLogType.MiJingGamerEnter);
            message.Obj.Add(SerializationHelper.Serialize(joined));
            State.Accounts.FindAll(a => a.MiJing == mijing).ForEach(a => Push(a, message));
            mijing.GamerList.Add(joined);
            account.MiJing = mijing;
            account.CurrentMiJingID = account.MiJingData.CurrentMiJingID = mijing.UniqueID;
            message = Reply(GameLogType.MiJingEnter);
            message.Obj.Add(SerializationHelper.Serialize(mijing));
            replies.Add(message);
        }

        // The gamer in a mijing, at the room given, with the heroes of its formation (their IDs joined by ','), at their
        // full health: the crawl shows the first of them walking.
        static MiJingGamer EnteringGamer(Account account, string heroIDs, int roomID)
        {
            MiJingGamer gamer = new MiJingGamer { GamerID = new Guid(account.GamerID), Name = account.GamerName, Level = account.Level, RoomID = roomID };
            foreach (Hero hero in account.Heroes.FindAll(h => Array.IndexOf(heroIDs.Split(','), h.HeroID.ToString()) >= 0))
            {
                gamer.HeroList.Add(new HPHero { HeroID = hero.HeroID, HPRatio = 1 });
                gamer.HeroDisplayList.Add(new HeroDisplay { HeroID = hero.HeroID, Level = hero.Level });
            }
            return gamer;
        }

        // The monster of the tag is beaten: its score is the gamer's (MiJingDispatcher.MiJingScoreRenew: who, the score), the
        // battle's result (MiJingBattleResult: the tag, the score gained and now held), and the monster,
        // gone from its room, is told to all in the mijing (MiJingMonsterChange: the tag, the gamer, the monster).
        void MiJingMonsterBeaten(Account account, string tag, List<Message> replies)
        {
            MiJingGamer winner = MiJingMember(account);
            MiJingMonster beaten = MiJingRoomMonster(account, winner, tag);
            if (beaten == null)
                return;
            winner.Score += beaten.Score;
            Message message = Reply(GameLogType.MiJingScoreRenew);
            message.Obj.Add(SerializationHelper.Serialize(winner.GamerID));
            message.AddInt(winner.Score);
            replies.Add(message);
            message = Reply(GameLogType.MiJingBattleResult);
            message.Obj.Add(SerializationHelper.Serialize(new MiJingBattleResult { MonsterTag = tag, GainScore = beaten.Score, RemainScore = winner.Score }));
            replies.Add(message);
            beaten.Status = MiJingMonsterStatus.None;
            beaten.HasRemoved = true;
            beaten.HPRatio = 0;
            beaten.ChallengeList.Clear();
            beaten.HeroList.Clear();
            message = Reply(GameLogType.MiJingMonsterChange);
            message.AddString(tag);
            message.Dbl.Add(0);
            message.Obj.Add(SerializationHelper.Serialize(beaten));
            replies.Add(message);
            State.Accounts.FindAll(a => a != account && a.MiJing == account.MiJing).ForEach(a => Push(a, message));
        }

        // The gamers that the test given picks, as an invite list shows them.
        List<GamerMiJingInviteDisplay> InviteDisplays(Predicate<Account> picked)
        {
            return State.Accounts.FindAll(picked).ConvertAll(a => new GamerMiJingInviteDisplay { GamerID = new Guid(a.GamerID), Name = a.GamerName,
                Avatar = a.Avatar, Level = a.Level, Fighting = a.Fighting, IsOnline = true });
        }

        // The cards turned are dealt again for the diamonds of the redrop after those made (CalculationSource's
        // MiJingRedropCardCost), each taking the next one's item, and counted; the renew given reads those cards and the
        // redrops made. None turned, or the diamonds too few, it is refused.
        void RedropCards(Account account, List<MiJingCard> cards, ref int redropsMade, GameLogType renew, List<Message> replies)
        {
            List<MiJingCard> dealt = cards.FindAll(c => c.Item != null);
            if (dealt.Count == 0)
            {
                replies.Add(Fail(GameExceptionType.MiJingNoCardNeedRedrop));
                return;
            }
            if (!PayValue(account, GameValueType.RMB, State.MiJingRedropCardCosts.GetValueOrDefault(redropsMade + 1), replies))
                return;
            Item first = dealt[0].Item;
            for (int i = 0; i < dealt.Count; i++)
                dealt[i].Item = i + 1 < dealt.Count ? dealt[i + 1].Item : first;
            redropsMade++;
            Message message = Reply(renew);
            message.Obj.Add(SerializationHelper.Serialize(dealt));
            message.AddInt(redropsMade);
            replies.Add(message);
        }

        // The gamer's member of its running mijing, null when none.
        static MiJingGamer MiJingMember(Account account)
        {
            return account.MiJing == null ? null : account.MiJing.GamerList.Find(g => g.GamerID.ToString() == account.GamerID);
        }

        // The monster of the tag in the member's room, null when none.
        static MiJingMonster MiJingRoomMonster(Account account, MiJingGamer member, string tag)
        {
            return member == null ? null : account.MiJing.RoomList.Find(r => r.RoomID == member.RoomID).MonsterList.Find(m => m.Tag == tag);
        }

        // MiJingDispatcher.MiJingBattleMemberChange: the monster's tag and status, whether a challenger came (its
        // challenger) or left (its gamer ID), the monster's formation.
        static Message MiJingBattleMemberChange(MiJingMonster monster, bool added, byte[] gamer)
        {
            Message message = Reply(GameLogType.MiJingBattleMemberChange);
            message.AddString(monster.Tag);
            message.AddInt((int)monster.Status);
            message.AddBool(added);
            message.Obj.Add(gamer);
            message.Obj.Add(SerializationHelper.Serialize(monster.HeroList));
            return message;
        }

        // MiJingDispatcher.MiJingMemberHeroHPChange: the member and its heroes, the leader first.
        static Message MiJingHeroHPChange(MiJingGamer member)
        {
            Message message = Reply(GameLogType.MiJingMemberHeroHPChange);
            message.Obj.Add(SerializationHelper.Serialize(member.GamerID));
            message.Obj.Add(SerializationHelper.Serialize(member.HeroList));
            return message;
        }

        // The member goes into the room of its mijing given, now open (MiJingDispatcher.MiJingEnterRoom: who, the room,
        // whether from a battle).
        static Message MiJingEnterRoom(Account account, MiJingGamer member, int roomID)
        {
            member.RoomID = roomID;
            member.X = member.Y = 0;
            account.MiJing.RoomList.Find(r => r.RoomID == roomID).IsUnlock = true;
            Message message = Reply(GameLogType.MiJingEnterRoom);
            message.Obj.Add(SerializationHelper.Serialize(member.GamerID));
            message.AddInt(roomID);
            message.AddBool(false);
            return message;
        }

        // The gamer's place in its room, kept for the next detail query; the other members of its mijing see it move
        // (MiJingDispatcher.MiJingMemberMove reads who, then x and y).
        public void MiJingMove(Account account, double x, double y)
        {
            MiJingGamer mover = account.MiJing == null ? null : account.MiJing.GamerList.Find(g => g.GamerID.ToString() == account.GamerID);
            if (mover == null)
                return;
            mover.X = x;
            mover.Y = y;
            Message message = Reply(GameLogType.MiJingMemberMove);
            message.Obj.Add(SerializationHelper.Serialize(mover.GamerID));
            message.Dbl.Add(x);
            message.Dbl.Add(y);
            State.Accounts.FindAll(a => a != account && a.MiJing == account.MiJing).ForEach(a => Push(a, message));
        }
    }
}
