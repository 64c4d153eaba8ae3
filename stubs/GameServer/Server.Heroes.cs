// Heroes, formations, gods and MoJing crystals. Each action changes the player state the plain way its
// name says and answers with the pushes the client's dispatchers read.
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleHeroes(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null) return;
            switch (request.Type)
            {
                case (int)GameRequestType.HeroForge:
                    // The hero's fragments are used up and the hero joins at level 1.
                    int heroID = int.Parse(Var(request, 1));
                    Item fragments;
                    if (!State.HeroFragments.TryGetValue(heroID, out fragments) || account.Heroes.Exists(h => h.HeroID == heroID))
                    {
                        replies.Add(Fail(GameExceptionType.HeroAlreadyHas));
                        break;
                    }
                    if (!Pay(account, fragments, replies)) break;
                    var hero = new Hero { HeroID = heroID, Level = 1, StarLevel = 1 };
                    account.Heroes.Add(hero);
                    Message forged = Reply(GameLogType.HeroForge);
                    forged.Obj.Add(SerializationHelper.Serialize(hero));
                    replies.Add(forged);
                    break;
                case (int)GameRequestType.ExchangeOmensFragment:
                    // The hero's fragments (the item, the number) go for the omens fragments each is worth (as its board shows).
                    int omens;
                    if (!State.OmensFragments.TryGetValue(int.Parse(Var(request, 1)), out omens))
                    {
                        replies.Add(Fail(GameExceptionType.ItemNotEnough));
                        break;
                    }
                    if (!Pay(account, new Item(int.Parse(Var(request, 1)), int.Parse(Var(request, 2))), replies)) break;
                    replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.OmnesFragment, omens * int.Parse(Var(request, 2)), new List<Item>()));
                    break;
                case (int)GameRequestType.PetUnlockPet:
                    // What unlocking the god takes is used up and the god joins at level 1.
                    int petID = int.Parse(Var(request, 1));
                    Item unlockItems;
                    if (!State.PetUnlockItems.TryGetValue(petID, out unlockItems) || account.PetData.PetList.Exists(p => p.PetID == petID))
                    {
                        replies.Add(Fail(GameExceptionType.PetNotFound));
                        break;
                    }
                    if (!Pay(account, unlockItems, replies)) break;
                    Pet pet = NewPet(petID);
                    account.PetData.PetList.Add(pet);
                    Message added = Reply(GameLogType.PetAdd);
                    added.Obj.Add(SerializationHelper.Serialize(pet));
                    replies.Add(added);
                    break;
                case (int)GameRequestType.PetFeed:
                    // The god rises a level (or the levels asked for), eating the food each level takes.
                    Pet fed = account.PetData.PetList.Find(p => p.PetID == int.Parse(Var(request, 1)));
                    int levels = Var(request, 2) == string.Empty ? 1 : int.Parse(Var(request, 2));
                    if (fed == null)
                    {
                        replies.Add(Fail(GameExceptionType.PetNotFound));
                        break;
                    }
                    if (!Pay(account, new Item(State.PetLevelFood.ItemID, State.PetLevelFood.Number * levels), replies)) break;
                    fed.Level += levels;
                    Message gained = Reply(GameLogType.PetGainExp);
                    foreach (int value in new[] { fed.PetID, fed.Exp, fed.Level, fed.Fighting, 0 }) gained.AddInt(value);
                    replies.Add(gained);
                    Message feed = Reply(GameLogType.PetFeed);
                    feed.AddInt(fed.PetID);
                    replies.Add(feed);
                    break;
                case (int)GameRequestType.PetEquipStone:
                    // The stone goes on the slot of the god's configuration in use (from the slot it was on, if any).
                    Pet stoned = RequestedPet(account, request, replies);
                    if (stoned == null) break;
                    PetStoneConfig inUse = stoned.ConfigList.Find(c => c.Index == stoned.CurrentConfig);
                    inUse.StoneList.RemoveAll(stone => stone.Position.ToString() == Var(request, 2) || stone.Position.ToString() == Var(request, 3));
                    inUse.StoneList.Add(new PetStone { Position = int.Parse(Var(request, 2)), StoneID = int.Parse(Var(request, 4)) });
                    replies.Add(PetStoneRenew(stoned, inUse));
                    break;
                case (int)GameRequestType.PetApplyStoneConfig:
                    // The configuration (its index the second value) is now the god's in use; or, with the stones sent,
                    // the configuration in use holds them in their new order.
                    Pet applied = RequestedPet(account, request, replies);
                    if (applied == null) break;
                    if (request.ObjectTable.Count > 1)
                    {
                        PetStoneConfig reordered = applied.ConfigList.Find(c => c.Index == applied.CurrentConfig);
                        reordered.StoneList = request.ObjectTable[1].Deserialize<List<PetStone>>();
                        replies.Add(PetStoneRenew(applied, reordered));
                        break;
                    }
                    if (!applied.ConfigList.Exists(c => c.Index.ToString() == Var(request, 2)))
                    {
                        replies.Add(Fail(GameExceptionType.PetStoneConfigMaxNumber));
                        break;
                    }
                    applied.CurrentConfig = int.Parse(Var(request, 2));
                    replies.Add(PetChange(GameLogType.PetApplyStoneConfig, applied, applied.CurrentConfig));
                    break;
                case (int)GameRequestType.PetBuyStoneConfig:
                    // The god's third or fourth configuration, for the diamonds the settings say (PetUIHelper.GetBuyStoneConfigCost).
                    Pet buyer = RequestedPet(account, request, replies);
                    if (buyer == null) break;
                    if (buyer.ConfigList.Count < 2 || buyer.ConfigList.Count > 3)
                    {
                        replies.Add(Fail(GameExceptionType.PetStoneConfigMaxNumber));
                        break;
                    }
                    if (!PayValue(account, GameValueType.RMB, State.GlobalVar[30 + buyer.ConfigList.Count], replies)) break;
                    var bought = new PetStoneConfig { Index = buyer.ConfigList.Count, Name = string.Empty };
                    buyer.ConfigList.Add(bought);
                    Message boughtConfig = Reply(GameLogType.PetBuyStoneConfig);
                    boughtConfig.AddInt(buyer.PetID);
                    boughtConfig.Obj.Add(SerializationHelper.Serialize(bought));
                    replies.Add(boughtConfig);
                    break;
                case (int)GameRequestType.PetSetStoneConfigName:
                    // The configuration (its index the second value) takes the name given.
                    Pet named = RequestedPet(account, request, replies);
                    if (named == null) break;
                    PetStoneConfig renamed = named.ConfigList.Find(c => c.Index.ToString() == Var(request, 2));
                    if (renamed == null)
                    {
                        replies.Add(Fail(GameExceptionType.PetStoneConfigMaxNumber));
                        break;
                    }
                    renamed.Name = Var(request, 3);
                    Message nameChange = Reply(GameLogType.PetConfigChange);
                    nameChange.AddInt(named.PetID);
                    nameChange.AddInt(renamed.Index);
                    nameChange.AddString(renamed.Name);
                    replies.Add(nameChange);
                    break;
                case (int)GameRequestType.ChangeCurrentRuneSuit:
                    // The rune suit (the second value) is now the god's in use.
                    Pet runed = RequestedPet(account, request, replies);
                    if (runed == null) break;
                    runed.RuneSuitID = int.Parse(Var(request, 2));
                    replies.Add(PetChange(GameLogType.PetCurrentSuitChange, runed, runed.RuneSuitID));
                    break;
                case (int)GameRequestType.UpgradeRune:
                    // The rune (the third value) of the suit (the second) rises a level, or is made at level 1, for the rune
                    // stones and the money its panel shows (PetUIHelper.GetRuneUpdateRequirement of the level it has).
                    Pet runeOwner = RequestedPet(account, request, replies);
                    if (runeOwner == null) break;
                    int runeID = int.Parse(Var(request, 3)), runeStoneID;
                    if (!State.RuneStones.TryGetValue(runeID, out runeStoneID))
                    {
                        replies.Add(Fail(GameExceptionType.PetSuitNotHasThisRune));
                        break;
                    }
                    PetRuneSuit runeSuit = runeOwner.RuneSuitList.Find(suit => suit.RuneSuitID.ToString() == Var(request, 2))
                        ?? new PetRuneSuit { RuneSuitID = int.Parse(Var(request, 2)) };
                    PetRune rune = runeSuit.RuneList.Find(r => r.RuneID == runeID);
                    int nextLevel = (rune == null ? 0 : rune.Level) + 1, runeMoney = 500 * nextLevel * (nextLevel - 1) + 20000;
                    // The money is checked before the stones are taken.
                    if (account.Money < runeMoney)
                    {
                        replies.Add(Fail(GameExceptionType.GamerMoneyNotEnough));
                        break;
                    }
                    if (!Pay(account, new Item(runeStoneID, 5 * nextLevel * (nextLevel - 1) + 10), replies)) break;
                    PayValue(account, GameValueType.Money, runeMoney, replies);
                    if (!runeOwner.RuneSuitList.Contains(runeSuit)) runeOwner.RuneSuitList.Add(runeSuit);
                    if (rune == null) runeSuit.RuneList.Add(rune = new PetRune { RuneID = runeID });
                    rune.Level = nextLevel;
                    Message runeRenew = Reply(GameLogType.PetRuneRenew);
                    runeRenew.AddInt(runeOwner.PetID);
                    runeRenew.Obj.Add(SerializationHelper.Serialize(runeSuit));
                    replies.Add(runeRenew);
                    break;
                case (int)GameRequestType.RenewGroup:
                    // The group now holds the heroes of its slots (hero IDs joined by commas, 0 for an empty slot).
                    int groupID = int.Parse(Var(request, 1));
                    FormationGroup group = account.GroupList.Find(g => g.GroupID == groupID);
                    if (group == null) account.GroupList.Add(group = new FormationGroup { GroupID = groupID });
                    group.HeroList = new List<int>(Array.ConvertAll(Var(request, 2).Split(','), int.Parse));
                    Message renewed = Reply(GameLogType.GamerGroupRenew);
                    renewed.Obj.Add(SerializationHelper.Serialize(group));
                    replies.Add(renewed);
                    break;
                case (int)GameRequestType.UseItem:
                    // Food fed to a hero (its ID the third value) gives the hero the food's experience; the bag's UseItem pays the food
                    // (before this gain).
                    int foodID = int.Parse(Var(request, 1)), foodNumber = int.Parse(Var(request, 2)), foodExp;
                    Hero eater = account.Heroes.Find(h => h.HeroID.ToString() == Var(request, 3));
                    if (eater != null && State.HeroExpFood.TryGetValue(foodID, out foodExp) && account.Items.Exists(i => i.ItemID == foodID && i.Number >= foodNumber))
                        replies.Add(HeroGainExp(account, eater, foodExp * foodNumber));
                    break;
                case (int)GameRequestType.HeroAutoEatExpItem:
                    // Each hero (IDs joined by commas) eats the foods, in their order, until it is full for the gamer's level.
                    string[] foods = Var(request, 2).Split(',');
                    var eatenCounts = new List<int>(new int[foods.Length]);
                    var fedHeroes = new List<int>();
                    var heroGains = new List<Message>();
                    foreach (string id in Var(request, 1).Split(','))
                    {
                        Hero fedHero = account.Heroes.Find(h => h.HeroID.ToString() == id);
                        if (fedHero == null) continue;
                        int eatenExp = 0;
                        for (int i = 0; i < foods.Length; i++)
                        {
                            Item held = account.Items.Find(item => item.ItemID.ToString() == foods[i]);
                            int worth = State.HeroExpFood.GetValueOrDefault(int.Parse(foods[i]));
                            while (held != null && worth > 0 && held.Number > eatenCounts[i] && fedHero.Exp + eatenExp < HeroFullExp(account))
                            {
                                eatenExp += worth;
                                eatenCounts[i]++;
                            }
                        }
                        fedHeroes.Add(fedHero.HeroID);
                        heroGains.Add(HeroGainExp(account, fedHero, eatenExp));
                    }
                    for (int i = 0; i < foods.Length; i++)
                        if (eatenCounts[i] > 0) Pay(account, new Item(int.Parse(foods[i]), eatenCounts[i]), replies);
                    replies.AddRange(heroGains);
                    Message ate = Reply(GameLogType.HeroAutoEatExpItem);
                    ate.Obj.Add(SerializationHelper.Serialize(fedHeroes));
                    ate.Obj.Add(SerializationHelper.Serialize(eatenCounts));
                    replies.Add(ate);
                    break;
                case (int)GameRequestType.SetIgnoreNotice:
                    // The hero's notices are off (1) or on (0).
                    Hero noticed = account.Heroes.Find(h => h.HeroID.ToString() == Var(request, 1));
                    if (noticed == null)
                    {
                        replies.Add(Fail(GameExceptionType.HeroNotFound));
                        break;
                    }
                    noticed.IgnoreNotice = Var(request, 2) == "1";
                    Message notice = Reply(GameLogType.HeroIgnoreNoticeRenew);
                    notice.AddInt(noticed.HeroID);
                    notice.AddBool(noticed.IgnoreNotice);
                    replies.Add(notice);
                    break;
                case (int)GameRequestType.ChangeFashion:
                    // The hero wears the fashion (the second value).
                    Hero dressed = account.Heroes.Find(h => h.HeroID.ToString() == Var(request, 1));
                    if (dressed == null)
                    {
                        replies.Add(Fail(GameExceptionType.HeroNotFound));
                        break;
                    }
                    dressed.FashionID = int.Parse(Var(request, 2));
                    Message fashion = Reply(GameLogType.HeroFashionRenew);
                    fashion.AddInt(dressed.HeroID);
                    fashion.AddInt(dressed.FashionID);
                    replies.Add(fashion);
                    break;
                case (int)GameRequestType.UpgradeAdvanceAbility:
                    // The hero's ability (the second value) advances to the next rarity's, in its place, for the money
                    // and the books that takes.
                    Hero learner = account.Heroes.Find(h => h.HeroID.ToString() == Var(request, 1));
                    Ability advanced = learner?.AbilityList.Find(a => a.AbilityID.ToString() == Var(request, 2));
                    AbilityAdvance advance;
                    if (advanced == null || !State.AbilityAdvances.TryGetValue(advanced.AbilityID, out advance))
                    {
                        replies.Add(Fail(GameExceptionType.HeroAbilityCannotUpgrade));
                        break;
                    }
                    // The money is checked before the books are taken.
                    if (account.Money < advance.Money)
                    {
                        replies.Add(Fail(GameExceptionType.GamerMoneyNotEnough));
                        break;
                    }
                    if (!Pay(account, advance.Books, replies)) break;
                    PayValue(account, GameValueType.Money, advance.Money, replies);
                    int oldAbilityID = advanced.AbilityID;
                    advanced.AbilityID = advance.AbilityID;
                    Message abilityUpgrade = Reply(GameLogType.HeroUpgradeAbility);
                    abilityUpgrade.AddInt(learner.HeroID);
                    abilityUpgrade.AddInt(oldAbilityID);
                    abilityUpgrade.Obj.Add(SerializationHelper.Serialize(advanced));
                    replies.Add(abilityUpgrade);
                    break;
                case (int)GameRequestType.HeroEquipItem:
                    // The piece leaves the bag for the hero's position; the piece it takes the place of goes to the bag.
                    Hero wearer = account.Heroes.Find(h => h.HeroID == int.Parse(Var(request, 1)));
                    Item piece = new Item(int.Parse(Var(request, 2)), 1);
                    if (wearer == null || !Pay(account, piece, replies)) break;
                    Equip put = new Equip(piece.ItemID, State.EquipPositions.GetValueOrDefault(piece.ItemID));
                    Equip taken = wearer.EquipList.Find(e => e.Position == put.Position);
                    if (taken != null) replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.Unknown, 0, new List<Item> { new Item(taken.ItemID, 1) }));
                    wearer.EquipList.Remove(taken);
                    wearer.EquipList.Add(put);
                    Message equipped = Reply(GameLogType.ItemEquip);
                    equipped.AddInt(wearer.HeroID);
                    equipped.AddInt(wearer.Fighting);
                    equipped.Obj.Add(SerializationHelper.Serialize(put));
                    equipped.Obj.Add(SerializationHelper.Serialize(new List<GameValue>()));
                    if (taken != null) equipped.Obj.Add(SerializationHelper.Serialize(taken));
                    replies.Add(equipped);
                    break;
                case (int)GameRequestType.HeroUpgradeLifeChart:
                    // The hero rises to his life chart's next rank for its fragments and money; a rank that approves adds a
                    // star (HeroUIHelper.getStarUpAtt), and the rank's feature is his. The hero comes first: the pay's
                    // push renews the star board with him.
                    Hero charted = account.Heroes.Find(h => h.HeroID.ToString() == Var(request, 1));
                    LifeChartSource chart = charted == null ? null : State.LifeCharts.GetValueOrDefault(charted.HeroID);
                    RankLifeChart rank = chart?.RankLifeChartList.Find(r => r.Order == charted.LifeChartLevel + 1);
                    GameExceptionType refusal = chart == null ? GameExceptionType.HeroNotFound : rank == null ? GameExceptionType.HeroLifeChartLevelMax
                        : (account.Items.Find(i => i.ItemID == chart.FragmentID)?.Number ?? 0) < rank.CostFragmentNumber ? GameExceptionType.HeroPieceNotEnough
                        : account.Money < rank.CostValue ? GameExceptionType.GamerMoneyNotEnough : GameExceptionType.Success;
                    if (refusal != GameExceptionType.Success)
                    {
                        replies.Add(Fail(refusal));
                        break;
                    }
                    charted.LifeChartLevel = rank.Order;
                    if (rank.IsApproveRank) charted.StarLevel++;
                    if (rank.FeatureID > 0) charted.FeatureList.Add(rank.FeatureID);
                    Message raised = Reply(GameLogType.HeroUpgradeLifeChart);
                    foreach (int value in new[] { charted.HeroID, charted.LifeChartLevel, charted.StarLevel }) raised.AddInt(value);
                    raised.Obj.Add(SerializationHelper.Serialize(charted.FeatureList));
                    replies.Add(raised);
                    replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.Money, rank.CostValue, new List<Item> { new Item(chart.FragmentID, rank.CostFragmentNumber) }));
                    break;
                case (int)GameRequestType.HeroEquipMoJing:
                    // The crystal leaves the bag for the hero's setup of that kind (PvE or PvP); the one on its slot
                    // goes back to the bag.
                    MoJing moJing = account.HeroData.MoJingList.Find(m => m.UniqueID.ToString() == Var(request, 2));
                    if (moJing == null)
                    {
                        replies.Add(Fail(GameExceptionType.MoJingNotFound));
                        break;
                    }
                    List<MoJing> setup = WornMoJing(account, request);
                    MoJingType slot = State.MoJingTypes.GetValueOrDefault(moJing.MoJingID);
                    account.HeroData.MoJingList.AddRange(setup.FindAll(m => State.MoJingTypes.GetValueOrDefault(m.MoJingID) == slot));
                    setup.RemoveAll(m => State.MoJingTypes.GetValueOrDefault(m.MoJingID) == slot);
                    account.HeroData.MoJingList.Remove(moJing);
                    setup.Add(moJing);
                    MoJingChanged(account, request, replies);
                    break;
                case (int)GameRequestType.HeroUnEquipMoJing:
                    // The crystal goes from the hero's setup back to the bag.
                    MoJing takenOff = WornMoJing(account, request).Find(m => m.UniqueID.ToString() == Var(request, 2));
                    if (takenOff == null)
                    {
                        replies.Add(Fail(GameExceptionType.MoJingNotFound));
                        break;
                    }
                    WornMoJing(account, request).Remove(takenOff);
                    account.HeroData.MoJingList.Add(takenOff);
                    MoJingChanged(account, request, replies);
                    break;
                case (int)GameRequestType.HeroUpgradeMoJing:
                    // The crystal (on the hero, or in the bag for hero 0) rises a level for the money its next upgrade costs.
                    List<MoJing> holder = Var(request, 1) == "0" ? account.HeroData.MoJingList : WornMoJing(account, request);
                    MoJing upgraded = holder.Find(m => m.UniqueID.ToString() == Var(request, 2));
                    if (upgraded == null)
                    {
                        replies.Add(Fail(GameExceptionType.MoJingNotFound));
                        break;
                    }
                    if (!PayValue(account, GameValueType.Money, State.MoJingUpgradeMoney, replies)) break;
                    upgraded.Level++;
                    upgraded.UpgradeTimes++;
                    replies.Add(MoJingRenew(Var(request, 1), Var(request, 3), upgraded));
                    break;
                case (int)GameRequestType.ReLearnMoJingPrifix:
                    // The crystal (on the hero, or in the bag for hero 0) learns the prefixes of the bag's crystal given up (the
                    // fourth value) as one more set to choose from, for the diamonds its change button shows; a material crystal
                    // given up spends one of its times, another is used up.
                    MoJing relearned = HeldMoJing(account, Var(request, 1), Var(request, 3), Var(request, 2));
                    MoJing givenUp = account.HeroData.MoJingList.Find(m => m.UniqueID.ToString() == Var(request, 4));
                    if (relearned == null || givenUp == null || givenUp == relearned)
                    {
                        replies.Add(Fail(GameExceptionType.MoJingNotFound));
                        break;
                    }
                    if (!PayValue(account, GameValueType.RMB, State.MoJingReLearnRMB, replies, DepositType.MoJingRelearnPrefix)) break;
                    if (State.MoJingMaterialTimes.ContainsKey(givenUp.MoJingID)) givenUp.MaterialTimes--;
                    else account.HeroData.MoJingList.Remove(givenUp);
                    relearned.TempPrefixList.Add(new MoJingTempPrefix { MoJingPrefixList = new List<int>(givenUp.PrefixIDList) });
                    relearned.RefreshPrefixTimes++;
                    replies.Add(MoJingBag(account));
                    replies.Add(MoJingRenew(Var(request, 1), Var(request, 3), relearned));
                    break;
                case (int)GameRequestType.ChooseMoJingPrefix:
                    // The crystal takes the set of prefixes chosen (its index the second value; -1 keeps its own) and the sets
                    // to choose from are gone.
                    MoJing chooser = HeldMoJing(account, Var(request, 3), Var(request, 4), Var(request, 1));
                    int setIndex = int.Parse(Var(request, 2));
                    if (chooser == null || setIndex >= chooser.TempPrefixList.Count)
                    {
                        replies.Add(Fail(GameExceptionType.MoJingTempPrefixNotFound));
                        break;
                    }
                    if (setIndex >= 0) chooser.PrefixIDList = chooser.TempPrefixList[setIndex].MoJingPrefixList;
                    chooser.TempPrefixList = new List<MoJingTempPrefix>();
                    replies.Add(MoJingRenew(Var(request, 3), Var(request, 4), chooser));
                    break;
                case (int)GameRequestType.ForgeMoJing:
                    // The bag's crystals (their unique IDs joined by ';') forge one new crystal of the first one's kind, for the
                    // money forging them costs.
                    string[] forgedIDs = Var(request, 1).Split(';', StringSplitOptions.RemoveEmptyEntries);
                    var melted = account.HeroData.MoJingList.FindAll(m => forgedIDs.Contains(m.UniqueID.ToString()));
                    if (melted.Count == 0 || melted.Count != forgedIDs.Length)
                    {
                        replies.Add(Fail(GameExceptionType.MoJingNotFound));
                        break;
                    }
                    if (!PayValue(account, GameValueType.Money, State.MoJingForgeMoney, replies)) break;
                    account.HeroData.MoJingList.RemoveAll(melted.Contains);
                    replies.Add(MoJingBag(account));
                    var newMoJing = new MoJing { UniqueID = Guid.NewGuid(), MoJingID = melted[0].MoJingID, Level = 1 };
                    account.HeroData.MoJingList.Add(newMoJing);
                    Message forgedReply = Reply(GameLogType.MoJingForge);
                    forgedReply.Obj.Add(SerializationHelper.Serialize(newMoJing));
                    replies.Add(forgedReply);
                    break;
                case (int)GameRequestType.BuyMoJingMaterialTimes:
                    // The bag's material crystal out of times has all its times again, for the diamonds its charge button shows.
                    MoJing charged = HeldMoJing(account, "0", string.Empty, Var(request, 1));
                    if (charged == null || charged.MaterialTimes > 0)
                    {
                        replies.Add(Fail(GameExceptionType.MoJingNotNeedBuyMaterialTimes));
                        break;
                    }
                    if (!PayValue(account, GameValueType.RMB, State.MoJingMaterialTimesRMB, replies)) break;
                    charged.MaterialTimes = State.MoJingMaterialTimes.GetValueOrDefault(charged.MoJingID);
                    charged.BuyMaterialTimes++;
                    replies.Add(MoJingRenew("0", "0", charged));
                    break;
                case (int)GameRequestType.RemoveExpiredMoJing:
                    // The bag's material crystals past their time are gone.
                    account.HeroData.MoJingList.RemoveAll(m => State.MoJingMaterialTimes.ContainsKey(m.MoJingID) && m.ExpiredTime != DateTime.MinValue && m.ExpiredTime <= DateTime.Now);
                    replies.Add(MoJingBag(account));
                    break;
                case (int)GameRequestType.BuyMoJingBag:
                    // The bag takes the settings' more crystals (GlobalVar 26), up to their most (25), for the diamonds the formula
                    // table's BuyMoJingBagCost says.
                    GamerHeroData bagOwner = account.HeroData;
                    if (bagOwner.BuyMoJingBagNum + State.GlobalVar[24] >= State.GlobalVar[25])
                    {
                        replies.Add(Fail(GameExceptionType.MoJingBagBuyMax));
                        break;
                    }
                    if (!PayValue(account, GameValueType.RMB, State.MoJingBagRMB, replies)) break;
                    bagOwner.BuyMoJingBagNum += State.GlobalVar[26];
                    bagOwner.BuyMoJingBagTimes++;
                    Message bagBought = Reply(GameLogType.MoJingBuyBag);
                    foreach (int value in new[] { bagOwner.BuyMoJingBagNum, bagOwner.BuyMoJingBagTimes }) bagBought.AddInt(value);
                    replies.Add(bagBought);
                    break;
                case (int)GameRequestType.SetMoJingConfigAffect:
                    // The hero's PvP setup is in effect (True) or not.
                    MoJingConfig pvpConfig = account.Heroes.Find(h => h.HeroID.ToString() == Var(request, 1))?.MoJingConfigList.Find(c => c.Type == MoJingConfigType.PvP);
                    if (pvpConfig == null)
                    {
                        replies.Add(Fail(GameExceptionType.HeroNotFound));
                        break;
                    }
                    pvpConfig.IsEffect = bool.Parse(Var(request, 2));
                    Message configRenew = Reply(GameLogType.MoJingConfigRenew);
                    configRenew.AddInt(int.Parse(Var(request, 1)));
                    configRenew.AddInt((int)MoJingConfigType.PvP);
                    configRenew.AddBool(pvpConfig.IsEffect);
                    replies.Add(configRenew);
                    break;
                case (int)GameRequestType.ResetPet:
                    // The god goes back to level 1 for the settings' diamonds (GlobalVar 46), and the god food its levels ate
                    // comes back.
                    Pet reset = RequestedPet(account, request, replies);
                    if (reset == null || !PayValue(account, GameValueType.RMB, State.GlobalVar[46], replies)) break;
                    replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.Unknown, 0,
                        new List<Item> { new Item(State.PetLevelFood.ItemID, State.PetLevelFood.Number * (reset.Level - 1)) }));
                    reset.Level = 1;
                    reset.Exp = 0;
                    Message petReset = Reply(GameLogType.PetReset);
                    petReset.AddInt(State.PetLevelFood.ItemID);
                    petReset.Obj.Add(SerializationHelper.Serialize(reset));
                    replies.Add(petReset);
                    break;
                case (int)GameRequestType.HeroSellMoJing:
                    // The bag's crystals (their unique IDs the values) are sold for the money their rarity fetches.
                    var sold = account.HeroData.MoJingList.FindAll(m => request.VarTable.Skip(1).Contains(m.UniqueID.ToString()));
                    account.HeroData.MoJingList.RemoveAll(sold.Contains);
                    int price = sold.Sum(m => State.MoJingSellPrice.GetValueOrDefault(m.MoJingID));
                    replies.Add(DepositGain(account, DepositType.Unknown, GameValueType.Money, price, new List<Item>()));
                    replies.Add(MoJingBag(account));
                    break;
            }
        }

        // The god whose ID is the first value; null, with the failure, when the gamer has none.
        static Pet RequestedPet(Account account, RequestData request, List<Message> replies)
        {
            Pet pet = account.PetData.PetList.Find(p => p.PetID.ToString() == Var(request, 1));
            if (pet == null) replies.Add(Fail(GameExceptionType.PetNotFound));
            return pet;
        }

        // A god's change: the god and its new value (the configuration or the rune suit in use).
        static Message PetChange(GameLogType type, Pet pet, int value)
        {
            Message changed = Reply(type);
            changed.AddInt(pet.PetID);
            changed.AddInt(value);
            return changed;
        }

        // A god as it joins the gamer: at level 1, with its two free stone configurations (the third and fourth are bought),
        // the first in use.
        public static Pet NewPet(int petID)
        {
            var pet = new Pet { PetID = petID, Level = 1 };
            for (int index = 0; index < 2; index++) pet.ConfigList.Add(new PetStoneConfig { Index = index, Name = string.Empty });
            return pet;
        }

        // The stones the god's configuration now holds (PetDispatcher.PetStoneRenew: god, configuration, stones).
        static Message PetStoneRenew(Pet pet, PetStoneConfig config)
        {
            Message renewed = Reply(GameLogType.PetStoneRenew);
            renewed.AddInt(pet.PetID);
            renewed.AddInt(config.Index);
            renewed.Obj.Add(SerializationHelper.Serialize(config.StoneList));
            return renewed;
        }

        // The crystals the hero (the first value) wears in the setup (the third value).
        static List<MoJing> WornMoJing(Account account, RequestData request)
        {
            string setup = Var(request, 1) + "/" + Var(request, 3);
            if (!account.WornMoJing.ContainsKey(setup)) account.WornMoJing[setup] = new List<MoJing>();
            return account.WornMoJing[setup];
        }

        // The heroes, each carrying the crystals its two setups wear (as the login's GamerInfo sends them).
        static List<Hero> HeroesWearing(Account account)
        {
            foreach (Hero hero in account.Heroes)
            {
                hero.MoJingList_PvE = account.WornMoJing.GetValueOrDefault(hero.HeroID + "/" + (int)MoJingConfigType.Normal, new List<MoJing>());
                hero.MoJingList_PvP = account.WornMoJing.GetValueOrDefault(hero.HeroID + "/" + (int)MoJingConfigType.PvP, new List<MoJing>());
            }
            return account.Heroes;
        }

        // Tells the client what the hero's setup now wears and what the bag holds.
        static void MoJingChanged(Account account, RequestData request, List<Message> replies)
        {
            Message worn = Reply(GameLogType.MoJingHeroChange);
            worn.AddInt(int.Parse(Var(request, 1)));
            worn.AddInt(int.Parse(Var(request, 3)));
            worn.Obj.Add(SerializationHelper.Serialize(WornMoJing(account, request)));
            replies.Add(worn);
            replies.Add(MoJingBag(account));
        }

        // The crystal of that unique ID the hero (in the setup) wears, or the bag holds for hero 0.
        static MoJing HeldMoJing(Account account, string heroID, string setup, string uniqueID)
        {
            List<MoJing> holder = heroID == "0" ? account.HeroData.MoJingList : account.WornMoJing.GetValueOrDefault(heroID + "/" + setup, new List<MoJing>());
            return holder.Find(m => m.UniqueID.ToString() == uniqueID);
        }

        // One crystal changed, on the hero's setup or in the bag for hero 0 (MoJingDispatcher.MoJingRenew).
        static Message MoJingRenew(string heroID, string setup, MoJing moJing)
        {
            Message renewed = Reply(GameLogType.MoJingRenew);
            renewed.AddInt(int.Parse(heroID));
            renewed.AddInt(int.Parse(setup));
            renewed.Obj.Add(SerializationHelper.Serialize(moJing));
            return renewed;
        }

        static Message MoJingBag(Account account)
        {
            Message bag = Reply(GameLogType.MoJingBagChange);
            bag.Obj.Add(SerializationHelper.Serialize(account.HeroData.MoJingList));
            return bag;
        }

        // The experience that fills the highest level a hero may reach: the gamer's level, and at least 5 (Hero.GetMaxLevel).
        int HeroFullExp(Account account)
        {
            return State.HeroLevelExp.GetValueOrDefault(Math.Max(5, account.Level));
        }

        // The hero gains the experience, up to what fills its highest level, and rises each level it completes
        // (HeroDispatcher.HeroGainExp: hero, experience, level, the level before, the levels risen).
        Message HeroGainExp(Account account, Hero hero, int exp)
        {
            int oldLevel = hero.Level, total;
            hero.Exp = Math.Min(hero.Exp + exp, HeroFullExp(account));
            while (hero.Level < Math.Max(5, account.Level) && State.HeroLevelExp.TryGetValue(hero.Level, out total) && hero.Exp >= total)
                hero.Level++;
            Message gained = Reply(GameLogType.HeroGainExp);
            foreach (int value in new[] { hero.HeroID, hero.Exp, hero.Level, oldLevel, hero.Level - oldLevel }) gained.AddInt(value);
            return gained;
        }

        // Takes the money or the diamonds (for the deposit given) and tells the client (CoreDispatcher.DepositPay); false,
        // with the failure, when the gamer holds too few.
        static bool PayValue(Account account, GameValueType type, int number, List<Message> replies, DepositType deposit = DepositType.Unknown)
        {
            if ((type == GameValueType.RMB ? account.RMB : account.Money) < number)
            {
                replies.Add(Fail(type == GameValueType.RMB ? GameExceptionType.GamerRMBNotEnough : GameExceptionType.GamerMoneyNotEnough));
                return false;
            }
            replies.Add(DepositPay(account, deposit, type, number, new List<Item>()));
            return true;
        }

        // Takes the items from the bag and tells the client (CoreDispatcher.DepositPay); false, with the failure,
        // when the bag holds too few.
        static bool Pay(Account account, Item cost, List<Message> replies)
        {
            Item held = account.Items.Find(i => i.ItemID == cost.ItemID);
            if (held == null || held.Number < cost.Number)
            {
                replies.Add(Fail(GameExceptionType.ItemNotEnough));
                return false;
            }
            replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.Unknown, 0, new List<Item> { new Item(cost.ItemID, cost.Number) }));
            return true;
        }
    }
}
