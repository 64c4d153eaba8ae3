/*
 * Static handlers for server messages, each taking one Message and reading its values by position
 * from the Int, Str, Bool, Dat, Dbl and Obj lists through CollectionHelper.Get. Most handlers
 * write the values into LocalCache or GlobalVar first and then pass the message on through
 * MessageHelper.NotifyAll. When they do, a GameEvent carries the derived values in a fixed
 * argument order that observers read by position. Fail turns a numeric error code into a
 * translated message box, or handles the code silently. DepositGain and DepositPay apply currency
 * and item changes to the local player and report them to the SDK.
 */
using System;
using System.Collections.Generic;

using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Each handler depends on the server filling the message lists in exactly the positions read here;
/// an index shift silently assigns values to the wrong fields.
/// </summary>
public static class CoreDispatcher
{
	/// <summary>
	/// Left empty, so a success reply causes no local change and no observer notification.
	/// </summary>
	public static void Success(Message msg)
	{
	}
	
	/// <summary>
	/// 通信权限错误
	/// </summary>
	public static void InvalidAuthority(Message msg)
	{
		// Observers get the raw message with no event data.
		MessageHelper.NotifyAll(msg, null);
	}
	
	/// <summary>
	/// 通信失败
	/// </summary>
	public static void Fail(Message msg)
	{
		// The error code is the first integer; the rest of the handling branches on whether it
		// names a GameExceptionType member.
		int msgID = CollectionHelper.Get(msg.Int, 0);
		string msgBox = string.Empty;
		
		// 该信息在GameExceptionType中找到对应的枚举
		if (Enum.IsDefined(typeof(GameExceptionType), msgID))
		{
			// 错误码为int类型转换值
			GameExceptionType msgType = (GameExceptionType)msgID;
			// The enum member name is kept as the suffix of the translation key built below, e.g.
			// a member named X is looked up as GameExceptionType_X.
			msgBox = UnityHelper.EnumToString(msgType);
			switch (msgType)
			{
				// Codes in this group end the method without a message box, sound or observer
				// notification.
				case GameExceptionType.Success:
				case GameExceptionType.GamerTickIsTooOffen:
				case GameExceptionType.SystemTooOffen:
				case GameExceptionType.PetFaithPointNotEnough:
				case GameExceptionType.SpecialActivityClosed:
				case GameExceptionType.QuestCannotAccept:
				case GameExceptionType.HeroLifeChartError:
				case GameExceptionType.HeroLifeChartNotFound:
				case GameExceptionType.QuestHasAlreadyCompleted:
				case GameExceptionType.QuestNotCompleted:
				case GameExceptionType.ArenaRefreshTooFast:
				case GameExceptionType.QuestNotFound:
				case GameExceptionType.SocialTargetIsNotFriend:
					return;
			}
			
			// These two battle codes raise CrossBattleNotInBattle through ClientNotifier instead
			// of the usual message box, and observers of the original message are not notified.
			if (msgType == GameExceptionType.BattleRecordNoBattleInfo
				|| msgType == GameExceptionType.BattleNotFound)
			{
				// 战斗录像播放失败
				ClientNotifier.GetInstance().NotifyAll(GameLogType.CrossBattleNotInBattle);
				return;
			}
			
			// 查找翻译
			msgBox = TranslationHelper.Translate("GameExceptionType_" + msgBox);
			
			// 挑战小怪时对方玩家下线
			if (msgType == GameExceptionType.BattleGamerNotExist)
			{
				// 如果当前正处在战斗中，就通知战斗短开
				Message enterGame = new Message(GameLogType.BattleResult, 0);
				MessageHelper.NotifyAll(enterGame, null);
				return;
			}
			
			// 游戏没有开启
			if (msgType == GameExceptionType.ServerNotOpen)
			{
				// 开服关服时间可能会在运营界面更改
				DateTime ServerOpenTimeBeforeForeClose = CollectionHelper.Get(msg.Dat, 0);
				DateTime ServerOpenTimeAfterForeClose = CollectionHelper.Get(msg.Dat, 1);
				DateTime ServerOpenTime = CollectionHelper.Get(msg.Dat, 2);
				msgBox = TranslationHelper.Translate("Msg_FWQWHZQSHCS");//游戏维护时间已更改，请更新游戏内容！
			}

			// Returns after translation but before anything is shown or notified, so this code
			// stays silent.
			if (msgType == GameExceptionType.MiJingNotFound)
				return;
			
			// For these codes the message box shows the server's first string as sent, overriding
			// the translation.
			if (msgType == GameExceptionType.MobileBindVerifyCodeError
				|| msgType == GameExceptionType.CustomNotice)
			{
				msgBox = CollectionHelper.Get(msg.Str, 0);
			}

			// Name, slogan and chat validation failures share one path: the first string holds a
			// WordValidateResult as decimal text. That value picks one of three fixed messages,
			// and any other value leaves the translated exception text.
			if (msgType == GameExceptionType.SocialFightingMessageIsTooLong ||
				msgType == GameExceptionType.PetConfigNameInvalid ||
				msgType == GameExceptionType.ChatMessageIsInvalid ||
				msgType == GameExceptionType.GuildSloganInvalid ||
				msgType == GameExceptionType.CreateGamerInvalidGamerNameLength ||
				msgType == GameExceptionType.GamerSloganTooLongOrEmpty)
			{
				string strBack = CollectionHelper.Get(msg.Str, 0);
				// The string must parse as an integer here, since this parse has no try block
				// around it.
				WordValidateResult type = (WordValidateResult)int.Parse(strBack);
				if (type == WordValidateResult.InvalidString)
				{
					msgBox = TranslationHelper.Translate("Msg_SRZFZHYMGC"); //输入字符中含有敏感字
				}
				else if (type == WordValidateResult.TooLong)
				{
					msgBox = TranslationHelper.Translate("Msg_SRZFTC");//输入字符太长
				}
				else if (type == WordValidateResult.TooShort)
				{
					msgBox = TranslationHelper.Translate("Msg_SRZFTD");//输入字符太短
				}
			}
			else
			{
				if ("GameExceptionType_" + msgBox == msgBox)
				{
					msgBox = TranslationHelper.Translate("Msg_UnTranslateError");
					Logger.Log("错误码:" + msgBox);
				}
				/// 展示vip等级
				else if (msgType == GameExceptionType.RMBBuyRMBStepRequireVIPCardLevel)
				{
					msgBox = CollectionHelper.Get(msg.Str, 0);
					try
					{
						int cardLevel = int.Parse(msgBox);
						if (cardLevel == 1)
						{
							msgBox = TranslationHelper.Translate("Msg_XYJHHJK");
						}
						else if (cardLevel == 2)
						{
							msgBox = TranslationHelper.Translate("Msg_XYJHGJHJK");
						}
					}
					catch (Exception)
					{
						
					}
				}
				else if(msgType == GameExceptionType.SocialListIsFull)//如果社交列表已满
				{
					// The first string is compared against each applicant's GamerID.ToString(), so
					// it must use the same textual format. Every matching applicant is removed,
					// then SocialFriendAlreadyAccept fires with that string, and the normal
					// message box and notification still follow.
					string guid = CollectionHelper.Get(msg.Str, 0);
					//从请求人列表里面移除该人
					LocalCache.Gamer.SocialData.FriendApplyList.RemoveAll(g => g.GamerID.ToString() == guid);
					GameEvent tmpEvent = new GameEvent();
					tmpEvent.addArgs(guid);
					ClientNotifier.GetInstance().NotifyAll(GameLogType.SocialFriendAlreadyAccept, tmpEvent);
				}
			}
		}
		else
		{
			// Codes outside the enum show the server's first string when one is present, otherwise
			// a generic unknown-error text.
			if (msg.Str.Count > 0)
			{
				msgBox = CollectionHelper.Get(msg.Str, 0);
			}
			else
			{
				msgBox = TranslationHelper.Translate("Msg_UnknownError");
			}
			// The code is logged in uppercase hexadecimal, so 255 is logged as 0xFF.
			Logger.Log("错误码:0x" + msgID.ToString("X"));
		}
		
		// The type is re-derived because msgType only exists inside the defined-code branch;
		// undefined codes fall back to Unknown.
		GameExceptionType tmpType = GameExceptionType.Unknown;
		if (Enum.IsDefined(typeof(GameExceptionType), msgID))
			tmpType = (GameExceptionType)msgID;

		// 神秘金币袋满
		if (tmpType != GameExceptionType.MoJingBagFull)
		{
			// Every code except MoJingBagFull that reaches this point shows the message box and
			// plays the failure sound; MoJingBagFull skips both but still notifies observers
			// below.
			UIManager.ShowMessage(msgBox);
			SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.FailMsgShow, false);
		}

