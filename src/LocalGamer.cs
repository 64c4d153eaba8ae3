using Destiny;
using Destiny.Common.Utility;
using Destiny.Game;
using Destiny.IO;
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;

public class LocalGamer
{
	/// <summary>
	/// Copies server state into this object. Lists and data objects are assigned by reference, not
	/// cloned, so later edits through either object are seen by both.
	/// </summary>
	public void SetGamer(Gamer gamer)
	{
		this.TotalPowerSource = gamer.TotalPowerSource;
		this.TotalFashionCoin = gamer.TotalFashionCoin;
		this.TechModule = gamer.TechModule;
		this.TechBreakCoin = gamer.TechBreakCoin;
		this.CanteenCoin = gamer.CanteenCoin;
		this.SmithyCoin = gamer.SmithyCoin;
		// AvatarList and AvatarAuraList have no initializer, so they stay null until SetGamer or
		// the Lua setter assigns them.
		this.AvatarList = gamer.AvatarList;
		this.AvatarAuraList = gamer.AvatarAuraList;
		this.Slogan = gamer.Slogan;
		this.Fighting = gamer.Fighting;
		this.HasCreated = gamer.HasCreated;
		this.HasMiJingInvite = gamer.HasMiJingInvite;
		this.NextEnergyRestoreTime = gamer.NextEnergyRestoreTime;
		this.DailyBuyEnergyTimes = gamer.DailyBuyEnergyTimes;
		this.LoginDays = gamer.LoginDays;
		this.AchievementPoint = gamer.AchievementPoint;
		this.RankingPoint = gamer.RankingPoint;
		this.OmnesFragment = gamer.OmnesFragment;
		this.PowerSource = gamer.PowerSource;
		this.FashionCoin = gamer.FashionCoin;
		this.UnreadMailNumber = gamer.UnreadMailNumber;
		// ListWeiXinShared also has no initializer and is null before the first copy.
		this.ListWeiXinShared = gamer.ListWeiXinShared;
		this.ItemList = gamer.ItemList;
		this.HeroList = gamer.HeroList;
		this.QuestList = gamer.QuestList;
		this.QuestHistoryList = gamer.QuestHistoryList;
		this.CampaignHistoryList = gamer.CampaignHistoryList;
		this.CopyHistoryList = gamer.CopyHistoryList;
		this.AdventureData = gamer.AdventureData;
		this.MoneyHouseList = gamer.MoneyHouseList;
		this.LotteryData = gamer.LotteryData;
		this.WikiList = gamer.WikiList;
		this.FormationList = gamer.FormationList;
		this.GroupList = gamer.GroupList;
		this.EventDataList = gamer.EventDataList;
		this.AcademyData = gamer.AcademyData;
		this.AcademyActivityList = gamer.AcademyActivityList;
		this.AcademyFreeHeroList = gamer.AcademyFreeHeroList;
		// DateTime is a value type, so this copies the time itself and not a shared reference.
		this.AcademyNextRefreshFreeHeroTime = gamer.AcademyNextRefreshFreeHeroTime;
		this.ShopList = gamer.ShopList;
		this.ArenaData = gamer.ArenaData;
		this.ArenaShadowData = gamer.ArenaShadowData;
		this.ArenaShadowDisplay = gamer.ArenaShadowDisplay;
		this.ArenaOpponentDisplayList = gamer.ArenaOpponentDisplayList;
		this.HeroData = gamer.HeroData;
		this.PetData = gamer.PetData;
		this.QuestData = gamer.QuestData;
	}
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
	public bool HasCreated;//新手流程中，当前角色是否已经创建名字
	public bool HasMiJingInvite;//是否已经接受了挑战米精灵的邀请
	/// <summary>
	/// Until it is assigned, this holds DateTime.MinValue, not a real restore time.
	/// </summary>
	public DateTime NextEnergyRestoreTime;
	public int DailyBuyEnergyTimes;
	public int LoginDays;
	public int AchievementPoint;
	public int RankingPoint;
	public int OmnesFragment;
	public int PowerSource;
	public int FashionCoin;
	public int UnreadMailNumber;
	public Dictionary<int, bool> ListWeiXinShared;

	/// <summary>
	/// These empty defaults only matter before SetGamer runs. After that they hold whatever the
	/// gamer supplied.
	/// </summary>
	public List<Item> ItemList = new List<Item>();

	public List<Hero> HeroList = new List<Hero>();

	public List<QuestProgress> QuestList = new List<QuestProgress>();

	public List<int> QuestHistoryList = new List<int>();

	public List<CampaignHistory> CampaignHistoryList = new List<CampaignHistory>();

	public List<CopyHistory> CopyHistoryList = new List<CopyHistory>();

	public GamerAdventureData AdventureData = new GamerAdventureData();

	public List<MoneyHouseData> MoneyHouseList = new List<MoneyHouseData>();

	public GamerLotteryData LotteryData = new GamerLotteryData();

	public List<Wiki> WikiList = new List<Wiki>();

	public List<Formation> FormationList = new List<Formation>();

	public List<FormationGroup> GroupList = new List<FormationGroup>();

	public List<EventData> EventDataList = new List<EventData>();
	public GamerAcademyData AcademyData = new GamerAcademyData();

	public List<AcademyActivity> AcademyActivityList = new List<AcademyActivity>();

	public List<int> AcademyFreeHeroList = new List<int>();
	public DateTime AcademyNextRefreshFreeHeroTime;
	public List<Shop> ShopList = new List<Shop>();
	public GamerArenaData ArenaData = new GamerArenaData();
	/// <summary>
	/// ArenaShadowData and ArenaShadowDisplay start as null, unlike the other arena fields.
	/// </summary>
	public ArenaGamerData ArenaShadowData;
	public ArenaGamerDisplay ArenaShadowDisplay;
	public List<ArenaGamerDisplay> ArenaOpponentDisplayList = new List<ArenaGamerDisplay>();
	public GamerHeroData HeroData = new GamerHeroData();
	public GamerPetData PetData = new GamerPetData();
	public GamerQuestData QuestData = new GamerQuestData();
}
