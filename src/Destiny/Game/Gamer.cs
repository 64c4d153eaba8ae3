/*
 * Plain class of public fields with no ProtoBuf attributes, holding currencies, counters, flags,
 * times and the gamer's collections. No field has an initializer or constructor, so every list,
 * dictionary and data object is null until it is assigned. Code reading it must check for null
 * first.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A gamer's saved state as LocalGamer.SetGamer copies it.
    /// </summary>
    public class Gamer
    {
        /// <summary>
        /// TotalPowerSource and PowerSource, like TotalFashionCoin and FashionCoin, are separate
        /// fields. Nothing here keeps them in step.
        /// </summary>
        public int TotalPowerSource;
        public int TotalFashionCoin;
        public int TechModule;
        public int TechBreakCoin;
        public int CanteenCoin;
        public int SmithyCoin;
        public List<int> AvatarList;
        public List<int> AvatarAuraList;
        public string Slogan;
        public int Fighting;
        public bool HasCreated;
        public bool HasMiJingInvite;
        public DateTime NextEnergyRestoreTime;
        public int DailyBuyEnergyTimes;
        public int LoginDays;
        public int AchievementPoint;
        public int RankingPoint;
        public int OmnesFragment;
        public int PowerSource;
        public int FashionCoin;
        public int UnreadMailNumber;
        /// <summary>
        /// Null until assigned, like every collection in this class.
        /// </summary>
        public Dictionary<int, bool> ListWeiXinShared;
        public List<Item> ItemList;
        public List<Hero> HeroList;
        public List<QuestProgress> QuestList;
        public List<int> QuestHistoryList;
        public List<CampaignHistory> CampaignHistoryList;
        public List<CopyHistory> CopyHistoryList;
        public GamerAdventureData AdventureData;
        public List<MoneyHouseData> MoneyHouseList;
        public GamerLotteryData LotteryData;
        public List<Wiki> WikiList;
        public List<Formation> FormationList;
        public List<FormationGroup> GroupList;
        public List<EventData> EventDataList;
        public GamerAcademyData AcademyData;
        public List<AcademyActivity> AcademyActivityList;
        public List<int> AcademyFreeHeroList;
        public DateTime AcademyNextRefreshFreeHeroTime;
        public List<Shop> ShopList;
        /// <summary>
        /// ArenaData, ArenaShadowData, ArenaShadowDisplay and ArenaOpponentDisplayList are
        /// independent fields.
        /// </summary>
        public GamerArenaData ArenaData;
        public ArenaGamerData ArenaShadowData;
        public ArenaGamerDisplay ArenaShadowDisplay;
        public List<ArenaGamerDisplay> ArenaOpponentDisplayList;
        public GamerHeroData HeroData;
        public GamerPetData PetData;
        public GamerQuestData QuestData;
    }
}
