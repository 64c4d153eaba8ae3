/*
 * Quest-related UI helpers for a game client. QuestDirection turns a quest's Redirection into the
 * right window, tower room, scene or town action. IsDirectionLocked runs the matching checks
 * without opening anything, so a caller can disable a jump button beforehand. The remaining
 * methods shape quest data for display: grid removal with a slide animation, zone grouping, a
 * two-slot progress array, objective counters, daily reward lookup and world-quest condition text.
 * All state is read from LocalCache.Gamer and SourceCache lookups; the only write is
 * LocalCache.SmithyOreItem.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Random = UnityEngine.Random;

public static class QuestUIHelper
{
	/// <summary>
	/// Slides every sibling after t by one cell over 0.3 seconds to close the gap, then destroys t.
	/// A vertical grid moves children up by cellHeight on y; a horizontal grid moves them left by
	/// cellWidth on x. If t is not in the child list, IndexOf gives -1 and the loop moves every
	/// child.
	/// </summary>
	public static void GridRemoveChild(this UIGrid grid, Transform t, bool isHorizon)
	{
		var offset = !isHorizon ? new Vector3(0, grid.cellHeight, 0) : new Vector3(-grid.cellWidth, 0, 0);
		var childList = grid.GetChildList();
		int index = childList.IndexOf(t);
		for(int i = index + 1; i < childList.Count; i++)
		{
			var child = childList[i];
			TweenPosition.Begin(child.gameObject, 0.3f, child.localPosition + offset);
		}
		// Unity destroys the object at the end of the frame, so t still occupies its slot while
		// the tweens start.
		GameObject.Destroy(t.gameObject);
	}
	/// <summary>
	/// Dispatches on redirection.Type. Most cases first check the system lock and return silently
	/// when it is locked. After that the ID string is parsed as needed and one destination is
	/// opened. Extra vars are read only by the Dungeons case. Types with an empty case, or with no
	/// case at all, do nothing.
	/// </summary>
	public static void QuestDirection(Redirection redirection , params object[] vars)
	{
		// Every jump is refused with a message until the gamer has been created.
		if(!LocalCache.Gamer.HasCreated)
		{
			UIManager.ShowTransMessage("Msg_NolinkInNovice");
			return;
		}
		switch(redirection.Type)
		{
		case RedirectionType.Campaign:
			break;
		case RedirectionType.Lottery:
			if(SystemLockHelper.IsSystemLock(SystemType.Lottery))
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.Association , false, 2);
			break;
		case RedirectionType.Copy:
			if(SystemLockHelper.IsSystemLock(SystemType.Copy))
			{
				return;
			}
			// ID "0" means the copy list itself rather than a specific copy.
			int id = int.Parse(redirection.ID);
			if(id != 0)
			{
				CopySource copy = SourceCache<CopySource>.GetSource(id);
				// Copies above level 1 open the treasure view of the chapter that contains them;
				// level-1 copies open the copy detail.
				if(copy.CopyLevel > 1)
				{
					ChapterSource c = CopyUIHelper.GetChapteByCopy(id);
					if(c == null)
					{
						return ;
					}
					WindowManager.OpenWindow(WindowType.CopyTreasure , false , c.ChapterID);
				}else{
					UIManager.ShowCopyDetail(id);
				}
			}else{
				WindowManager.OpenWindow(WindowType.Copy , false );
			}
			break;
		case RedirectionType.Achievement:
			WindowManager.OpenWindow(WindowType.Achievement , false , (int)Destiny.Tools.UI.AchievementWindowTabType.Cumulative);
			break;
		case RedirectionType.Dungeons:
			// An empty ID exits the switch without opening anything.
			if(redirection.ID == string.Empty)
			{
				break;
			}
			int sid = int.Parse(redirection.ID);
			SecretLandSource dunge = SourceCache<SecretLandSource>.GetSource(sid);
			if(dunge == null)
			{
				UIManager.ShowTransMessage("Msg_WrongConfigID");
				return;
			}
			if(dunge.Type == SecretLandType.Always){
				// Optional vars supply x, y and maxNumber in that order; each missing position
				// becomes 0. For example, vars (3, 7) gives x=3, y=7, maxNumber=0.
				int x = vars.Length <= 0 ? 0 : (int)vars.Get(0);
				int y = vars.Length <= 1 ? 0 : (int)vars.Get(1);
				int maxNumber = vars.Length <= 2 ? 0 : (int)vars.Get(2);
				WindowManager.OpenWindow(WindowType.DungeonDetail , false, sid , x , y , maxNumber);
			}else{
				WindowManager.OpenWindow(WindowType.SecretLandDetail , false, sid);
			}
			break;
		case RedirectionType.ArenaShop:
			WindowManager.OpenWindow(WindowType.Arena, false, 1);
			break;
		case RedirectionType.Acitivity:
			if(!ActivityUIHelper.IsSpecialActivityOpen(2))
			{
				UIManager.ShowTransMessage("Msg_ActivityUnOpen");
				return;
			}
			WindowManager.OpenWindow(WindowType.ActivityHall, false, (int)Destiny.Tools.UI.ActivityWindowTabType.CelebrationActivity);
			break;
		case RedirectionType.Shop:
			if(SystemLockHelper.IsSystemLock(SystemType.RoomShop))
			{
				return;
			}
			// No ID opens the shop room on tab 0. A known shop ID maps its ShopType to that shop's
			// own room or window. A shop type missing from the inner switch opens nothing.
			if(string.IsNullOrEmpty(redirection.ID)){
				TowerManager.OpenRoom(TowerRoomType.Shop, 0);
				break;
			}
			int sId = int.Parse(redirection.ID);
			ShopSource source = SourceCache<ShopSource>.GetSource(sId);
			if(source != null)
			{
				switch(source.Type)
				{
				case ShopType.SmithyCoinMarket:
					TowerManager.OpenRoom(TowerRoomType.Smithy, (int)SmithyViewType.Shop);
					break;
				case ShopType.Canteen:
					TowerManager.OpenRoom(TowerRoomType.Canteen , (int)Destiny.Tools.UI.CanteenWindowTabType.FoodShop);
					break;
				case ShopType.Arena:
					WindowManager.OpenWindow(WindowType.Arena , false , 1);
					break;
				case ShopType.RankingMatch:
					WindowManager.OpenWindow(WindowType.RankingGame, false, (int)Destiny.Tools.UI.RankingGameWindowTabType.Shop);
					break;
				case ShopType.Reputation:
					WindowManager.OpenWindow(WindowType.NPCShop, false, sId);
					break;
				case ShopType.Guild:
					WindowManager.OpenWindow(WindowType.Association, false, (int)Destiny.Tools.UI.AssociationWindowTabType.Shop);
					break;
				case ShopType.VoidTest:
					LoadManager.LoadScene(SceneType.VoidScene, WindowType.VoidWindow, (int)Destiny.Tools.UI.VoidTestWindowShopTabType.Soul);
					break;
				case ShopType.OmnesMarket:
					TowerManager.OpenRoom(TowerRoomType.Shop, 2);
					break;
				case ShopType.PowerSourceMarket:
					TowerManager.OpenRoom(TowerRoomType.Shop, 1);
					break;
				case ShopType.FashionCoinMarket:
					TowerManager.OpenRoom(TowerRoomType.Shop, 3);
					break;
				}
			}else{
				// An ID with no shop config also falls back to shop room tab 0.
				TowerManager.OpenRoom(TowerRoomType.Shop, 0);
			}
			break;
		case RedirectionType.AcademyShop:
			if(SystemLockHelper.IsSystemLock(SystemType.RoomAcademy))
			{
				return;
			}
			TowerManager.OpenRoom(TowerRoomType.Academy , 1);
			break;
		case RedirectionType.Quest:
			WindowManager.OpenWindow(WindowType.Quest , false);
			break;
		case RedirectionType.EquipForge:
			TowerManager.OpenRoom(TowerRoomType.Smithy, 2);
			break;
		case RedirectionType.Arena:
			if(SystemLockHelper.IsSystemLock(SystemType.Arena))
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.Arena , false );
			break;
		case RedirectionType.EquipDecompose:
			TowerManager.OpenRoom(TowerRoomType.Smithy, (int)SmithyViewType.Disenchant);
			break;
		case RedirectionType.Treasuremap:
			if(SystemLockHelper.IsSystemLock(SystemType.Treasuremap))
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.Treasure , false , 0);
			break;
		#region RedirectionType.MiJingUI
		case RedirectionType.MiJingUI:
			if(SystemLockHelper.IsSystemLock(SystemType.MiJing))
			{
				return;
			}
			// Empty or unparsable IDs open the general SecretLand window instead of a specific
			// entry.
			if(string.IsNullOrEmpty(redirection.ID))
			{
				WindowManager.OpenWindow(WindowType.SecretLand, false);
				return;
			}
			int mijingid = 0;
			try{
				mijingid = int.Parse(redirection.ID);
			}catch(Exception)
			{
				WindowManager.OpenWindow(WindowType.SecretLand, false);
				break;
			}
			MiJingSource source1 = SourceCache<MiJingSource>.GetSource(mijingid);
			if(source1 == null)
			{
				return;
			}
			// GuildBoss and Multiple modes go to the team tab. Every other mode enters a town
			// through one of the gamer's slots for this entry.
			if (source1.Mode == MiJingMode.GuildBoss ||  source1.Mode == MiJingMode.Multiple)
			{
                WindowManager.OpenWindow(WindowType.SecretLand, false, (int)Destiny.Tools.UI.SecretLandWindowTabType.Team);
			}
			else
			{
				// Prefers a slot whose status is Open or ReOpen and otherwise takes the first
				// matching slot. No slot, or a Close status, shows the entry name followed by a
				// translated message.
				var mijingSlotInfos = LocalCache.Gamer.MiJingData.SlotList.Where(t=>source1.MiJingID == t.MiJingActivity.MiJingID).ToList();
				var slotInfo = mijingSlotInfos.Where(t => t.Status == MiJingDoorInfoStatus.Open || t.Status == MiJingDoorInfoStatus.ReOpen).FirstOrDefault();
				if (slotInfo == null)
				{
					slotInfo = mijingSlotInfos.FirstOrDefault();
				}
				if (slotInfo == null || slotInfo.Status == MiJingDoorInfoStatus.Close)
				{
					UIManager.ShowMessage(source1.Name + TranslationHelper.Translate("Msg_NotOpen"));
					return;
				}
				TownManager.EnterMijingInTown(slotInfo.TownID, BattleItemType.Mijing);
			}
			break;
		#endregion
		case RedirectionType.EquipRefine:
			WindowManager.OpenWindow(WindowType.Hero, false );
			break;
		case RedirectionType.BuyEnergy:
			UIManager.OpenBuyEnergy();
			break;
		case RedirectionType.BuyMoney:
			UIManager.OpenBuyGold();
			break;
		case RedirectionType.VoidTest:
			if(SystemLockHelper.IsSystemLock(SystemType.VoidTest))
			{
				return;
			}
			LoadManager.LoadScene(SceneType.VoidScene);
			break;
		case RedirectionType.VoidTestShop:
			if(SystemLockHelper.IsSystemLock(SystemType.VoidTest))
			{
				return;
			}
			LoadManager.LoadScene(SceneType.VoidScene , WindowType.VoidWindow, (int)Destiny.Tools.UI.VoidTestWindowShopTabType.Coin );
			break;
		case RedirectionType.Canteen:
			if(SystemLockHelper.IsSystemLock(SystemType.RoomCanteen))
			{
				return;
			}
			// An empty ID exits the switch without opening anything.
			if(redirection.ID == string.Empty)
			{
				break;
			}
			int type = int.Parse(redirection.ID);
			// Tab indexes above 2 become 0. For example, "5" opens tab 0 and "2" opens tab 2.
			// Negative values pass through unchanged.
			type = type <= 2 ? type : 0;
			TowerManager.OpenRoom(TowerRoomType.Canteen , type);
			break;
		case RedirectionType.TotalSign:
			WindowManager.OpenWindow(WindowType.Sign , false , 1);
			break;
		case RedirectionType.NoviceReward:
			// The remaining time is truncated to int. A negative value shows a message and opens
			// nothing.
			int ti = (int)TimeHelper.GetRemainTime(LocalCache.Gamer.NoviceQuestExpireTime);
			if(ti < 0)
			{
				UIManager.ShowTransMessage("Msg_XSTZHDYJS");
				return ;
			}
			WindowManager.OpenWindow(WindowType.NoviceReward);
			break;
		case RedirectionType.PrestigeShop:
			// An empty ID, or the value 0, opens nothing.
			int npcShopId = redirection.ID != string.Empty ? int.Parse(redirection.ID) : 0;
			if(npcShopId == 0)
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.NPCShop , false , npcShopId );
			break;
		case RedirectionType.DailyQuest:
			WindowManager.OpenWindow(WindowType.QuestDaily , false);
			break;
		case RedirectionType.TreasuremapBox:
			if(SystemLockHelper.IsSystemLock(SystemType.Treasuremap))
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.Treasure, false, 1);
			break;
		case RedirectionType.PrestigeReward:
			if(string.IsNullOrEmpty(redirection.ID))
			{
				return;
			}
			int levelId = int.Parse(redirection.ID);
			ReputationSource level = SourceCache<ReputationSource>.GetSource(levelId);
			if(level == null)
			{
				return;
			}

			// The report tab opens only when the reputation behind this level config is active.
			// Otherwise the level name is shown with a translated message.
			bool isReputationActive1 = ReputationUIHelper.IsReputationActive(level.ReputationID);
			if(!isReputationActive1)
			{
				UIManager.ShowMessage(level.Name + TranslationHelper.Translate("Msg_NotGet"));
				return;
			}

			WindowManager.OpenWindow(WindowType.VentureLicence , false , (int)Destiny.Tools.UI.VentureLicenceTabType.Report, levelId);
			break;
		case RedirectionType.SmithyOre:
			// The parsed ID is stored in LocalCache before the smithy room opens on tab 6.
			LocalCache.SmithyOreItem = int.Parse(redirection.ID);
			TowerManager.OpenRoom(TowerRoomType.Smithy, 6);
			break;
		case RedirectionType.GainGod:
			WindowManager.OpenWindow(WindowType.Pet, false , int.Parse(redirection.ID));
			break;
		case RedirectionType.WorldQuest:
			if(SystemLockHelper.IsSystemLock(SystemType.WorldQuest))
			{
				return;
			}
			// An ID with at least three '|'-separated parts enters a town NPC using parts 1 and 2;
			// part 0 is not read. For example, "a|12|34" calls EnterNPCInTown(12, 34). Shorter IDs
			// open the world tab of the quest window.
			var str = redirection.ID.Split('|');
			if(str.Length > 2)
			{
				int tid= int.Parse(str.Get(1));
				int npcid = int.Parse(str.Get(2));
				TownManager.EnterNPCInTown(tid , npcid);
			}else{
				WindowManager.OpenWindow(WindowType.Quest, false, (int)Destiny.Tools.UI.QuestWindowTabType.World);
			}
			break;
		case RedirectionType.AdventureGuide:
			if(SystemLockHelper.IsSystemLock(SystemType.AdventureGuide))
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.AdventureGuide );
			break;
		case RedirectionType.Wanted:
			if(SystemLockHelper.IsSystemLock(SystemType.Wanted))
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.WantedList);
			break;
		case RedirectionType.RankingGame:
			if(SystemLockHelper.IsSystemLock(SystemType.RankingGame))
			{
				return;
			}
			if(string.IsNullOrEmpty(redirection.ID))
			{
				WindowManager.OpenWindow(WindowType.RankingGame);
			}else{
				// Only ID 1 selects the shop tab; any other number opens the default view.
				int type1 = int.Parse(redirection.ID);
				if(type1 == 1)
				{
					WindowManager.OpenWindow(WindowType.RankingGame, false , (int)Destiny.Tools.UI.RankingGameWindowTabType.Shop);
				}else{
					WindowManager.OpenWindow(WindowType.RankingGame);
				}
			}
			break;
		case RedirectionType.SpecialShop:
			if(LocalCache.Gamer.SpecialShopList.Count == 0)
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.ActivityHall, false, (int)Destiny.Tools.UI.ActivityWindowTabType.SpecialShopActivity);
			break;
		case RedirectionType.CopyTreasure:
			if(SystemLockHelper.IsSystemLock(SystemType.Copy))
			{
				return;
			}
			// Unlike the Copy case, ID 0 or a copy of level 1 or below opens nothing here.
			int copyId = int.Parse(redirection.ID);
			if(copyId != 0)
			{
				CopySource copy1 = SourceCache<CopySource>.GetSource(copyId);
				if(copy1.CopyLevel > 1)
				{
					ChapterSource c = CopyUIHelper.GetChapteByCopy(copyId);
					if(c == null)
						return ;
					WindowManager.OpenWindow(WindowType.CopyTreasure , false , c.ChapterID);
				}
			}
			break;
		case RedirectionType.AdventurePoint:
			LoadManager.LoadZoneMap(int.Parse(redirection.ID));
			break;
		case RedirectionType.ThemeActivityShop:
			break;
		case RedirectionType.EquipReform:
			if(SystemLockHelper.IsSystemLock(SystemType.EquipReform))
			{
				return;
			}
			TowerManager.OpenRoom(TowerRoomType.Smithy, (int)SmithyViewType.Baptise);
			break;
		case RedirectionType.HeroUnlock:
			if(SystemLockHelper.IsSystemLock(SystemType.Lottery))
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.Association, false, (int)Destiny.Tools.UI.AssociationWindowTabType.Lottery);
			break;
		case RedirectionType.ExchangeCDKey:
			// Opens the code-entry tab only when the global flag equals exactly 1.
			if(GlobalVar.IsCDKeyOpen != 1)
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.Setting , false , (int)Destiny.Tools.UI.SettingWindowTabType.ReceiveCode);
			break;
		case RedirectionType.Fashion:
			break;
		case RedirectionType.SpecialActivity:
			break;
		case RedirectionType.TestReward:
			break;
		case RedirectionType.ThemeActivity:
			if(SystemLockHelper.IsSystemLock(SystemType.ThemeActivity))
			{
				return;
			}
			int themeId = int.Parse(redirection.ID);
			// Opens the window only when the requested theme ID matches the first entry of the
			// gamer's current collection ID list.
			int hostingId = LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Get(0);
			if(hostingId == themeId)
				WindowManager.OpenWindow(WindowType.ThemeActivity);
			else
				UIManager.ShowTransMessage("Msg_ActivityUnOpen");
			break;
		case RedirectionType.GuildPointBattle:
			break;
		case RedirectionType.Gruop:
			if(SystemLockHelper.IsSystemLock(SystemType.Group))
			{
				return;
			}
			WindowManager.OpenWindow(WindowType.Hero, false , (int)Destiny.Tools.UI.HeroWindowTabType.Team);
			break;
		}

	}

	/// <summary>
	/// 指定任务前置条件是否满足, 包括系统解锁条件和等级条件
	/// </summary>
	/// <param name="redirection"></param>
	public static bool IsDirectionLocked(Redirection redirection)
	{
		// Returns true when the jump should be treated as unavailable. Each case passes false as
		// the second argument of IsSystemLock, unlike the one-argument calls in QuestDirection.
		// Types with no case here, such as VoidTestShop, SpecialShop or CopyTreasure, report
		// false.
		switch(redirection.Type)
		{
		case RedirectionType.Lottery:
			return SystemLockHelper.IsSystemLock(SystemType.Lottery, false);
		case RedirectionType.Copy:
			bool isSystemLock = SystemLockHelper.IsSystemLock(SystemType.Copy, false);
			// A nonzero copy ID adds a per-copy check: an unlocked system still counts as locked
			// if that copy is not unlocked.
			int copyId = int.Parse(redirection.ID);
			if (!isSystemLock && copyId != 0)
				isSystemLock = CopyUIHelper.IsCopyUnlocked(copyId) ? isSystemLock : true;
			return isSystemLock;

		case RedirectionType.Dungeons:
			return SystemLockHelper.IsSystemLock(SystemType.DungonSweep, false);
		case RedirectionType.ArenaShop:
			return SystemLockHelper.IsSystemLock(SystemType.Arena, false);
		case RedirectionType.Acitivity:
			return !ActivityUIHelper.IsSpecialActivityOpen(2);
		case RedirectionType.Shop:
			return SystemLockHelper.IsSystemLock(SystemType.RoomShop, false);
		case RedirectionType.AcademyShop:
			return SystemLockHelper.IsSystemLock(SystemType.RoomAcademy, false);
		case RedirectionType.Quest:
			return SystemLockHelper.IsSystemLock(SystemType.QuestWindow, false);
		case RedirectionType.EquipForge:
			return SystemLockHelper.IsSystemLock(SystemType.RoomSmithy, false);
		case RedirectionType.Arena:
			return SystemLockHelper.IsSystemLock(SystemType.Arena, false);
		case RedirectionType.Treasuremap:
			return SystemLockHelper.IsSystemLock(SystemType.Treasuremap, false);
		case RedirectionType.MiJingUI:
			return SystemLockHelper.IsSystemLock(SystemType.MiJing, false);
		case RedirectionType.Canteen:
			return SystemLockHelper.IsSystemLock(SystemType.RoomCanteen, false);
		case RedirectionType.EquipRefine:
			return SystemLockHelper.IsSystemLock(SystemType.HeroEquipRefine, false);
		case RedirectionType.BuyMoney:
			// Buy cases count as locked when the gamer cannot pay the next purchase in RMB. The
			// cost comes from today's purchase count.
			int c = FormulaHelper.GetBuyMoneyCost(LocalCache.Gamer.DailyBuyMoneyTimes , 1);
			return !GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, c);
		case RedirectionType.BuyEnergy:
			int c1 = Calculation.Instance().GetDailyBuyEnergyCost(LocalCache.Gamer.DailyBuyEnergyTimes);
			return !GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, c1);
		case RedirectionType.VoidTest:
			return SystemLockHelper.IsSystemLock(SystemType.VoidTest, false);
		case RedirectionType.TotalSign:
			return SystemLockHelper.IsSystemLock(SystemType.SignDaily, false);
		case RedirectionType.NoviceReward:
			int ti = (int)TimeHelper.GetRemainTime(LocalCache.Gamer.NoviceQuestExpireTime);
			return ti < 0;
		case RedirectionType.TreasuremapBox:
			return SystemLockHelper.IsSystemLock(SystemType.Treasuremap, false);
		case RedirectionType.PrestigeReward:
			// A missing ID or config reports unlocked (false), whereas QuestDirection simply
			// returns in those cases.
			if(string.IsNullOrEmpty(redirection.ID))
			{
				return false;
			}
			int levelId = int.Parse(redirection.ID);
			ReputationSource level = SourceCache<ReputationSource>.GetSource(levelId);
			if(level == null)
			{
				return false;
			}
			return !ReputationUIHelper.IsReputationActive(level.ReputationID);
		case RedirectionType.GainGod:
			return SystemLockHelper.IsSystemLock(SystemType.PetWindow, false);
		case RedirectionType.AdventureGuide:
			return SystemLockHelper.IsSystemLock(SystemType.AdventureGuide, false);
		case RedirectionType.RankingGame:
			return SystemLockHelper.IsSystemLock(SystemType.RankingGame, false);
		case RedirectionType.Wanted:
			return SystemLockHelper.IsSystemLock(SystemType.Wanted, false);
		case RedirectionType.WorldQuest:
			return SystemLockHelper.IsSystemLock(SystemType.WorldQuest, false);

		default:
			return false;
		}
	}

	/// <summary>
	/// 转换任务图标类型
	/// </summary>
	public static string GetQuestTypeIcon(QuestType questType)
	{
		// Drama gives "type_1", DramaBranch gives "type_2" and Daily gives "type_3". Any other
		// type also falls back to "type_1".
		switch (questType)
		{
			case QuestType.Drama:
				return "type_1";
			case QuestType.DramaBranch:
				return "type_2";
			case QuestType.Daily:
				return "type_3";
		}

		return "type_1";
	}

	/// <summary>
	/// 将任务列表转化为按地图区分的列表
	/// </summary>
	public static List<ZoneQuest_UI> ToZoneQuestList(this List<QuestProgress> questList)
	{
		// Groups quests by their NPCZoneID while keeping the order in which each zone first
		// appears, and keeps quest order inside each group. Every quest does a linear search over
		// the groups built so far. A null input gives an empty list.
		List<ZoneQuest_UI> list = new List<ZoneQuest_UI>();
		
		if(questList == null)
		{
			 return list;
		}
		
		ZoneQuest_UI zoneSource = null;
		
		for(int i = 0; i < questList.Count; i ++)
		{
			int zoneId = questList.Get(i).Data.NPCZoneID;
			zoneSource = list.Find(t=>t.ZoneID == zoneId);
			
			if(zoneSource == null)
			{
				zoneSource = new ZoneQuest_UI();
				zoneSource.ZoneID = zoneId;
				list.Add(zoneSource);
			}
			
			zoneSource.listQuest.Add(questList[i]);
		}
		
		return list;
	}

	/// <summary>
	/// 配置任务进度(索引0：进度值；索引1：进度最大值)
	/// </summary>
	public static int[] SetQuestProgress(QuestSource questData)
	{
		// Returns {value, max}, and max is always at least 1. A rewarded or completed quest gives
		// {1, 1}. With one objective, the value is its status (or MaxStatus once complete) over
		// MaxStatus; for example, status 3 of 5 gives {3, 5}. With several objectives, the value
		// is the number of completed objectives over the count; for example, 2 of 3 done gives {2,
		// 3}.
		int[] result = new int[2];
		
		//玩家任务进度
		QuestProgress progress = QuestHelper.GetQuest(questData.SourceID);
		
		int progressValue = 0;
		int progressMaxValue = 0;
		
		if(QuestHelper.HasRewardedQuest(questData.SourceID))
		{
			//任务已完成并领取了奖励
			progressValue = 1;
			progressMaxValue = 1;
		}
		else{
			
			if(progress != null && progress.HasComplete)
			{
				//任务已完成未领取奖励
				progressValue = 1;
				progressMaxValue = 1;
			}else{
				int objectives = questData.ObjectiveList.Count;
				if(objectives == 1)
				{
					//只有一条任务语句时，进度条读满进度条
					Objective objectiveSource = questData.ObjectiveList.Get(0);
					
					// Objectives are matched to progress entries by code. Without progress, or
					// without a match, the value stays 0.
					ProgressObjective objective = progress != null ? progress.ObjectiveList.Find(t=>t.Code == objectiveSource.GetCode()) : null;
					
					if(objective == null)
					{
						progressValue = 0;
					}
					else
					{
						if(objective.IsComplete)
						{
							progressValue = objectiveSource.MaxStatus;
						}
						else
						{
							// Negative status values are shown as 0.
							progressValue = Mathf.Max(0 , objective.Status);
						}
					}
					
					progressMaxValue = Mathf.Max( 1 , objectiveSource.MaxStatus);
				}else{
					//多条条任务语句时，根据任务完成条数给出相应进度条
					
					//任务最大进度为总的任务语句数
					progressMaxValue = objectives;
					for(int i = 0; i < objectives; i ++)
					{
						Objective objectiveSource = questData.ObjectiveList.Get(i);
						
						ProgressObjective objective = progress != null ? progress.ObjectiveList.Find(t=> t.Code == objectiveSource.GetCode()) : null;
						if(objective != null)
						{
							// Only fully completed objectives add to the count; partial status is
							// ignored here.
							progressValue += ! objective.IsComplete ? 0 : 1;
						}
					}
				}
			}
		}
		
		// Keeps max at least 1 even when a quest has zero objectives, so a caller dividing value
		// by max never divides by zero.
		progressMaxValue = Mathf.Max(1 , progressMaxValue);
		
		result[0] = progressValue;
		result[1] = progressMaxValue;
		return result;
	}
	
	/// <summary>
	/// 获取任务目标进度最大值
	/// </summary>
	/// <returns>The quest objective number.</returns>
	/// <param name="objective">Objective.</param>
	/// <param name="flag">索引<0时：接取任务获取任务进度数值类型</param>
	/// <param name="flag">索引=0时：当前任务进度</param>
	/// <param name="flag">索引=1时：当前任务进度最大值</param>
	public static int GetQuestObjectiveNum(this Objective objective, int flag)
	{
		// For level-up objectives, flag 1 gives the player's current level and any other flag
		// gives the target TriggerValue. For other objectives, flag 1 gives 0 and any other flag
		// gives MaxStatus.
		if(objective.TriggerType == ObjectiveTriggerType.GamerLevelUp_Level)
		{
			return flag != 1 ? objective.TriggerValue : LocalCache.Gamer.Level;
		}
		return flag != 1 ? objective.MaxStatus : 0;
	}
	
	public static int GetQuestObjectiveNum(this ProgressObjective objective)
	{
		// Level-up objectives report the live player level rather than the stored Status.
		if(objective.TriggerType == ObjectiveTriggerType.GamerLevelUp_Level)
		{
			return LocalCache.Gamer.Level;
		}
		return objective.Status;
	}
	public static int GetQuestObjectiveMax(this ProgressObjective objective)
	{
		if(objective.TriggerType == ObjectiveTriggerType.GamerLevelUp_Level)
		{
			// For level-up objectives the target level is read by parsing CodeValue rather than
			// from MaxStatus.
			return int.Parse(objective.CodeValue);
		}
		return objective.MaxStatus;
	}

	/// <param name="reward">日常积分奖励对应的RewardSource</param>
	/// <returns>指定的DailyActivePointReward是否已经被领取</returns>
	public static bool IsDailyActivePointRewarded(RewardSource reward)
	{
		// A null reward counts as not yet claimed. Otherwise the reward's RewardID is looked up in
		// the gamer's daily quest reward list.
		if(reward == null)
		{
			return false;
		}
		int rewardId = reward.RewardID;
		return LocalCache.Gamer.DailyQuestRewardList.Has(t=> t == rewardId);
	}
	
	/// <summary>
	/// Builds translated condition text for the quest's challenge mode, then inserts line breaks. A
	/// null quest, or a mode with no case, returns an empty string.
	/// </summary>
	public static string GetWorldQuestCondition(WorldQuest quest)
	{
		string str = string.Empty;
		if(quest == null)
		{
			return str;
		}
		
		switch(quest.ChallengeMode)
		{
		case WorldQuestChallengeMode.NumberLimit:
			str = string.Format(TranslationHelper.Translate("Msg_CZYXZDSLW")+ "{0}" + TranslationHelper.Translate("Msg_G")+"",quest.NumberLimit);
			break;
		case WorldQuestChallengeMode.BasicRoleForbidden:
			List<BasicRoleRequirement> forbids = quest.BasicRoleRequirement;
			StringBuilder forbidsSb = new StringBuilder();
			int forbidsIndex = 0;
			foreach(var forbid in forbids)
			{
				BasicRoleSource forbidSource = SourceCache<BasicRoleSource>.GetSource(forbid.BasicRoleID);
				// Names are joined with ";" and no trailing separator. An ID with no config uses
				// the translated Msg_WZ text in its place.
				forbidsSb.Append(forbidSource != null ? forbidSource.Name : TranslationHelper.Translate("Msg_WZ")+"");
				if(forbidsIndex < forbids.Count -1)
				{
					forbidsSb.Append(";");
				}
				forbidsIndex ++;
			}
			str = string.Format(TranslationHelper.Translate("Msg_CZYXZYBNBK")+ "“{0}”", forbidsSb.ToString());
			break;
		case WorldQuestChallengeMode.BasicRoleRequire:
			List<BasicRoleRequirement> requires = quest.BasicRoleRequirement;
			StringBuilder requireSb = new StringBuilder();
			int requireIndex = 0;
			foreach(var require in requires)
			{
				BasicRoleSource requireSource = SourceCache<BasicRoleSource>.GetSource(require.BasicRoleID);
				// Each name is followed by "x" and the required count. For example, two roles
				// needing 2 and 1 give "Ax2;Bx1".
				requireSb.Append(requireSource != null ? requireSource.Name : TranslationHelper.Translate("Msg_WZ")+"").Append("x").Append(require.Number);
				if(requireIndex < requires.Count -1)
				{
					requireSb.Append(";");
				}
				requireIndex ++;
			}
			str = string.Format(TranslationHelper.Translate("Msg_CZYXZYXQBK")+ "“{0}”", requireSb.ToString());
			break;
		case WorldQuestChallengeMode.HeroRequire:
			List<int> heroIds = quest.HeroRequirement;
			StringBuilder hsb = new StringBuilder();
			int hIndex = 0;
			foreach(var hId in heroIds)
			{
				HeroSource hs = SourceCache<HeroSource>.GetSource(hId);
				hsb.Append(hs != null ? hs.Name : TranslationHelper.Translate("Msg_WZ")+"");
				if(hIndex < heroIds.Count -1)
				{
					hsb.Append(";");
				}
				hIndex ++;
			}
			str = string.Format(TranslationHelper.Translate("Msg_CZYXXQBK")+ "“{0}”", hsb.ToString());
			break;
		case WorldQuestChallengeMode.FemaleRequire:
			str = TranslationHelper.Translate("Msg_CZYXZNSNX")+"";
			break;
		case WorldQuestChallengeMode.MaleRequire:
			str = TranslationHelper.Translate("Msg_CZYXZNSNXn")+"";
			break;
		}
		
		int length = str.Length;
		// lineCount is length / 20 using integer division. For example, 45 characters give 2
		// inserts. Each "\n" lengthens the string by one, so the second insert at index 40 lands
		// after 19 original characters rather than 20. A string of exactly 20 characters gets a
		// trailing "\n".
		int lineCount = length / 20;
		
		for(int i = 0; i < lineCount; i++)
		{
			str = str.Insert((i+1) * 20, "\n");
		}
		
		return str;
	}
}
