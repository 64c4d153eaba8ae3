// The bag's and rooms' requests: the bag, the tower's rooms (smithy, canteen, hotel, headquarters, money house, academy) and the wiki,
// each answered from the account's state in the positions the client's dispatcher reads.
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleBagAndRooms(Session session, RequestData request, List<Message> replies)
        {
            Account account = session.Account;
            if (account == null) return;
            switch (request.Type)
            {
                case (int)GameRequestType.UseItem:
                    // The used items are paid; what a use gives is not rebuilt.
                    int itemID = int.Parse(Var(request, 1));
                    int number = int.Parse(Var(request, 2));
                    if (account.Items.Find(i => i.ItemID == itemID && i.Number >= number) == null)
                    {
                        replies.Add(Fail(GameExceptionType.ItemNotEnough));
                        break;
                    }
                    // Paid before what the use gives (the hero experience, Server.Heroes.cs), as the client reads them.
                    replies.Insert(0, DepositPay(account, DepositType.UseItem, GameValueType.Unknown, 0, new List<Item> { new Item(itemID, number) }));
                    Message used = Reply(GameLogType.ItemUse);
                    used.AddInt(itemID);
                    used.AddInt(number);
                    replies.Add(used);
                    break;
                case (int)GameRequestType.QuerySmithy:
                    Message smithy = Reply(GameLogType.SmithyQuery);
                    smithy.Obj.Add(SerializationHelper.Serialize(account.SmithyData));
                    replies.Add(smithy);
                    break;
                case (int)GameRequestType.SmithyReserve:
                    // The picked ore melts in the queue for its row's time (in seconds) at the price its row gives, both
                    // as the ore list shows them for the mode chosen (SmithyOreContent: mode 1 four times as long for
                    // twice the price, mode 2 ten times for five times).
                    SmithyReserve melting = account.SmithyData.ReserveList.Find(r => r.Index == int.Parse(Var(request, 1)));
                    melting.ItemID = int.Parse(Var(request, 2));
                    ReserveItem ore = State.SmithyReserveItems.GetValueOrDefault(melting.ItemID, new ReserveItem());
                    int mode = int.Parse(Var(request, 3));
                    replies.Add(DepositPay(account, DepositType.Unknown, ore.CostType, ore.CostValue * new[] { 1, 2, 5 }[mode], new List<Item>()));
                    melting.CompleteTime = DateTime.Now.AddSeconds(ore.Duration * new[] { 1, 4, 10 }[mode]);
                    Message reserved = Reply(GameLogType.SmithyReserve);
                    reserved.AddInt(melting.ItemID);
                    reserved.AddInt(++account.SmithyData.TotalReserveTimes);
                    reserved.Obj.Add(SerializationHelper.Serialize(melting));
                    replies.Add(reserved);
                    break;
                case (int)GameRequestType.CompleteReserve:
                    // The queue's melting is done at once for the diamonds its confirm showed (SmithyUIHelper.GetReserveCompleteCost:
                    // the quarter hours left times the ore's level in tens, two at least).
                    SmithyReserve hastened = account.SmithyData.ReserveList.Find(r => r.Index == int.Parse(Var(request, 1)));
                    int quarters = (int)Math.Ceiling((hastened.CompleteTime - DateTime.Now).TotalSeconds / 900d);
                    replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.RMB, Math.Max(2, quarters * (int)Math.Ceiling(ItemRow(hastened.ItemID).RequireLevel / 10d)), new List<Item>()));
                    hastened.CompleteTime = DateTime.Now;
                    Message hurried = Reply(GameLogType.SmithyCompleteReserve);
                    hurried.AddInt(++account.SmithyData.TotalFastTimes);
                    hurried.Obj.Add(SerializationHelper.Serialize(hastened));
                    replies.Add(hurried);
                    break;
                case (int)GameRequestType.GetReserveItem:
                    // The queue's product goes to the bag and the queue is empty again.
                    SmithyReserve reserve = account.SmithyData.ReserveList.Find(r => r.Index == int.Parse(Var(request, 1)));
                    var products = new List<Item> { reserve.DropItem ?? new Item(reserve.ItemID, 1) };
                    replies.Add(DepositGain(account, DepositType.SmithyGetReserve, GameValueType.Unknown, 0, products));
                    reserve.ItemID = 0;
                    reserve.DropItem = null;
                    Message got = Reply(GameLogType.SmithyGetReserveItem);
                    got.Obj.Add(SerializationHelper.Serialize(products));
                    got.Obj.Add(SerializationHelper.Serialize(account.SmithyData.ReserveList));
                    replies.Add(got);
                    break;
                case 4358:
                    // The reagents sold are paid and give the forge coins their rows say each.
                    List<Item> sold = request.ObjectTable[1].Deserialize<List<Item>>();
                    int coins = 0;
                    foreach (Item item in sold) coins += item.Number * ItemRow(item.ItemID).DecomposeGain;
                    replies.Add(DepositPay(account, DepositType.SmithySellReagent, GameValueType.Unknown, 0, sold));
                    replies.Add(DepositGain(account, DepositType.SmithySellReagent, GameValueType.ForgeCoin, coins, new List<Item>()));
                    Message sale = Reply(GameLogType.SmithySellReagent);
                    sale.AddInt(1);
                    sale.AddInt(0);
                    sale.AddInt(0);
                    sale.AddInt(coins);
                    replies.Add(sale);
                    break;
                case (int)GameRequestType.HeroUpgradeEquip:
                    // The equipment forged takes the place of the hero's one in its position, for the materials its row
                    // lists besides that one (the items and the values).
                    Hero forger = account.Heroes.Find(h => h.HeroID == int.Parse(Var(request, 1)));
                    Equip forged = new Equip(int.Parse(Var(request, 2)), (EquipPosition)int.Parse(Var(request, 3)));
                    List<MaterialItem> materials = ItemRow(forged.ItemID).MaterialList;
                    replies.Add(DepositPay(account, DepositType.Equip, GameValueType.Unknown, 0, materials.FindAll(m => m.ItemID > 0
                        && !forger.EquipList.Exists(e => e.Position == forged.Position && e.ItemID == m.ItemID)).ConvertAll(m => new Item(m.ItemID, m.Number))));
                    PayValues(account, DepositType.Equip, GameValueHelper.ToGameValueList(materials), replies);
                    forger.EquipList.RemoveAll(e => e.Position == forged.Position);
                    forger.EquipList.Add(forged);
                    Message upgraded = Reply(GameLogType.HeroEquipUpgrade);
                    upgraded.AddInt(forger.HeroID);
                    upgraded.AddInt((int)forged.Position);
                    upgraded.AddInt(1);
                    upgraded.Obj.Add(SerializationHelper.Serialize(forged));
                    replies.Add(upgraded);
                    break;
                case (int)GameRequestType.SmithyRefine:
                    // The hero's equipment in the position is refined a level, for the forge coins that level takes.
                    Hero refiner = account.Heroes.Find(h => h.HeroID == int.Parse(Var(request, 1)));
                    Equip refined = refiner.EquipList.Find(e => e.Position == (EquipPosition)int.Parse(Var(request, 2)));
                    refined.RefineLevel++;
                    replies.Add(DepositPay(account, DepositType.Equip, GameValueType.ForgeCoin, State.RefineForgeCoins.GetValueOrDefault(refined.RefineLevel), new List<Item>()));
                    Message refine = Reply(GameLogType.SmithyRefine);
                    refine.AddBool(true);
                    refine.AddInt(refiner.HeroID);
                    refine.Obj.Add(SerializationHelper.Serialize(refined));
                    replies.Add(refine);
                    break;
                case (int)GameRequestType.BreakthroughEquip:
                    // The hero's equipment in the position breaks through once more, for what its row's breakthrough group of
                    // the times done lists (the items and the values).
                    Equip broken = account.Heroes.Find(h => h.HeroID == int.Parse(Var(request, 1)))?.EquipList.Find(e => e.Position == (EquipPosition)int.Parse(Var(request, 2)));
                    if (broken == null || broken.BreakthroughTimes >= ItemRow(broken.ItemID).BreakthroughTimes)
                    {
                        replies.Add(Fail(GameExceptionType.HeroEquipBreakthroughTimesMax));
                        break;
                    }
                    List<ItemReward> breakCost = ItemRow(broken.ItemID).BreakthroughItemList.FindAll(r => r.Group == broken.BreakthroughTimes);
                    if (!PayItems(account, breakCost.FindAll(r => r.ItemID > 0).ConvertAll(r => new Item(r.ItemID, r.Number)), replies)) break;
                    PayValues(account, DepositType.Equip, breakCost.FindAll(r => r.ItemID == 0).ConvertAll(r => new GameValue(r.ValueType, r.Number)), replies);
                    broken.BreakthroughTimes++;
                    Message breakthrough = Reply(GameLogType.SmithyBreakthrough);
                    breakthrough.AddInt(int.Parse(Var(request, 1)));
                    breakthrough.Obj.Add(SerializationHelper.Serialize(broken));
                    replies.Add(breakthrough);
                    break;
                case (int)GameRequestType.SmithyRemouldEquip:
                    // The rare equipment is made of the materials its row lists (the equipment it is remade from among them)
                    // and goes to the bag.
                    List<MaterialItem> remouldMaterials = ItemRow(int.Parse(Var(request, 1))).MaterialList;
                    if (remouldMaterials.Count == 0 || !PayItems(account, remouldMaterials.FindAll(m => m.ItemID > 0).ConvertAll(m => new Item(m.ItemID, m.Number)), replies)) break;
                    PayValues(account, DepositType.Equip, GameValueHelper.ToGameValueList(remouldMaterials), replies);
                    var remoulded = new Item(int.Parse(Var(request, 1)), 1);
                    replies.Add(DepositGain(account, DepositType.Equip, GameValueType.Unknown, 0, new List<Item> { remoulded }));
                    Message remould = Reply(GameLogType.HeroEquipRemould);
                    remould.AddInt(0);
                    remould.Obj.Add(SerializationHelper.Serialize(remoulded));
                    replies.Add(remould);
                    break;
                case (int)GameRequestType.WeaponEnchant:
                    // The hero's weapon is offered the weapon enchants to choose from, for the price its panel shows
                    // (EquipEnchantContent: money and forge coins growing with the enchants done and the weapon's level,
                    // blue forge coins for a rare one, purple for an epic one).
                    int enchanterID = int.Parse(Var(request, 1));
                    Equip enchanted = account.Heroes.Find(h => h.HeroID == enchanterID).EquipList.Find(e => e.ItemID == int.Parse(Var(request, 2)));
                    ItemSource weapon = ItemRow(enchanted.ItemID);
                    int times = enchanted.EnchantTimes + 1;
                    var price = new List<GameValue> { new GameValue(GameValueType.Money, 10000 + enchanted.EnchantTimes * 5000), new GameValue(GameValueType.ForgeCoin, (100 + weapon.RequireLevel) * times) };
                    if (weapon.Rarity == Rarity.Rare) price.Add(new GameValue(GameValueType.ForgeCoinBlue, 50 + weapon.RequireLevel * times / 2));
                    if (weapon.Rarity == Rarity.Epic) price.Add(new GameValue(GameValueType.ForgeCoinPurple, 30 + weapon.RequireLevel * times / 2));
                    PayValues(account, DepositType.Equip, price, replies);
                    enchanted.TempAbilityList = State.WeaponEnchantAbilities.ConvertAll(id => new Ability { AbilityID = id, Level = 1 });
                    Message enchant = Reply(GameLogType.HeroEquipEnchant);
                    enchant.AddInt(enchanterID);
                    enchant.Obj.Add(SerializationHelper.Serialize(enchanted));
                    replies.Add(enchant);
                    break;
                case (int)GameRequestType.WeaponChooseEnchantAbility:
                    // The chosen offer becomes the weapon's enchant (index -1 keeps the one it has) and the offers are gone.
                    int chooserID = int.Parse(Var(request, 1));
                    Equip chosen = account.Heroes.Find(h => h.HeroID == chooserID).EquipList.Find(e => e.ItemID == int.Parse(Var(request, 2)));
                    int offer = int.Parse(Var(request, 3));
                    Ability replaced = offer < 0 ? null : chosen.Ability;
                    if (offer >= 0) chosen.Ability = chosen.TempAbilityList[offer];
                    chosen.TempAbilityList = new List<Ability>();
                    chosen.EnchantTimes++;
                    Message choose = Reply(GameLogType.HeroEquipEnchantChoose);
                    choose.AddInt(chooserID);
                    choose.AddInt(replaced == null ? 0 : replaced.AbilityID);
                    choose.Obj.Add(SerializationHelper.Serialize(chosen));
                    replies.Add(choose);
                    break;
                case (int)GameRequestType.CanteenQuery:
                    Message canteen = Reply(GameLogType.CanteenQuery);
                    canteen.Obj.Add(SerializationHelper.Serialize(account.CanteenData));
                    replies.Add(canteen);
                    break;
                case (int)GameRequestType.RewardMeal:
                    // The hearth's meal is served to the meal table and the hearth is free again.
                    CanteenHearth hearth = account.CanteenData.HearthList.Find(h => h.Index == int.Parse(Var(request, 1)));
                    Meal meal = account.CanteenData.MealList.Find(m => m.MealID == hearth.MealID);
                    if (meal == null) account.CanteenData.MealList.Add(meal = new Meal { MealID = hearth.MealID });
                    meal.Number++;
                    hearth.Reset();
                    Message served = Reply(GameLogType.MealRenew);
                    served.Obj.Add(SerializationHelper.Serialize(meal));
                    replies.Add(served);
                    Message free = Reply(GameLogType.CanteenHearthRenew);
                    free.Obj.Add(SerializationHelper.Serialize(hearth));
                    replies.Add(free);
                    break;
                case (int)GameRequestType.MakeMeal:
                    // The chosen meal goes on the hearth, cooking for the stand-in's hour.
                    CanteenHearth cooking = account.CanteenData.HearthList.Find(h => h.Index == int.Parse(Var(request, 1)));
                    cooking.MealID = int.Parse(Var(request, 2));
                    cooking.StartTime = DateTime.Now;
                    cooking.FinishTime = DateTime.Now.AddHours(1);
                    Message cook = Reply(GameLogType.CanteenMakeMeal);
                    cook.Obj.Add(SerializationHelper.Serialize(cooking));
                    replies.Add(cook);
                    break;
                case (int)GameRequestType.FastMeal:
                    // The hearth's meal is done at once for the diamonds its confirm showed.
                    CanteenHearth hastenedHearth = account.CanteenData.HearthList.Find(h => h.Index == int.Parse(Var(request, 1)));
                    replies.Add(DepositPay(account, DepositType.Unknown, GameValueType.RMB, CanteenUIHelper.GetFastCompleteCost(), new List<Item>()));
                    hastenedHearth.FinishTime = DateTime.Now;
                    Message cooked = Reply(GameLogType.CanteenHearthComplete);
                    cooked.Obj.Add(SerializationHelper.Serialize(hastenedHearth));
                    replies.Add(cooked);
                    break;
                case (int)GameRequestType.EatMeal:
                    // One of the meals is eaten: the gamer is filled by its row's fullness and has its row's buffs for
                    // their minutes (one eaten again lasts anew).
                    Meal eaten = account.CanteenData.MealList.Find(m => m.MealID == int.Parse(Var(request, 1)));
                    eaten.Number--;
                    MealSource dish = State.Meals.GetValueOrDefault(eaten.MealID, new MealSource());
                    account.CanteenData.FullValue += dish.FullValue;
                    foreach (MealBuffConfig buff in dish.BuffList)
                    {
                        account.CanteenData.BuffList.RemoveAll(b => b.MealBuffID == buff.MealBuffID);
                        account.CanteenData.BuffList.Add(new MealBuff { MealBuffID = buff.MealBuffID, ExpiredTime = DateTime.Now.AddMinutes(buff.Duration) });
                    }
                    Message eat = Reply(GameLogType.MealEat);
                    eat.AddInt(account.CanteenData.FullValue);
                    eat.Obj.Add(SerializationHelper.Serialize(eaten));
                    eat.Obj.Add(SerializationHelper.Serialize(account.CanteenData.BuffList));
                    replies.Add(eat);
                    break;
                case (int)GameRequestType.AdventureQuestQuery:
                    // The quests on offer count as refreshed once the refresh minutes since the last time are over.
                    if (account.AdventureData.LastRefreshTime.AddMinutes(AdventureRefreshMinutes) <= DateTime.Now) account.AdventureData.LastRefreshTime = DateTime.Now;
                    Message adventure = Reply(GameLogType.AdventureQuestQuery);
                    adventure.Obj.Add(SerializationHelper.Serialize(account.AdventureData.QuestList));
                    adventure.Obj.Add(SerializationHelper.Serialize(account.AdventureData.UnlockPositionList));
                    adventure.AddInt(1);
                    adventure.AddInt(AdventureRefreshMinutes);
                    adventure.AddDateTime(account.AdventureData.LastRefreshTime);
                    replies.Add(adventure);
                    break;
                case (int)GameRequestType.AdventureQuestAccept:
                    // The quest sets out with the heroes sent to it; none sent is refused.
                    List<int> sent = new List<string>(Var(request, 2).Split(',', StringSplitOptions.RemoveEmptyEntries)).ConvertAll(int.Parse);
                    if (sent.Count == 0)
                    {
                        replies.Add(Fail(GameExceptionType.HeroNotFound));
                        break;
                    }
                    AdventureQuest accepted = account.AdventureData.QuestList.Find(q => q.AdventureQuestID == int.Parse(Var(request, 1)));
                    accepted.State = AdventureQuestState.OnGoing;
                    accepted.HeroList = sent;
                    accepted.StartTime = DateTime.Now;
                    Message started = Reply(GameLogType.AdventureQuestStart);
                    started.Obj.Add(SerializationHelper.Serialize(accepted));
                    replies.Add(started);
                    break;
                case (int)GameRequestType.AdventurePositionUnlock:
                    int positionID = int.Parse(Var(request, 1));
                    account.AdventureData.UnlockPositionList.Add(positionID);
                    Message unlocked = Reply(GameLogType.AdventurePositionUnlock);
                    unlocked.Obj.Add(SerializationHelper.Serialize(account.AdventureData.UnlockPositionList));
                    unlocked.AddInt(positionID);
                    replies.Add(unlocked);
                    break;
                case (int)GameRequestType.AdventureQuestFinish:
                    // The quest leaves the list and its row's rewards go to the gamer: its drop's items, its extra drop's
                    // and its values.
                    int questID = int.Parse(Var(request, 1));
                    account.AdventureData.QuestList.RemoveAll(q => q.AdventureQuestID == questID);
                    AdventureQuestSource questRow = State.AdventureQuests.GetValueOrDefault(questID, new AdventureQuestSource());
                    List<Item> rewards = State.ItemDropGroups.GetValueOrDefault(questRow.ItemDropSourceID, new List<Item>());
                    List<Item> extraRewards = State.ItemDropGroups.GetValueOrDefault(questRow.ExtraDropID, new List<Item>());
                    replies.Add(DepositGain(account, DepositType.QuestReward, GameValueType.Unknown, 0, rewards.Concat(extraRewards).ToList()));
                    foreach (GameValue value in questRow.RewardValueList) replies.Add(DepositGain(account, DepositType.QuestReward, value.Type, value.Value, new List<Item>()));
                    Message finished = Reply(GameLogType.AdventureQuestComplete);
                    finished.AddInt(questID);
                    finished.Obj.Add(SerializationHelper.Serialize(rewards));
                    finished.Obj.Add(SerializationHelper.Serialize(extraRewards));
                    finished.Obj.Add(SerializationHelper.Serialize(questRow.RewardValueList));
                    replies.Add(finished);
                    break;
                case (int)GameRequestType.FightNormal:
                    // Vars: gamer ID, the practice battle's ID, the chosen heroes' IDs (comma-separated), pet, positions, groups.
                    // The practice battle plays its row's battle; its result is taken in Server.Battle.cs.
                    var drillGroup = BattleGroup(account, 1, Var(request, 2));
                    int drillBattleID = State.SciamachyBattles.GetValueOrDefault(int.Parse(Var(request, 1)));
                    EnterBattle(account, new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.Sciamachy, BattleID = drillBattleID, GroupList = { drillGroup } },
                        GameLogType.SciamachyEnter, replies);
                    break;
                case (int)GameRequestType.MoneyHouseQuery:
                    Message houses = Reply(GameLogType.MoneyHouseListQuery);
                    houses.Obj.Add(SerializationHelper.Serialize(account.MoneyHouseList));
                    replies.Add(houses);
                    break;
                case (int)GameRequestType.MoneyHouseUnlock:
                    // The house unlocked joins those held, at its first level.
                    MoneyHouseData built = new MoneyHouseData { HouseID = int.Parse(Var(request, 1)), Level = 1 };
                    account.MoneyHouseList.Add(built);
                    Message opened = Reply(GameLogType.MoneyHouseUnLock);
                    opened.Obj.Add(SerializationHelper.Serialize(built));
                    replies.Add(opened);
                    break;
                case (int)GameRequestType.MoneyHouseSendHero:
                    // The heroes sent replace those working in the house.
                    MoneyHouseData staffed = account.MoneyHouseList.Find(h => h.HouseID == int.Parse(Var(request, 1)));
                    staffed.HeroList = new List<string>(Var(request, 2).Split(';', StringSplitOptions.RemoveEmptyEntries)).ConvertAll(int.Parse);
                    Message staff = Reply(GameLogType.MoneyHouseRenew);
                    staff.Obj.Add(SerializationHelper.Serialize(staffed));
                    replies.Add(staff);
                    break;
                case (int)GameRequestType.MoneyHouseGainReward:
                    // The house's stored gold goes to the gamer and its store is empty again.
                    MoneyHouseData house = account.MoneyHouseList.Find(h => h.HouseID == int.Parse(Var(request, 1)));
                    replies.Add(DepositGain(account, DepositType.GetReward, GameValueType.Money, (int)house.TotalReward, new List<Item>()));
                    house.TotalReward = 0;
                    Message renewed = Reply(GameLogType.MoneyHouseRenew);
                    renewed.Obj.Add(SerializationHelper.Serialize(house));
                    replies.Add(renewed);
                    break;
                case (int)GameRequestType.QueryTechnologyList:
                    Message tech = Reply(GameLogType.TechQuery);
                    tech.Obj.Add(SerializationHelper.Serialize(account.TechData));
                    replies.Add(tech);
                    break;
                case (int)GameRequestType.UpgradeTechnology:
                    // The technology researched is learned and raises the gamer's technology level by one.
                    Technology learned = new Technology { TechnologyID = int.Parse(Var(request, 1)) };
                    account.TechData.TechList.Add(learned);
                    Message learnt = Reply(GameLogType.TechAdd);
                    learnt.Obj.Add(SerializationHelper.Serialize(learned));
                    replies.Add(learnt);
                    Message level = Reply(GameLogType.TechRefresh);
                    level.AddInt(++account.TechData.TechLevel);
                    replies.Add(level);
                    break;
                case (int)GameRequestType.ProduceTechnologyModule:
                    // The line produces for the hours of the option chosen, five modules an hour at the stand-in's rate;
                    // a line the gamer has not is refused.
                    TechnologyProductLine producing = account.TechData.ProductLineList.Find(l => l.Order == int.Parse(Var(request, 1)));
                    if (producing == null)
                    {
                        replies.Add(Fail(GameExceptionType.TechLineNotFound));
                        break;
                    }
                    int hours = int.Parse(Var(request, 2));
                    producing.RewardValue = 5 * hours;
                    producing.CompleteTime = DateTime.Now.AddHours(hours);
                    Message production = Reply(GameLogType.TechProductLineRenew);
                    production.Obj.Add(SerializationHelper.Serialize(producing));
                    replies.Add(production);
                    break;
                case (int)GameRequestType.ResetTechnology:
                    // The technologies learned are forgotten, once a day; its price in diamonds is not rebuilt.
                    account.TechData.TechList.Clear();
                    account.TechData.TechLevel = 0;
                    account.TechData.HasReset = true;
                    Message reset = Reply(GameLogType.TechReset);
                    reset.AddBool(true);
                    replies.Add(reset);
                    Message forgotten = Reply(GameLogType.TechResetExcute);
                    forgotten.Obj.Add(SerializationHelper.Serialize(account.TechData));
                    replies.Add(forgotten);
                    break;
                case (int)GameRequestType.TechnologyUpgradeRank:
                    // The technologies break through to the next rank.
                    account.TechData.Rank++;
                    account.TechData.MaxRank = Math.Max(account.TechData.MaxRank, account.TechData.Rank);
                    Message ranked = Reply(GameLogType.TechRankRenew);
                    ranked.AddInt(account.TechData.Rank);
                    ranked.AddInt(account.TechData.MaxRank);
                    replies.Add(ranked);
                    break;
                case (int)GameRequestType.RewardTechnologyProductLine:
                    // The line's modules go to the gamer and the line is free again.
                    TechnologyProductLine line = account.TechData.ProductLineList.Find(l => l.Order == int.Parse(Var(request, 1)));
                    int modules = line.RewardValue;
                    replies.Add(DepositGain(account, DepositType.AcademyProduce, GameValueType.TechModule, modules, new List<Item>()));
                    line.RewardValue = 0;
                    line.Ratio = 0;
                    Message produced = Reply(GameLogType.TechProductLineReward);
                    produced.AddInt(line.Order);
                    produced.AddInt(modules);
                    replies.Add(produced);
                    break;
            }
        }

        // The minutes after which the hotel's quests on offer count as refreshed.
        const int AdventureRefreshMinutes = 60;

        // The item's row as the server holds it (an empty one for an item it has none of).
        ItemSource ItemRow(int itemID)
        {
            return State.ItemRows.GetValueOrDefault(itemID) ?? new ItemSource();
        }

        // Takes the items from the bag, with the push the client reads; false, with the failure, when the bag holds too few
        // of one.
        static bool PayItems(Account account, List<Item> items, List<Message> replies)
        {
            if (!items.TrueForAll(item => account.Items.Exists(held => held.ItemID == item.ItemID && held.Number >= item.Number)))
            {
                replies.Add(Fail(GameExceptionType.ItemNotEnough));
                return false;
            }
            replies.Add(DepositPay(account, DepositType.Equip, GameValueType.Unknown, 0, items));
            return true;
        }

        // The values paid, each with the push the client reads.
        static void PayValues(Account account, DepositType deposit, List<GameValue> values, List<Message> replies)
        {
            foreach (GameValue value in values) replies.Add(DepositPay(account, deposit, value.Type, value.Value, new List<Item>()));
        }
    }
}
