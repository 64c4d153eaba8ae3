/*
 * Loads a LocalGamer from a Gamer by copying each property onto the property of the same name on
 * this object. It covers the same properties, in the same order, that the LocalGamerWrap setters
 * let Lua assign one at a time.
 */
using Destiny;
using Destiny.Game;
using System;
using System.Collections.Generic;

public partial class LocalGamer
{
	/// <summary>
	/// A null gamer throws NullReferenceException on the first read, before any property of this
	/// object has been changed.
	/// </summary>
	public void SetGamer(Gamer gamer)
	{
		this.TotalPowerSource = gamer.TotalPowerSource;
		this.TotalFashionCoin = gamer.TotalFashionCoin;
		this.TechModule = gamer.TechModule;
		this.TechBreakCoin = gamer.TechBreakCoin;
		this.CanteenCoin = gamer.CanteenCoin;
		this.SmithyCoin = gamer.SmithyCoin;
		this.AvatarList = gamer.AvatarList;
		this.AvatarAuraList = gamer.AvatarAuraList;
		this.Slogan = gamer.Slogan;
		this.Fighting = gamer.Fighting;
		this.HasCreated = gamer.HasCreated;
		this.HasMiJingInvite = gamer.HasMiJingInvite;
		// DateTime values are copied as values. The list and data-object properties receive
		// whatever gamer's getters return.
		this.NextEnergyRestoreTime = gamer.NextEnergyRestoreTime;
		this.DailyBuyEnergyTimes = gamer.DailyBuyEnergyTimes;
		this.LoginDays = gamer.LoginDays;
		this.AchievementPoint = gamer.AchievementPoint;
		this.RankingPoint = gamer.RankingPoint;
		this.OmnesFragment = gamer.OmnesFragment;
		this.PowerSource = gamer.PowerSource;
		this.FashionCoin = gamer.FashionCoin;
		this.UnreadMailNumber = gamer.UnreadMailNumber;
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
}
