// The gamer's player state: the rest of what the gamer's info carries at login (GamerDispatcher.GamerInfoQuery), named as
// LocalGamer names it.
using System;
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        // Comma-separated window types the gamer closed for good.
        public string ClosedWindowList = string.Empty;
        public Guid CurrentMiJingID;
        public int ForgeCoin;
        public int PvPToken;
        public int AvatarAura;
        public int AirshipID;
        public int Fighting;
        public int DailyBuyMoneyTimes;
        public int DailyBuyEnergyTimes;
        public int TotalReserveTimes;
        public int GuildCoin;
        public int StoneCoin;
        public int DailyQuestPoint;
        public int VoidTestCoin;
        public int ForgeCoinBlue;
        public int ForgeCoinPurple;
        public int TechCoin;
        public int ReputationCoin;
        public int RewardOnlineTime;
        public int LoginDays;
        public int AchievementPoint;
        public int RankingPoint;
        public int OmnesFragment;
        public int PowerSource;
        public int FashionCoin;
        public int TechModule;
        public int TechBreakCoin;
        public int SmithyCoin;
        public int CanteenCoin;
        public int AirshipTranportTimes;
        public int ShareRewardID;
        public bool HasBindMobile;
        public DateTime NextVIPBuyTime;
        public DateTime NextEnergyRestoreTime;
        // When the day's airship trips come back: the next day.
        public DateTime NextAirshipTransportTime = DateTime.Today.AddDays(1);
        public DateTime NextChangeNameDate;
        public DateTime NextShareRewardTime;
        public Passport Passport = new Passport();
        public GamerPetData PetData = new GamerPetData();
        public GamerQuestData QuestData = new GamerQuestData();
        public List<CampaignHistory> CampaignHistoryList = new List<CampaignHistory>();
        public List<Formation> FormationList = new List<Formation>();
        public GamerAcademyData AcademyData = new GamerAcademyData();
        public List<Wiki> WikiList = new List<Wiki>();
        public List<ServerShop> ServerShopList = new List<ServerShop>();
        public List<GameNotice> NoticeList = new List<GameNotice>();
        public List<OperateConfirmType> OperateConfirmList = new List<OperateConfirmType>();
        public List<Reward> RewardList = new List<Reward>();
        public List<RewardHistory> RewardHistoryList = new List<RewardHistory>();
        public GamerSignData SignData = new GamerSignData();
        public List<MissionHistory> MissionHistoryList = new List<MissionHistory>();
        public GamerSecretLandData SecretLandData = new GamerSecretLandData();
        public List<int> RewardedMapChestList = new List<int>();
        public GamerHeroData HeroData = new GamerHeroData();
        public List<int> UnlockRoomList = new List<int>();
        public GamerVIPData VIPData = new GamerVIPData();
        public GamerGuildData GuildData = new GamerGuildData();
        public GamerOnLineRewardData OnlineRewardData = new GamerOnLineRewardData();
        public List<FormationGroup> GroupList = new List<FormationGroup>();
        public GamerAdventureGuideData AdventureGuideData = new GamerAdventureGuideData();
        public List<Astrology> CurListAstrology = new List<Astrology>();
        public List<int> CurrentSpecialActivityCollectionIDList = new List<int>();
        public List<Collection> CollectionList = new List<Collection>();
    }
}