		// Observers receive the code first and the final message text second.
		GameEvent eventData = new GameEvent();
		eventData.addArgs(msgID);
		eventData.addArgs(msgBox);
		
		// 将通信内容与错误信息告知观察者
		MessageHelper.NotifyAll(msg, eventData);
	}
	
	public static void DepositGain(Message msg)
	{
		try
		{
			// Integers are read as deposit source, value type and amount, in that order.
			DepositType deposit = (DepositType)CollectionHelper.Get(msg.Int, 0);
			GameValueType type = (GameValueType)CollectionHelper.Get(msg.Int, 1);
			int number = CollectionHelper.Get(msg.Int, 2);
			
			// For these two sources a positive amount is only queued in CacehGainValue. The method
			// then returns at once, so balances, items and observers are left untouched. For
			// example, RMBBuyRMB with amount 50 adds one GameValue entry and nothing else, while
			// an amount of 0 takes the normal path below.
			if(deposit == DepositType.RMBBuyRMB || deposit == DepositType.GetOnlineReward)
			{
				if(number > 0)
				{
					(LocalCache.CacehGainValue).Add(new GameValue{Value = number, Type = type, DepositType = deposit});	
					return;
				}
			}

			// The amount is added to the matching balance; a GameValueType without a case here
			// changes no balance, but items are still processed.
			switch (type)
			{
			case GameValueType.Money:
				LocalCache.Gamer.Money += number;
				// Sounds are skipped while a battle scene is loaded, but the balance still
				// changes.
				if(!LoadManager.IsBattleScene)
				{
					SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.MoneyDeposit, false);
				}
				break;
			case GameValueType.RMB:
				LocalCache.Gamer.RMB += number;
				if(!LoadManager.IsBattleScene)
				{
					SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.RMBDeposit, false);
				}
				break;
			case GameValueType.Exp:
				LocalCache.Gamer.Exp += number;
				break;
			case GameValueType.Energy:
				LocalCache.Gamer.Energy += number;
				break;
			case GameValueType.ForgeCoin:
				LocalCache.Gamer.ForgeCoin += number;
				break;
			case GameValueType.ForgeCoinBlue:
				LocalCache.Gamer.ForgeCoinBlue += number;
				break;
			case GameValueType.ForgeCoinPurple:
				LocalCache.Gamer.ForgeCoinPurple += number;
				break;
			case GameValueType.TechCoin:
				LocalCache.Gamer.TechCoin += number;
				break;
			case GameValueType.PvPToken:
				LocalCache.Gamer.PvPToken += number;
				break;
			case GameValueType.GuildCoin:
				LocalCache.Gamer.GuildCoin += number;
				break;
			case GameValueType.StoneCoin:
				LocalCache.Gamer.StoneCoin += number;
				break;
			case GameValueType.LotteryTicket:
				LocalCache.Gamer.LotteryTicket += number;
				break;
			case GameValueType.VoidTestCoin:
				LocalCache.Gamer.VoidTestCoin += number;
				break;
			case GameValueType.ReputationCoin:
				LocalCache.Gamer.ReputationCoin += number;
				break;
			case GameValueType.AchievementPoint:
				LocalCache.Gamer.AchievementPoint += number;
				break;
			case GameValueType.RankingPoint:
				LocalCache.Gamer.RankingPoint += number;
				break;
			case GameValueType.OmnesFragment:
				LocalCache.Gamer.OmnesFragment += number;
				break;
			case GameValueType.PowerSource:
				LocalCache.Gamer.PowerSource += number;
				break;
			case GameValueType.FashionCoin:
				LocalCache.Gamer.FashionCoin += number;
				break;
			case GameValueType.TechModule:
				LocalCache.Gamer.TechModule += number;
				break;

			case GameValueType.TechBreakCoin:
				LocalCache.Gamer.TechBreakCoin += number;
				break;

			case GameValueType.CanteenCoin:
				LocalCache.Gamer.CanteenCoin += number;
				break;

			case GameValueType.SmithyCoin:
				LocalCache.Gamer.SmithyCoin += number;
				break;

			}
		
			
			// Granted items arrive as a serialized list in the first object slot. Any exception
			// from here to the end of the try, including during deserialization, is logged by the
			// catch and ends the method before observers are notified.
			List<Item> items = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get(msg.Obj, 0));
			int count = items.Count;
			for (int i = 0; i < count; i++)
			{
				ItemHelper.AddItem(LocalCache.Gamer.ItemList, items[i]);

				ItemSource source = items[i].Data;
				if(source != null)
				{
					// The SDK report passes "1" as its first argument, where DepositPay passes
					// "0". The resulting total is read after AddItem, so it already includes this
					// grant.
					SDK.Instance.ItemChange("1", UnityHelper.EnumToString(deposit),"0",items[i].Data.Type.ToString() ,items[i].Data.ItemID.ToString(), 
					                        items[i].Number.ToString() ,ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, items[i].ItemID).ToString());
				}
			}

			// Runs after all items are added, so it sees the updated inventory.
			DirectionManager.AutoRenewDirection();
			
			// Arguments go in the order type, amount, item copy, deposit source; DepositPay uses
			// the same first three but has no source.
			GameEvent eventData = new GameEvent();
			eventData.addArgs(type);
			eventData.addArgs(number);
			eventData.addArgs(ItemHelper.Clone(items));  // 逻辑操作使用了集合的备份
			eventData.addArgs(deposit);
			
			// 将通信内容告知观察者
			MessageHelper.NotifyAll(msg, eventData);

			// Refreshes the selected meal only when one is set, and only after observers have been
			// notified.
			if (CanteenKitchenContent._selectMeal != null)
			{
				CanteenKitchenContent._selectMeal.RenewData();
			}
		}
		catch (System.Exception ex)
		{
			Logger.Log(ex);
		}	
	}
	
	public static void DepositPay(Message msg)
	{
		// Reads the same integer layout as DepositGain: source, value type, amount.
		DepositType deposit = (DepositType)CollectionHelper.Get(msg.Int, 0);
		GameValueType type = (GameValueType)CollectionHelper.Get(msg.Int, 1);
		// Starts as an empty list so the event still carries a list when deserialization throws
		// before assignment.
		List<Item> items = new List<Item>();
		int number = CollectionHelper.Get(msg.Int, 2);

		// Unlike the item step below, these deductions sit outside the try, so they are applied
		// even if the item step later fails.
		switch (type)
		{
		case GameValueType.Money:
			LocalCache.Gamer.Money -= number;
			if(!LoadManager.IsBattleScene)
			{
				SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.MoneyDeposit, false);
			}
			// Money, RMB and Energy deductions are also reported to the SDK with the source
			// converted by GamerHelper.GetDepositeTypeStr; other types are only deducted locally.
			SDK.Instance.ChangeGold(false,GamerHelper.GetDepositeTypeStr(deposit),"1",number);
			break;
		case GameValueType.RMB:
			LocalCache.Gamer.RMB -= number;
			if(!LoadManager.IsBattleScene)
			{
				SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.RMBDeposit, false);
			}
			SDK.Instance.ChangeRMB(false,GamerHelper.GetDepositeTypeStr(deposit),"1",number);
			break;
		case GameValueType.Exp:
			LocalCache.Gamer.Exp -= number;
			break;
		case GameValueType.Energy:
			LocalCache.Gamer.Energy -= number;
			SDK.Instance.ChangeEnerge(false,GamerHelper.GetDepositeTypeStr(deposit),"1",number);
			break;
		case GameValueType.ForgeCoin:
			LocalCache.Gamer.ForgeCoin -= number;
			break;
		case GameValueType.ForgeCoinBlue:
			LocalCache.Gamer.ForgeCoinBlue -= number;
			break;
		case GameValueType.ForgeCoinPurple:
			LocalCache.Gamer.ForgeCoinPurple -= number;
			break;
		case GameValueType.TechCoin:
			LocalCache.Gamer.TechCoin -= number;
			break;
		case GameValueType.PvPToken:
			LocalCache.Gamer.PvPToken -= number;
			break;
		case GameValueType.GuildCoin:
			LocalCache.Gamer.GuildCoin -= number;
			break;
		case GameValueType.StoneCoin:
			LocalCache.Gamer.StoneCoin -= number;
			break;
		case GameValueType.LotteryTicket:
			LocalCache.Gamer.LotteryTicket -= number;
			break;
		case GameValueType.VoidTestCoin:
			LocalCache.Gamer.VoidTestCoin -= number;
			break;
		case GameValueType.ReputationCoin:
			LocalCache.Gamer.ReputationCoin -= number;
			break;
		case GameValueType.AchievementPoint:
			LocalCache.Gamer.AchievementPoint -= number;
			break;
		case GameValueType.RankingPoint:
			LocalCache.Gamer.RankingPoint -= number;
			break;
		case GameValueType.OmnesFragment:
			LocalCache.Gamer.OmnesFragment -= number;
			break;
		case GameValueType.PowerSource:
			LocalCache.Gamer.PowerSource -= number;
			break;
		case GameValueType.FashionCoin:
			LocalCache.Gamer.FashionCoin -= number;
			break;
		case GameValueType.TechModule:
			LocalCache.Gamer.TechModule -= number;
			break;
		case GameValueType.TechBreakCoin:
			LocalCache.Gamer.TechBreakCoin -= number;
			break;
		case GameValueType.CanteenCoin:
			LocalCache.Gamer.CanteenCoin -= number;
			break;
		case GameValueType.SmithyCoin:
			LocalCache.Gamer.SmithyCoin -= number;
			break;
		}

		// Item removal failures are logged and swallowed, so observers are still notified
		// afterwards with whatever list was reached.
		try
		{
			items =  SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get(msg.Obj, 0));
			int count = items.Count;
			for (int i = 0; i < count; i++)
			{
				Item born = items[i];
				
				// Items are removed by ID and count; the SDK report after it reads the remaining
				// total, so it reflects this removal.
				ItemHelper.RemoveItem(LocalCache.Gamer.ItemList, born.ItemID, born.Number);
				ItemSource source = items[i].Data;
				if(source != null)
				{
					SDK.Instance.ItemChange("0", UnityHelper.EnumToString(deposit), "0",source.Type.ToString(),source.ItemID.ToString(),items[i].Number.ToString(), 
					                        ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, items[i].ItemID).ToString());
				}
			}
		}
		catch(System.Exception ex)
		{
			Logger.Log(ex);
		}

		GameEvent eventData = new GameEvent();
		eventData.addArgs(type);
		eventData.addArgs(number);
		eventData.addArgs(ItemHelper.Clone(items));
		
		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, eventData);
	}

	/// <summary>
	/// 玩家精力信息
	/// </summary>
	public static void GamerEnergyChange(Message msg)
	{
		// Energy is set to the server's absolute value rather than adjusted by the cost; the cost
		// is only passed to observers.
		int newEnergy = CollectionHelper.Get(msg.Int, 0);
		int costEnergy = CollectionHelper.Get(msg.Int, 1);
		bool isDailyMore = CollectionHelper.Get(msg.Bool, 0);
		DateTime nextEnergyRestoreTime = CollectionHelper.Get(msg.Dat, 0);

		// 界面更新
		LocalCache.Gamer.Energy = newEnergy;
		// Observers receive the cost first and the daily flag second.
		LocalCache.Gamer.NextEnergyRestoreTime = nextEnergyRestoreTime;
		GameEvent eventData = new GameEvent();
		eventData.addArgs(costEnergy);
		eventData.addArgs(isDailyMore);
		MessageHelper.NotifyAll(msg, eventData);
	}

	/// <summary>
	/// 玩家更新今天购买次数信息
	/// </summary>
	public static void GamerBuyEnergy(Message msg)
	{
		// Overwrites the stored count with the server's value instead of incrementing it.
		int buyTimes = CollectionHelper.Get(msg.Int, 0);
		
		// 获取当前的数据
		LocalCache.Gamer.DailyBuyEnergyTimes = buyTimes;
		
		// 通知所有人
		MessageHelper.NotifyAll(msg, null);
	}

	// 目标完成情况
	public static void ObjectiveRenew(Message msg)
	{
		// The event always begins with the source ID and progress type; the deserialized progress
		// is appended third only for the five handled types.
		string sourceId = CollectionHelper.Get(msg.Str, 0);
		ProgressType progressType = (ProgressType)CollectionHelper.Get(msg.Int, 0);

		GameEvent eventData = new GameEvent();
		eventData.addArgs(sourceId);
		eventData.addArgs(progressType);
		if (progressType == ProgressType.Quest)
		{
			// A null progress, or a quest progress whose Data is null, returns without notifying
			// observers.
			QuestProgress process = SerializationHelper.Deserialize<QuestProgress>(CollectionHelper.Get(msg.Obj, 0));
			if (process == null || process.Data == null)
				return;

			eventData.addArgs(process);

			if (process.Data.Type == QuestType.NewGamerQuest)
			{
				// The quest list is rebuilt rather than edited in place: null entries are dropped
				// and the entry with the same SourceID is replaced. For example, entries with IDs
				// 1, null and 2 plus progress ID 2 become entry 1 followed by the new progress. A
				// progress with no matching ID is not added.
				int count = LocalCache.Gamer.NoviceQuestList.Count;
				List<QuestProgress> dailys = new List<QuestProgress>();
				for (int i = 0; i < count; i++)
				{
					QuestProgress daily = LocalCache.Gamer.NoviceQuestList[i];
					if (daily == null)
						continue;

					dailys.Add(daily.SourceID == process.SourceID ? process : daily);
				}
				// Assigns a new list, so code holding the old list reference does not see the
				// change.
				LocalCache.Gamer.NoviceQuestList = dailys;
			}
			else
			{
				int count = LocalCache.Gamer.QuestList.Count;
				List<QuestProgress> dailys = new List<QuestProgress>();
				for (int i = 0; i < count; i++)
				{
					QuestProgress daily = LocalCache.Gamer.QuestList[i];
					if (daily == null)
						continue;

					dailys.Add(daily.SourceID == process.SourceID ? process : daily);
				}
				LocalCache.Gamer.QuestList = dailys;
			}

		}
		else if (progressType == ProgressType.SpecialActivity)
		{
			SpecialActivityProgress process = SerializationHelper.Deserialize<SpecialActivityProgress>(CollectionHelper.Get(msg.Obj, 0));
			if (process == null)
				return;

			eventData.addArgs(process);

			// An activity entry is matched on both UniqueID and Group, and only its ObjectiveList
			// is replaced; an unmatched progress changes nothing.
			SpecialActivityProgress source = LocalCache.Gamer.SpecialActivityData.ProgressList.Find(t => t.UniqueID == process.UniqueID && t.Group == process.Group);
			if (source != null)
				source.ObjectiveList = process.ObjectiveList;

			// The same objective update is mirrored into the collection whose ID is the first
			// entry of CurrentSpecialActivityCollectionIDList, so both copies stay in step.
			int collectionID = CollectionHelper.Get(LocalCache.Gamer.CurrentSpecialActivityCollectionIDList, 0);
			var sourceCollectionID = LocalCache.Gamer.SpecialActivityCollectionList.Find(t => t.CollectionID == collectionID);
			if (sourceCollectionID != null)
			{
				SpecialActivityProgress childSource = sourceCollectionID.ProgressList.Find(t => t.UniqueID == process.UniqueID && t.Group == process.Group);
				if (childSource != null)
					childSource.ObjectiveList = process.ObjectiveList;
			}
		}
		else if (progressType == ProgressType.WorldQuest)
		{
			WorldQuest process = SerializationHelper.Deserialize<WorldQuest>(CollectionHelper.Get(msg.Obj, 0));
			if (process == null)
				return;

			eventData.addArgs(process);
			// Matched on QuestID alone; the null check inside the predicate repeats the guard
			// above.
			WorldQuest source = LocalCache.Gamer.WorldQuestData.ProgressList.Find(
				t => process != null && t.QuestID == process.QuestID);
			if (source != null)
				source.ObjectiveList = process.ObjectiveList;
		}
		else if (progressType == ProgressType.AdventureGuide)
		{
			QuestProgress process = SerializationHelper.Deserialize<QuestProgress>(CollectionHelper.Get(msg.Obj, 0));
			if (process == null)
				return;
			
			eventData.addArgs(process);
			
			// Adventure guide entries match on SourceID only, while daily activity entries below
			// also require the same Group.
			QuestProgress source = LocalCache.Gamer.AdventureGuideData.ProgressList.Find(
				t => process != null && t.SourceID == process.SourceID);
			if (source != null)
				source.ObjectiveList = process.ObjectiveList;
		}
		else if(progressType == ProgressType.DailyActivity)
		{
			DailyActivityProgress process = SerializationHelper.Deserialize<DailyActivityProgress>(CollectionHelper.Get(msg.Obj, 0));
			if (process == null)
				return;
			
			eventData.addArgs(process);
			
			DailyActivityProgress source = LocalCache.Gamer.DailyActivityData.ProgressList.Find(
				t => process != null && t.SourceID == process.SourceID && t.Group == process.Group);
			if (source != null)
				source.ObjectiveList = process.ObjectiveList;
		}

		// Only ordinary quest progress triggers a direction refresh, after the local lists are
		// updated.
		if (progressType == ProgressType.Quest)
		{
			DirectionManager.AutoRenewDirection();
		}
				
		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, eventData);
	}
	
	public static void LanguageUpdate(Message msg)
	{
		// The first object slot holds new or changed language entries and the second holds deleted
		// IDs; no observer notification follows.
		List<LanguageVersionData> newData = SerializationHelper.Deserialize<List<LanguageVersionData>>(CollectionHelper.Get(msg.Obj, 0));
		List<int> deleted = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get(msg.Obj, 1));
		LanguageManager.RenewLanguageVersionData(newData, deleted);
	}
	
	public static void ServerVersion(Message msg)
	{
		string serverVersion = CollectionHelper.Get(msg.Str, 0);
		string patchUrl = CollectionHelper.Get(msg.Str, 1);
		VersionData loadings = SerializationHelper.Deserialize<VersionData>(CollectionHelper.Get(msg.Obj, 0));
		// The loading mode set here is later overwritten by GlobalVarInfo from its own integer
		// list.
		int loadingMode = CollectionHelper.Get(msg.Int, 0);
		bool enableAssetbundle = CollectionHelper.Get(msg.Bool, 0);

		GlobalVar.LoadingTipMode = loadingMode;
		LocalCache.PatchUrl = patchUrl;
		LocalCache.ServerVersion = serverVersion;
		LocalCache.VersionData = loadings;
		AssetBundleLoader.EnableAssetbundle = enableAssetbundle;
		// Must run after PatchUrl is stored, because it reads LocalCache.PatchUrl. It passes
		// LocalCache.Version, not the server version just received.
		AssetBundleManager.getInstance().InitializePatch(LocalCache.PatchUrl, LocalCache.Version);
		
		GameEvent eventData = new GameEvent();
		eventData.addArgs(serverVersion);
		eventData.addArgs(patchUrl);
		eventData.addArgs(loadings);
		
		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, eventData);
	}
	
	public static void ReLoginSuccess(Message msg)
	{
		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, null);
	}
	
	public static void Relogin(Message msg)
	{
		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, null);
	}
	
	public static void ServerReboot(Message msg)
	{
		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, null);
	}
	
	public static void LoginToken(Message msg)
	{
		// Observers receive the ID first and the token second, taken from the first two strings.
		string id = CollectionHelper.Get(msg.Str, 0);
		string token = CollectionHelper.Get(msg.Str, 1);
		
		// 将通信内容告知观察者
		GameEvent eventData = new GameEvent();
		eventData.addArgs(id);
		eventData.addArgs(token);
		MessageHelper.NotifyAll(msg, eventData);
	}
		
	public static void SetLogMode(Message msg)
	{
		int mode = CollectionHelper.Get(msg.Int, 0);
		// An integer that is not a LogMode member leaves the current mode unchanged; observers are
		// notified either way.
		if (Enum.IsDefined(typeof(LogMode), mode))
		{
			Logger.Mode = (LogMode)mode;
		}

		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, null);
	}
	
	public static void GlobalVarInfo(Message msg)
	{
		// Each setting is read from a fixed integer index, 0 through 95 in this order, so the
		// server's list layout must match exactly.
		GlobalVar.MaxGamerLevel = CollectionHelper.Get(msg.Int, 0);
		GlobalVar.MaxVIPLevel = CollectionHelper.Get(msg.Int, 1);
		GlobalVar.MaxPetLevel = CollectionHelper.Get(msg.Int, 2);
		GlobalVar.MaxFriendNumber = CollectionHelper.Get(msg.Int, 3);
		GlobalVar.DefaultSmithySourceID = CollectionHelper.Get(msg.Int, 4);
		GlobalVar.MaxArenaChallengeTimes = CollectionHelper.Get(msg.Int, 5);
		GlobalVar.HeroAbilityPointRecoverTime = CollectionHelper.Get(msg.Int, 6);
		GlobalVar.MaxHeroAbilityPoint = CollectionHelper.Get(msg.Int, 7);
		GlobalVar.AdventureQuestMinRefreshMinutes = CollectionHelper.Get(msg.Int, 8);
		GlobalVar.LotteryFreeTimesNormal = CollectionHelper.Get(msg.Int, 9);
		GlobalVar.LotteryFreeTimesRMB = CollectionHelper.Get(msg.Int, 10);
		GlobalVar.BuyMoneyMaxTimes = CollectionHelper.Get(msg.Int, 11);
		GlobalVar.NewGamerActivityItemID = CollectionHelper.Get(msg.Int, 12);
		GlobalVar.NewGamerQuestExpireDay = CollectionHelper.Get(msg.Int, 13);
		GlobalVar.NewGamerQuestWatchDay = CollectionHelper.Get(msg.Int, 14);
		GlobalVar.MonthVIPGainOnce = CollectionHelper.Get(msg.Int, 15);
		GlobalVar.MonthVIPCompensateOneDay = CollectionHelper.Get(msg.Int, 16);
		GlobalVar.MonthVIPGainDaily = CollectionHelper.Get(msg.Int, 17);
		GlobalVar.MaxGuildLevel = CollectionHelper.Get(msg.Int, 18);
		GlobalVar.HeroEntanglementLevel = CollectionHelper.Get(msg.Int, 19);
		GlobalVar.TreasuremapInitNumber = CollectionHelper.Get(msg.Int, 20);
		GlobalVar.TreasuremapMaxNumber = CollectionHelper.Get(msg.Int, 21);  // 藏宝图最大数量
		GlobalVar.TreasuremapQuickFinishDailyTimes = CollectionHelper.Get(msg.Int, 22);
		GlobalVar.IsChargeOpen = CollectionHelper.Get(msg.Int, 23);
		GlobalVar.MoJingBagNumber = CollectionHelper.Get(msg.Int, 24);
		GlobalVar.MoJingBagNumberMax = CollectionHelper.Get(msg.Int, 25);
		GlobalVar.MoJingBagIncreaseNumber = CollectionHelper.Get(msg.Int, 26);
		GlobalVar.GuildMaxNumberInitialValue = CollectionHelper.Get(msg.Int, 27);
		GlobalVar.MiJingTryTimes = CollectionHelper.Get(msg.Int, 28);  // 秘境最大试炼次数
		GlobalVar.MonthCardLevel1RMB = CollectionHelper.Get(msg.Int, 29);  // 周卡价格
		GlobalVar.MonthCardLevel2RMB = CollectionHelper.Get(msg.Int, 30);  // 月卡价格	
		GlobalVar.IsCDKeyOpen = CollectionHelper.Get(msg.Int, 31);
		GlobalVar.PetConfigRMB1 = CollectionHelper.Get(msg.Int, 32);
		GlobalVar.PetConfigRMB2 = CollectionHelper.Get(msg.Int, 33);
        GlobalVar.MiJingHealCost = CollectionHelper.Get(msg.Int, 34);
		GlobalVar.MaxArenaDailyCoin = CollectionHelper.Get(msg.Int, 35);
        GlobalVar.IsShareOpen = CollectionHelper.Get(msg.Int, 36);
        GlobalVar.IsBindMobileOpen = CollectionHelper.Get(msg.Int, 37);
        GlobalVar.MaxHireShadowHeroDailyTimes = CollectionHelper.Get(msg.Int, 38);
        GlobalVar.EnergyRestoreDuration = CollectionHelper.Get(msg.Int, 39);
        GlobalVar.EnableCrossServer = CollectionHelper.Get(msg.Int, 40);
		GlobalVar.EnableNewSystem = CollectionHelper.Get(msg.Int, 41);
		GlobalVar.VoidTestMaxFloor = CollectionHelper.Get(msg.Int, 42);
		GlobalVar.AirShipTransportCD = CollectionHelper.Get(msg.Int, 43);
		GlobalVar.FillSignRMB = CollectionHelper.Get(msg.Int, 44);
		GlobalVar.CostGamerChangeName = CollectionHelper.Get(msg.Int, 45);
		GlobalVar.PetResetCost = CollectionHelper.Get(msg.Int, 46);
		GlobalVar.PetResetMinLevel = CollectionHelper.Get(msg.Int, 47);
		// Flags are set by comparing to 1, so any other value, including a missing entry, turns
		// them off.
		GlobalVar.EnableVoice = CollectionHelper.Get(msg.Int, 48) == 1;
		GlobalVar.TechnologyProduceRequireTechCoin = CollectionHelper.Get(msg.Int, 49);
		GlobalVar.TechnologyProduceRequireTechCoinHigher = CollectionHelper.Get(msg.Int, 50);
		GlobalVar.TechnologyProduceRequireTechRMBHigher = CollectionHelper.Get(msg.Int, 51);
		GlobalVar.TechnologyProduceReward = CollectionHelper.Get(msg.Int, 52);
		GlobalVar.TechnologyProduceDuration = CollectionHelper.Get(msg.Int, 53);
		GlobalVar.TechnologyProduceRewardHigher = CollectionHelper.Get(msg.Int, 54);
		GlobalVar.TechnologyProduceDurationHigher = CollectionHelper.Get(msg.Int, 55);
		GlobalVar.TechnologyResetRMB = CollectionHelper.Get(msg.Int, 56);
		GlobalVar.AirshipDailyTimes = CollectionHelper.Get(msg.Int, 57);
		GlobalVar.MoJingRelearnPrefixLevel = CollectionHelper.Get(msg.Int, 58);
		GlobalVar.GuildBossRequireGuildLevel = CollectionHelper.Get(msg.Int, 59);
		GlobalVar.MiJingInviteTargetLevelDelta = CollectionHelper.Get(msg.Int, 60);
		GlobalVar.EnableReport = CollectionHelper.Get(msg.Int, 61) == 1;
		GlobalVar.MinSoundChatLevel = CollectionHelper.Get(msg.Int, 62);
		GlobalVar.MiJingMultiplePickCardTimes = CollectionHelper.Get(msg.Int, 63);
		GlobalVar.StoryTalkControl = CollectionHelper.Get(msg.Int, 64);
		GlobalVar.EnablePushMessage = CollectionHelper.Get(msg.Int, 65) == 1;
		GlobalVar.EnableEncrypt = CollectionHelper.Get(msg.Int, 66) == 1;
		// This overrides the loading mode set by ServerVersion and is the value saved to local
		// storage at the end.
		GlobalVar.LoadingTipMode = CollectionHelper.Get(msg.Int, 67);
		GlobalVar.GuildPointReputation = CollectionHelper.Get(msg.Int, 68);
		GlobalVar.GuildPointAttackDailyMaxNumber = CollectionHelper.Get(msg.Int, 69);
		GlobalVar.GuildPointAttackDailyBuyTimes = CollectionHelper.Get(msg.Int, 70);
		GlobalVar.GuildPointBuildDailyMaxNumber = CollectionHelper.Get(msg.Int, 71);
		GlobalVar.GuildPointMinGamerLevel = CollectionHelper.Get(msg.Int, 72);
		GlobalVar.GuildPointProtectTime = CollectionHelper.Get(msg.Int, 73);
		GlobalVar.GuildPointBattleDamageRatio = CollectionHelper.Get(msg.Int, 74);
		GlobalVar.GuildPointBattleMoneyRatio = CollectionHelper.Get(msg.Int, 75);
		GlobalVar.GuildPointDailyRewardMoneyRatio = CollectionHelper.Get(msg.Int, 76);
		GlobalVar.VoidTestChestOpenMaxTimes = CollectionHelper.Get(msg.Int, 77);
		GlobalVar.EnableGuildPointBattle = CollectionHelper.Get(msg.Int, 78) == 1;
		GlobalVar.MaxMijingDifficulty = CollectionHelper.Get(msg.Int, 79);
		GlobalVar.MaxActivityMiJingDifficulty = CollectionHelper.Get(msg.Int, 80);
		GlobalVar.EnableShareCode = CollectionHelper.Get(msg.Int, 81) == 1;
		GlobalVar.EnableBugReplay = CollectionHelper.Get(msg.Int, 82) == 1;
		GlobalVar.MaxGroupLevel = CollectionHelper.Get(msg.Int, 83);
		GlobalVar.GroupCheckMaxLevelNumber = CollectionHelper.Get(msg.Int, 84);
		GlobalVar.ShareCodeRewardRequireLevel = CollectionHelper.Get(msg.Int, 85);
		GlobalVar.IsHeroAwakenOpen = CollectionHelper.Get(msg.Int, 86) == 1;
		GlobalVar.IsMoJingRelearnOpen = CollectionHelper.Get(msg.Int, 87) == 1;
		GlobalVar.IsMultipleMiJingOpen = CollectionHelper.Get(msg.Int, 88) == 1;
		GlobalVar.IsGuildMiJingOpen = CollectionHelper.Get(msg.Int, 89) == 1;
		GlobalVar.IsEquipRemouldOpen = CollectionHelper.Get(msg.Int, 90) == 1;
		GlobalVar.IsEquipShopOpen = CollectionHelper.Get(msg.Int, 91) == 1;
		GlobalVar.IsCanteenShopOpen = CollectionHelper.Get(msg.Int, 92) == 1;
		GlobalVar.SocialFriendPointSingle = CollectionHelper.Get(msg.Int, 93);
		GlobalVar.SocialFriendPointMax = CollectionHelper.Get(msg.Int, 94);
		GlobalVar.SocialFriendPointChestDropGroupID = CollectionHelper.Get(msg.Int, 95);

		// Two settings come from the double list, at indexes 0 and 1.
		GlobalVar.StoryTalkTime = CollectionHelper.Get(msg.Dbl, 0);
		GlobalVar.GuildPointProsperityLoseWhenOverFull = CollectionHelper.Get(msg.Dbl, 1);
		
		GlobalVar.SignTime = CollectionHelper.Get(msg.Str, 0);
		// The sign windows parsed from the settings of this login, not of the one before.
		ActivityUIHelper.RenewSignTime();
		// Index 2 of the string list is not read; indexes 3 to 5 fill the same three LocalCache
		// fields that Tick later rewrites from indexes 0 to 2.
		GlobalVar.RankingMatchTime = CollectionHelper.Get(msg.Str, 1);
		LocalCache.TempStr = CollectionHelper.Get(msg.Str, 3);
		LocalCache.EIXU_wno = CollectionHelper.Get(msg.Str, 4);
		LocalCache.MOE_howyCT = CollectionHelper.Get(msg.Str, 5);
		
		// 初始化一些数值计算式
		Calculation.Instance().Initialize();
		
		// Copies the server's level cap onto the local player before observers run.
		LocalCache.Gamer.MaxLevel = GlobalVar.MaxGamerLevel;
		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, null);

		// Saved after observers are notified, so the stored mode matches what they saw in
		// GlobalVar.
		LocalStorage.Save<int>(LocalStorageType.LoadingMode, GlobalVar.LoadingTipMode);
	}
	
	public static void PaymentCreated(Message msg)
	{
		// Strings are read as order ID, product ID, name and description; integers as price and
		// platform; all are passed straight to SDK.DoPay.
		string id = CollectionHelper.Get(msg.Str, 0);
		string productID = CollectionHelper.Get(msg.Str, 1);
		string productName = CollectionHelper.Get(msg.Str, 2);
		string productDesc = CollectionHelper.Get(msg.Str, 3);
		int productPrice = CollectionHelper.Get(msg.Int, 0);
		int platform = CollectionHelper.Get(msg.Int, 1);

		SDK.Instance.DoPay(id, productID, productName, productDesc, productPrice, platform);
	}
	
	public static void PaymentDone(Message msg)
	{
		string id = CollectionHelper.Get(msg.Str, 0);
		string type = CollectionHelper.Get(msg.Str, 1);
		// The loading indicator is hidden before the SDK is told the charge succeeded.
		UIManager.HideLoading();
		SDK.Instance.ChargeSuccess(id, type);
	}

	public static void DailyRenew(Message msg)
	{
		// The quest data plus three flags from the first three booleans are handed to
		// FixDataManager.DailyRenew, which applies them to the local player before observers are
		// notified.
		GamerQuestData quest = SerializationHelper.Deserialize<GamerQuestData>(CollectionHelper.Get(msg.Obj, 0));
		bool hasDaily = CollectionHelper.Get(msg.Bool, 0);
		bool hasExtra = CollectionHelper.Get(msg.Bool, 1);
		bool hasWorld = CollectionHelper.Get(msg.Bool, 2);
		FixDataManager.DailyRenew(LocalCache.Gamer, quest, hasDaily, hasExtra, hasWorld);

		// 将通信内容告知观察者
		MessageHelper.NotifyAll(msg, null);
	}

	// 小红点
	public static void GamerRedPointQuery(Message msg)
	{
		LocalGamer gamer = LocalCache.Gamer;
		Dictionary<RedPointSystemType, bool> table = gamer.RedPointTable;
		// Booleans 0 to 13 map in this order onto the red point systems; a reordering on the
		// server would light the wrong markers.
		table.Renew(RedPointSystemType.Canteen, CollectionHelper.Get(msg.Bool, 0));
		table.Renew(RedPointSystemType.Reputation, CollectionHelper.Get(msg.Bool, 1));
		table.Renew(RedPointSystemType.NormalShop, CollectionHelper.Get(msg.Bool, 2));
		table.Renew(RedPointSystemType.ArenaShop, CollectionHelper.Get(msg.Bool, 3));
		table.Renew(RedPointSystemType.VoidTestShop, CollectionHelper.Get(msg.Bool, 4));
		table.Renew(RedPointSystemType.Sign, CollectionHelper.Get(msg.Bool, 5));
		table.Renew(RedPointSystemType.Smithy, CollectionHelper.Get(msg.Bool, 6));
		table.Renew(RedPointSystemType.Lottery, CollectionHelper.Get(msg.Bool, 7));
		table.Renew(RedPointSystemType.Social, CollectionHelper.Get(msg.Bool, 8));
		table.Renew(RedPointSystemType.TreasureMap, CollectionHelper.Get(msg.Bool, 9));
		
		table.Renew(RedPointSystemType.Arena, CollectionHelper.Get(msg.Bool, 10));
		table.Renew(RedPointSystemType.VoidTest, CollectionHelper.Get(msg.Bool, 11));
		table.Renew(RedPointSystemType.MyShadow, CollectionHelper.Get(msg.Bool, 12));
		table.Renew(RedPointSystemType.Technology, CollectionHelper.Get(msg.Bool, 13));

		int unreadMail = CollectionHelper.Get(msg.Int, 0);
		// Unread mail comes from the first integer and replaces the stored count.
		LocalCache.Gamer.UnreadMailNumber = unreadMail;

		MessageHelper.NotifyAll(msg, null);
	}

	public static void ReportSuccess(Message msg)
	{
		// Shows the success text directly, with no observer notification.
		UIManager.ShowMessage(TranslationHelper.Translate("Msg_Report_Success"), false);
	}

	///// 新增数据————时装
	public static void GamerAddFashion(Message msg)
	{
		Fashion fashion = SerializationHelper.Deserialize<Fashion>(CollectionHelper.Get(msg.Obj, 0));
		if(fashion == null)
			return;
		List<Fashion> fashions = LocalCache.Gamer.HeroData.FashionList;
		// A fashion with the same hero and fashion ID pair already present returns without adding
		// it or notifying observers.
		if(fashions.Has(f => f.HeroID == fashion.HeroID && f.FashionID == fashion.FashionID))//the special fashion has already exist!
			return;
		fashions.Add(fashion);
		GameEvent eventData = new GameEvent();
		eventData.addArgs(fashion);
		MessageHelper.NotifyAll(msg, eventData);
	}
	
	public static void Tick(Message msg)
	{
		// Updates the encryption flag and the same three LocalCache strings that GlobalVarInfo
		// sets, here read from string indexes 0 to 2; nothing is notified.
		bool enableEncrypt = CollectionHelper.Get(msg.Bool, 0);
		
		GlobalVar.EnableEncrypt = enableEncrypt;
		LocalCache.TempStr = CollectionHelper.Get(msg.Str,0);
		LocalCache.EIXU_wno = CollectionHelper.Get(msg.Str,1);
		LocalCache.MOE_howyCT = CollectionHelper.Get(msg.Str,2);
	}

	// 新手引导开关
	public static void GamerToogleNovice(Message msg)
	{
		bool doneNovice = CollectionHelper.Get(msg.Bool, 0);
		// The stored value is inverted: a finished guide saves 0 and an unfinished one saves 1,
		// and 1 is the case logged as switched off.
		int log = doneNovice ? 0 : 1;
		LocalStorage.Save<int>(LocalStorageType.NoviceClosed, log);
		if (log == 1)
		{
		    UnityEngine.Debug.Log("新手引导关");
		}
		else
		{
		    UnityEngine.Debug.Log("新手引导开");
		}
		// Runs after the value is saved.
		NoviceManager.RenewNoviceSwitch();
	}
}
