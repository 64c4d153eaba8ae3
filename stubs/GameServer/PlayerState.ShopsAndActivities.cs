// The shops' and activities' player state: sign-in, recharge orders, the daily activity, shops, reputation, lotteries.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        // Today's signed windows and the month's count are SignData (PlayerState.Gamer.cs), which the login sends.
        // Recharge orders the platform has not paid: order ID -> recharge pack (VIPBuyID, a special pack's ChargeIndex).
        public Dictionary<string, int> UnpaidOrders = new Dictionary<string, int>();
        // Today's activity (DailyActivitySource), its quests' progress and buff.
        public GamerDailyActivityData DailyActivity = new GamerDailyActivityData();
        // The gamer's shops and their goods (ShopSource), as ShopQuery answers them.
        public List<Shop> ShopList = new List<Shop>();
        // The gamer's standing with each faction (ReputationSource), which opens reputation goods.
        public GamerReputationData ReputationData = new GamerReputationData();
        // The lotteries on offer and their draw counts; lottery ID -> the items its draws give in turn.
        public GamerLotteryData LotteryData = new GamerLotteryData();
        public Dictionary<int, List<Item>> LotteryPrizes = new Dictionary<int, List<Item>>();
        // Lottery ID -> the draws made, where the next draw goes on in the lottery's prizes.
        public Dictionary<int, int> LotteryDrawn = new Dictionary<int, int>();
        // The special packs (SpecialShopSource) on offer to the gamer for real money.
        public List<SpecialShop> SpecialShops = new List<SpecialShop>();
        // The times each special pack has been bought (paid orders), as the special shop shows them.
        public List<SpecialShopHistory> SpecialShopHistory = new List<SpecialShopHistory>();
        // The special activities (SpecialActivitySource) on for the gamer, and its progress in them and loop rewards' draws.
        public List<SpecialActivity> SpecialActivityList = new List<SpecialActivity>();
        public GamerSpecialActivityData SpecialActivityData = new GamerSpecialActivityData();
        // The novice quests (QuestSource NewGamerQuest) given from SpecialActivityData.FiveDaysActivityStartDate on.
        public List<QuestProgress> NoviceQuests = new List<QuestProgress>();
        // The theme collections (SpecialActivityCollectionSource) on for the gamer, with their activities and progress.
        public List<SpecialActivityCollection> SpecialActivityCollections = new List<SpecialActivityCollection>();
        // The wheel of the activity that sells RMB for RMB (its steps, each with its price and its least and most
        // draw), and the draws the wheel shows.
        public RMBBuyRMBActivity RMBBuyRMBActivity = new RMBBuyRMBActivity();
        public List<RMBBuyRMBRecord> RMBBuyRMBRecords = new List<RMBBuyRMBRecord>();
    }

    public partial class PlayerState
    {
        // The repeat quests (quest ID -> what completing one requires and the standing it gives), as QuestSource has them.
        public Dictionary<int, QuestSource> RepeatQuests = new Dictionary<int, QuestSource>();
        // A buy of money and of energy: its RMB price and what it gives (CalculationSource's BuyMoneyCost,
        // DailyBuyMoneyValue and DailyBuyEnergyCost, GlobalVar.BuyEnergyGainValue).
        public int BuyMoneyCost;
        public int BuyMoneyGain;
        public int BuyEnergyCost;
        public int BuyEnergyGain;
        // The level investment's RMB price (GlobalVar.LevelInvestmentCost).
        public int LevelInvestmentCost;
        // The online rewards (OnlineRewardSource rows): ID -> its order and rewards with their chances.
        public Dictionary<int, OnlineRewardSource> OnlineRewards = new Dictionary<int, OnlineRewardSource>();
        // The daily activities' buffs (DailyActivitySource's BuffList): activity ID -> each level's buff and price.
        public Dictionary<int, List<DailyActivityBuff>> DailyActivityBuffs = new Dictionary<int, List<DailyActivityBuff>>();
        // The special activities' groups (SpecialActivitySource's GroupList): activity ID -> each group's reward.
        public Dictionary<int, List<SpecialActivityGroup>> SpecialActivityGroups = new Dictionary<int, List<SpecialActivityGroup>>();
        // The daily activities' rewards (RewardSource rows of DailyActivitySource's groups): reward ID -> its values and items.
        public Dictionary<int, Reward> DailyActivityRewards = new Dictionary<int, Reward>();
        // The shops' refresh prices (ShopSource's RefreshCostType and RefreshCostValueList): shop ID -> its refresh.
        public Dictionary<int, ShopSource> ShopRefreshes = new Dictionary<int, ShopSource>();
        // The level investment's tiers (LevelInvestmentSource 1's RewardList: order, the level it opens at, reward ID).
        public List<ValueRewardConfig> LevelInvestmentRewards = new List<ValueRewardConfig>();
        // The rewards (RewardSource rows) the investment's tiers give: reward ID -> its values and items.
        public Dictionary<int, Reward> Rewards = new Dictionary<int, Reward>();
        // A month card's RMB price a month (CalculationSource's MonthCardCost): card level -> price.
        public Dictionary<int, int> MonthCardCosts = new Dictionary<int, int>();
        // The factions' level rewards (ReputationSource's ReputationRewardList): reputation ID -> each level's items.
        public Dictionary<int, List<ReputationReward>> ReputationRewards = new Dictionary<int, List<ReputationReward>>();
        // The theme collections' shops (SpecialActivityCollectionSource's ExchangeItemID, its ShopSource's SaleList):
        // collection ID -> the item its goods cost, and its goods.
        public Dictionary<int, int> CollectionExchangeItems = new Dictionary<int, int>();
        public Dictionary<int, List<ShopItem>> CollectionGoods = new Dictionary<int, List<ShopItem>>();
        // The theme collections' packs for real money (SpecialShopSource's ChargeIndex): pack ID -> its recharge pack.
        public Dictionary<int, int> CollectionPacks = new Dictionary<int, int>();
        // The hall's once gifts for real money (OnceRMBGiftSource's ChargeIndex): gift ID -> its recharge pack.
        public Dictionary<int, int> OnceGifts = new Dictionary<int, int>();
    }
}
