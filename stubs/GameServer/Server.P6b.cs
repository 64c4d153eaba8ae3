// P6b's requests: the bag, the tower's rooms (smithy, canteen, hotel, headquarters, money house, academy) and the wiki,
// each answered from the account's state in the positions the client's dispatcher reads.
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace GameServer
{
    public partial class Server
    {
        partial void HandleP6b(Session session, RequestData request, List<Message> replies)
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
                    // Paid before what the use gives (P6a's hero experience), as the client reads them.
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
                    // The picked ore melts in the queue for the stand-in's hour.
                    SmithyReserve melting = account.SmithyData.ReserveList.Find(r => r.Index == int.Parse(Var(request, 1)));
                    melting.ItemID = int.Parse(Var(request, 2));
                    melting.CompleteTime = DateTime.Now.AddHours(1);
                    Message reserved = Reply(GameLogType.SmithyReserve);
                    reserved.AddInt(melting.ItemID);
                    reserved.AddInt(++account.SmithyData.TotalReserveTimes);
                    reserved.Obj.Add(SerializationHelper.Serialize(melting));
                    replies.Add(reserved);
                    break;
                case (int)GameRequestType.CompleteReserve:
                    // The queue's melting is done at once; its price in diamonds is not rebuilt.
                    SmithyReserve hastened = account.SmithyData.ReserveList.Find(r => r.Index == int.Parse(Var(request, 1)));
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
                    // The reagents sold are paid and give a forge coin each (the stand-in's rate).
                    List<Item> sold = request.ObjectTable[1].Deserialize<List<Item>>();
                    int coins = 0;
                    foreach (Item item in sold) coins += item.Number;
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
                    // The equipment forged takes the place of the hero's one in its position; what it costs is not rebuilt.
                    Hero forger = account.Heroes.Find(h => h.HeroID == int.Parse(Var(request, 1)));
                    Equip forged = new Equip(int.Parse(Var(request, 2)), (EquipPosition)int.Parse(Var(request, 3)));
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
                    // The hero's equipment in the position is refined a level; what it costs is not rebuilt.
                    Hero refiner = account.Heroes.Find(h => h.HeroID == int.Parse(Var(request, 1)));
                    Equip refined = refiner.EquipList.Find(e => e.Position == (EquipPosition)int.Parse(Var(request, 2)));
                    refined.RefineLevel++;
                    Message refine = Reply(GameLogType.SmithyRefine);
                    refine.AddBool(true);
                    refine.AddInt(refiner.HeroID);
                    refine.Obj.Add(SerializationHelper.Serialize(refined));
                    replies.Add(refine);
                    break;
                case (int)GameRequestType.WeaponEnchant:
                    // The hero's weapon is offered the weapon enchants to choose from; what it costs is not rebuilt.
                    int enchanterID = int.Parse(Var(request, 1));
                    Equip enchanted = account.Heroes.Find(h => h.HeroID == enchanterID).EquipList.Find(e => e.ItemID == int.Parse(Var(request, 2)));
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
                    // The hearth's meal is done at once; its price in diamonds is not rebuilt.
                    CanteenHearth hastenedHearth = account.CanteenData.HearthList.Find(h => h.Index == int.Parse(Var(request, 1)));
                    hastenedHearth.FinishTime = DateTime.Now;
                    Message cooked = Reply(GameLogType.CanteenHearthComplete);
                    cooked.Obj.Add(SerializationHelper.Serialize(hastenedHearth));
                    replies.Add(cooked);
                    break;
                case (int)GameRequestType.EatMeal:
                    // One of the meals is eaten and fills the gamer by the stand-in's ten; its buffs are not rebuilt.
                    Meal eaten = account.CanteenData.MealList.Find(m => m.MealID == int.Parse(Var(request, 1)));
                    eaten.Number--;
                    account.CanteenData.FullValue += 10;
                    Message eat = Reply(GameLogType.MealEat);
                    eat.AddInt(account.CanteenData.FullValue);
                    eat.Obj.Add(SerializationHelper.Serialize(eaten));
                    eat.Obj.Add(SerializationHelper.Serialize(account.CanteenData.BuffList));
                    replies.Add(eat);
                    break;
                case (int)GameRequestType.AdventureQuestQuery:
                    Message adventure = Reply(GameLogType.AdventureQuestQuery);
                    adventure.Obj.Add(SerializationHelper.Serialize(account.AdventureData.QuestList));
                    adventure.Obj.Add(SerializationHelper.Serialize(account.AdventureData.UnlockPositionList));
                    adventure.AddInt(1);
                    adventure.AddInt(60);
                    adventure.AddDateTime(account.AdventureData.LastRefreshTime);
                    replies.Add(adventure);
                    break;
                case (int)GameRequestType.AdventureQuestAccept:
                    // The quest sets out with the heroes sent to it.
                    AdventureQuest accepted = account.AdventureData.QuestList.Find(q => q.AdventureQuestID == int.Parse(Var(request, 1)));
                    accepted.State = AdventureQuestState.OnGoing;
                    accepted.HeroList = new List<string>(Var(request, 2).Split(',')).ConvertAll(int.Parse);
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
                    // The quest leaves the list and its reward, a stand-in's one iron, goes to the bag.
                    int questID = int.Parse(Var(request, 1));
                    account.AdventureData.QuestList.RemoveAll(q => q.AdventureQuestID == questID);
                    var rewards = new List<Item> { new Item(501, 1) };
                    replies.Add(DepositGain(account, DepositType.QuestReward, GameValueType.Unknown, 0, rewards));
                    Message finished = Reply(GameLogType.AdventureQuestComplete);
                    finished.AddInt(questID);
                    finished.Obj.Add(SerializationHelper.Serialize(rewards));
                    finished.Obj.Add(SerializationHelper.Serialize(new List<Item>()));
                    finished.Obj.Add(SerializationHelper.Serialize(new List<GameValue>()));
                    replies.Add(finished);
                    break;
                case (int)GameRequestType.FightNormal:
                    // Vars: gamer ID, the practice battle's ID, the chosen heroes' IDs (comma-separated), pet, positions, groups.
                    // Every practice battle of the stand-in plays battle 1; its result is taken by the battle's part.
                    var drillGroup = BattleGroup(account, 1, Var(request, 2));
                    account.Battle = new BattleInfo { UniqueID = Guid.NewGuid(), Type = BattleType.Sciamachy, BattleID = 1, GroupList = { drillGroup } };
                    Message drillStart = Reply(GameLogType.BattleStart);
                    drillStart.AddDateTime(DateTime.Now);
                    replies.Add(drillStart);
                    Message drill = Reply(GameLogType.SciamachyEnter);
                    drill.Obj.Add(SerializationHelper.Serialize(account.Battle));
                    replies.Add(drill);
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
                    // The technology researched is learned; what it costs is not rebuilt.
                    Technology learned = new Technology { TechnologyID = int.Parse(Var(request, 1)) };
                    account.TechData.TechList.Add(learned);
                    Message learnt = Reply(GameLogType.TechAdd);
                    learnt.Obj.Add(SerializationHelper.Serialize(learned));
                    replies.Add(learnt);
                    break;
                case (int)GameRequestType.ProduceTechnologyModule:
                    // The line produces for the hours of the option chosen, five modules an hour at the stand-in's rate.
                    TechnologyProductLine producing = account.TechData.ProductLineList.Find(l => l.Order == int.Parse(Var(request, 1)));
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
    }
}
