/*
 * Converts several lists of game configuration records to and from a flat binary layout, working
 * through the class's shared buff and pos together with its write and r* primitives. Each Save
 * method resets, points buff at a new 12582912-byte scratch array, writes the record count, then
 * writes every field of each record in a fixed order, and returns a copy trimmed to pos bytes.
 * Each Load method resets, adopts the caller's array as buff with pos at 0, reads the count, and
 * reads fields back in exactly the order the matching Save writes them. A nested list is stored as
 * an int count followed by its elements; a null list is written as count 0 and loads back as an
 * empty list. Every call repositions the shared buff and pos, so one instance serves one load or
 * save at a time.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
	public partial class SourceLoader_Custom
	{
		#region 秘境数据读取和保存，包括秘境、英灵、地图
		/// <summary>
		/// 保存秘境数据源数据
		/// </summary>
		/// <param name="sourcelist">Sourcelist.</param>
		public byte[] SaveSource_MiJingSource(List<MiJingSource> sourcelist)
		{
			Reset();
			// A new scratch array is allocated on every save, so bytes from an earlier call never
			// mix into this output. One serialized table has to fit in these 12582912 bytes, and
			// only the first pos bytes are returned at the end.
			buff = new byte[12582912];
			
			// sourcelist must be non-null, because reading Count on null throws before anything is
			// written. The count goes first so the reader knows how many records follow, and an
			// empty list produces output holding only this count.
			int sourcelistCount = sourcelist.Count;
			write(sourcelistCount);


			// Each record is written field by field in one fixed order. A reader of this table has
			// to make the same primitive reads in the same order, or every later field and every
			// later record is misaligned.
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				// 取出当前数据
				MiJingSource sourcelistData = sourcelist[sourcelistIter];

				// SourceVersion leads the record here, as it does for every record type in this
				// file, followed by the MiJingID key and Name.
				write(sourcelistData.SourceVersion);
				write(sourcelistData.MiJingID);
				write(sourcelistData.Name);
				// A null TextList is written as count 0, which is byte-for-byte the same as an
				// empty list, so whether the list was null is not kept. Every optional list below
				// follows this same null-to-zero rule.
				if (sourcelistData.TextList == null)
				{
					write((int)0);
				}
				else
				{
					// The count is read once as the loop bound, and the value written on the next
					// line is that same Count. The prefix therefore always matches the number of
					// elements the loop emits.
					int sourcelistData_TextListCount = sourcelistData.TextList.Count;
					write(sourcelistData.TextList.Count);
					for (int sourcelistData_TextListIter = 0; sourcelistData_TextListIter < sourcelistData_TextListCount; ++sourcelistData_TextListIter)
					{
						TagText sourcelistData_TextListCell = sourcelistData.TextList[sourcelistData_TextListIter];

						// A TagText is two strings, Tag then Text, with nothing between them. A
						// reader tells them apart only by their order.
						write(sourcelistData_TextListCell.Tag);
						write(sourcelistData_TextListCell.Text);
					}
				}
				// RootID sits between the text list and the item list, so a reader can only find
				// it after consuming every TagText.
				write(sourcelistData.RootID);
				if (sourcelistData.RequireItemList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_RequireItemListCount = sourcelistData.RequireItemList.Count;
					write(sourcelistData.RequireItemList.Count);
					for (int sourcelistData_RequireItemListIter = 0; sourcelistData_RequireItemListIter < sourcelistData_RequireItemListCount; ++sourcelistData_RequireItemListIter)
					{
						MaterialItem sourcelistData_RequireItemListCell = sourcelistData.RequireItemList[sourcelistData_RequireItemListIter];

						// A MaterialItem is flattened to ItemID, Number and its ValueType enum as
						// an int. This three-field layout recurs in RewardList items, ShowItemList
						// entries and CompleteRewardList.
						write(sourcelistData_RequireItemListCell.ItemID);
						write(sourcelistData_RequireItemListCell.Number);
						write((int)sourcelistData_RequireItemListCell.ValueType);
					}
				}
				// TimeLimit and MemberNumber are fixed scalars written between two variable-length
				// lists.
				write(sourcelistData.TimeLimit);
				write(sourcelistData.MemberNumber);
				if (sourcelistData.RoomList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_RoomListCount = sourcelistData.RoomList.Count;
					write(sourcelistData.RoomList.Count);
					for (int sourcelistData_RoomListIter = 0; sourcelistData_RoomListIter < sourcelistData_RoomListCount; ++sourcelistData_RoomListIter)
					{
						// RoomList elements are written bare after the count, with no per-element
						// header. The element type picks the write overload and therefore the
						// encoded width.
						write(sourcelistData.RoomList[sourcelistData_RoomListIter]);
					}
				}
				write(sourcelistData.DailyMaxTimes);
				write(sourcelistData.EnergyCost);
				write(sourcelistData.RequireReputationID);
				// OpenWeekDay follows the null-to-zero rule, and its values are written back to
				// back after the count.
				if (sourcelistData.OpenWeekDay == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_OpenWeekDayCount = sourcelistData.OpenWeekDay.Count;
					write(sourcelistData.OpenWeekDay.Count);
					for (int sourcelistData_OpenWeekDayIter = 0; sourcelistData_OpenWeekDayIter < sourcelistData_OpenWeekDayCount; ++sourcelistData_OpenWeekDayIter)
					{
						write(sourcelistData.OpenWeekDay[sourcelistData_OpenWeekDayIter]);
					}
				}
				// RequireMiJingID, Icon and MiniMapName are three fixed scalars placed between the
				// week-day list and the effect list.
				write(sourcelistData.RequireMiJingID);
				write(sourcelistData.Icon);
				write(sourcelistData.MiniMapName);
				if (sourcelistData.EffectList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_EffectListCount = sourcelistData.EffectList.Count;
					write(sourcelistData.EffectList.Count);
					for (int sourcelistData_EffectListIter = 0; sourcelistData_EffectListIter < sourcelistData_EffectListCount; ++sourcelistData_EffectListIter)
					{
						GameEffect sourcelistData_EffectListCell = sourcelistData.EffectList[sourcelistData_EffectListIter];

						// Each GameEffect writes Group, Order and EffectID, then its own
						// EffectValues list with a nested count, so an effect's encoded size
						// depends on how many values it has. Example: two effects holding 3 and 0
						// values write 2, then Group, Order, EffectID, 3 and three values, then
						// Group, Order, EffectID, 0.
						write(sourcelistData_EffectListCell.Group);
						write(sourcelistData_EffectListCell.Order);
						write(sourcelistData_EffectListCell.EffectID);
						// A null EffectValues on one effect is written as 0, just like the outer
						// lists, and the next effect starts right after that count.
						if (sourcelistData_EffectListCell.EffectValues == null)
						{
							write((int)0);
						}
						else
						{
							int sourcelistData_EffectListCell_EffectValuesCount = sourcelistData_EffectListCell.EffectValues.Count;
							write(sourcelistData_EffectListCell.EffectValues.Count);
							for (int sourcelistData_EffectListCell_EffectValuesIter = 0; sourcelistData_EffectListCell_EffectValuesIter < sourcelistData_EffectListCell_EffectValuesCount; ++sourcelistData_EffectListCell_EffectValuesIter)
							{
								write(sourcelistData_EffectListCell.EffectValues[sourcelistData_EffectListCell_EffectValuesIter]);
							}
						}
					}
				}
				// RewardList nests two levels. Each MiJingReward writes Score, then its inner
				// MaterialItem list, then DifficultLevel, so DifficultLevel sits after a variable
				// number of items and is only found by walking that inner list.
				if (sourcelistData.RewardList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_RewardListCount = sourcelistData.RewardList.Count;
					write(sourcelistData.RewardList.Count);
					for (int sourcelistData_RewardListIter = 0; sourcelistData_RewardListIter < sourcelistData_RewardListCount; ++sourcelistData_RewardListIter)
					{
						MiJingReward sourcelistData_RewardListCell = sourcelistData.RewardList[sourcelistData_RewardListIter];

						write(sourcelistData_RewardListCell.Score);
						// A null inner reward list is encoded as 0, and DifficultLevel is written
						// immediately after it.
						if (sourcelistData_RewardListCell.RewardList == null)
						{
							write((int)0);
						}
						else
						{
							int sourcelistData_RewardListCell_RewardListCount = sourcelistData_RewardListCell.RewardList.Count;
							write(sourcelistData_RewardListCell.RewardList.Count);
							for (int sourcelistData_RewardListCell_RewardListIter = 0; sourcelistData_RewardListCell_RewardListIter < sourcelistData_RewardListCell_RewardListCount; ++sourcelistData_RewardListCell_RewardListIter)
							{
								MaterialItem sourcelistData_RewardListCell_RewardListCell = sourcelistData_RewardListCell.RewardList[sourcelistData_RewardListCell_RewardListIter];

								write(sourcelistData_RewardListCell_RewardListCell.ItemID);
								write(sourcelistData_RewardListCell_RewardListCell.Number);
								write((int)sourcelistData_RewardListCell_RewardListCell.ValueType);
							}
						}
						// DifficultLevel comes after the inner list, not before it, and any reader
						// has to keep that placement.
						write(sourcelistData_RewardListCell.DifficultLevel);
					}
				}
				if (sourcelistData.ObjectiveList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_ObjectiveListCount = sourcelistData.ObjectiveList.Count;
					write(sourcelistData.ObjectiveList.Count);
					for (int sourcelistData_ObjectiveListIter = 0; sourcelistData_ObjectiveListIter < sourcelistData_ObjectiveListCount; ++sourcelistData_ObjectiveListIter)
					{
						Objective sourcelistData_ObjectiveListCell = sourcelistData.ObjectiveList[sourcelistData_ObjectiveListIter];

						// Each Objective writes six fields: Group, TriggerType as an int,
						// TriggerValue, Code, MaxStatus and Param.
						write(sourcelistData_ObjectiveListCell.Group);
						write((int)sourcelistData_ObjectiveListCell.TriggerType);
						write(sourcelistData_ObjectiveListCell.TriggerValue);
						write(sourcelistData_ObjectiveListCell.Code);
						write(sourcelistData_ObjectiveListCell.MaxStatus);
						write(sourcelistData_ObjectiveListCell.Param);
					}
				}
				// MusicID is a lone scalar between the objective list and the level requirement
				// list.
				write(sourcelistData.MusicID);
				if (sourcelistData.RequireLevel == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_RequireLevelCount = sourcelistData.RequireLevel.Count;
					write(sourcelistData.RequireLevel.Count);
					for (int sourcelistData_RequireLevelIter = 0; sourcelistData_RequireLevelIter < sourcelistData_RequireLevelCount; ++sourcelistData_RequireLevelIter)
					{
						DifficultRequireInt sourcelistData_RequireLevelCell = sourcelistData.RequireLevel[sourcelistData_RequireLevelIter];

						// RequireLevel entries are pairs of DifficultyLevel then Require, and
						// RequireReputationLevel below uses the same two-field layout.
						write(sourcelistData_RequireLevelCell.DifficultyLevel);
						write(sourcelistData_RequireLevelCell.Require);
					}
				}
				if (sourcelistData.RequireReputationLevel == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_RequireReputationLevelCount = sourcelistData.RequireReputationLevel.Count;
					write(sourcelistData.RequireReputationLevel.Count);
					for (int sourcelistData_RequireReputationLevelIter = 0; sourcelistData_RequireReputationLevelIter < sourcelistData_RequireReputationLevelCount; ++sourcelistData_RequireReputationLevelIter)
					{
						DifficultRequireInt sourcelistData_RequireReputationLevelCell = sourcelistData.RequireReputationLevel[sourcelistData_RequireReputationLevelIter];

						write(sourcelistData_RequireReputationLevelCell.DifficultyLevel);
						write(sourcelistData_RequireReputationLevelCell.Require);
					}
				}
				if (sourcelistData.ShowItemList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_ShowItemListCount = sourcelistData.ShowItemList.Count;
					write(sourcelistData.ShowItemList.Count);
					for (int sourcelistData_ShowItemListIter = 0; sourcelistData_ShowItemListIter < sourcelistData_ShowItemListCount; ++sourcelistData_ShowItemListIter)
					{
						MiJingShowMaterialItem sourcelistData_ShowItemListCell = sourcelistData.ShowItemList[sourcelistData_ShowItemListIter];

						// ShowItemList entries write DifficultyLevel and then the wrapped
						// MaterialItem's three fields inline. Every entry's MaterialItem has to be
						// non-null, or this member access throws partway through the output.
						write(sourcelistData_ShowItemListCell.DifficultyLevel);
						write(sourcelistData_ShowItemListCell.MaterialItem.ItemID);
						write(sourcelistData_ShowItemListCell.MaterialItem.Number);
						write((int)sourcelistData_ShowItemListCell.MaterialItem.ValueType);
					}
				}
				if (sourcelistData.EnemyList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_EnemyListCount = sourcelistData.EnemyList.Count;
					write(sourcelistData.EnemyList.Count);
					for (int sourcelistData_EnemyListIter = 0; sourcelistData_EnemyListIter < sourcelistData_EnemyListCount; ++sourcelistData_EnemyListIter)
					{
						MiJingEnemy sourcelistData_EnemyListCell = sourcelistData.EnemyList[sourcelistData_EnemyListIter];

						// Each enemy entry writes DifficultLevel and then four fields of its
						// Enemy: MobID, EliteType as an int, Level, and Rarity as an int. Enemy
						// has to be non-null on every entry.
						write(sourcelistData_EnemyListCell.DifficultLevel);
						write(sourcelistData_EnemyListCell.Enemy.MobID);
						write((int)sourcelistData_EnemyListCell.Enemy.EliteType);
						write(sourcelistData_EnemyListCell.Enemy.Level);
						write((int)sourcelistData_EnemyListCell.Enemy.Rarity);
					}
				}
				if (sourcelistData.AdvanceFighting == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_AdvanceFightingCount = sourcelistData.AdvanceFighting.Count;
					write(sourcelistData.AdvanceFighting.Count);
					for (int sourcelistData_AdvanceFightingIter = 0; sourcelistData_AdvanceFightingIter < sourcelistData_AdvanceFightingCount; ++sourcelistData_AdvanceFightingIter)
					{
						DifficultyRequireInt sourcelistData_AdvanceFightingCell = sourcelistData.AdvanceFighting[sourcelistData_AdvanceFightingIter];

						// AdvanceFighting entries are of type DifficultyRequireInt and are written
						// with the same DifficultyLevel, Require pair layout as the requirement
						// lists above.
						write(sourcelistData_AdvanceFightingCell.DifficultyLevel);
						write(sourcelistData_AdvanceFightingCell.Require);
					}
				}
				// DeadTime is a single scalar between the AdvanceFighting list and the card list.
				write(sourcelistData.DeadTime);
				if (sourcelistData.CardList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_CardListCount = sourcelistData.CardList.Count;
					write(sourcelistData.CardList.Count);
					for (int sourcelistData_CardListIter = 0; sourcelistData_CardListIter < sourcelistData_CardListCount; ++sourcelistData_CardListIter)
					{
						MiJingCardConfig sourcelistData_CardListCell = sourcelistData.CardList[sourcelistData_CardListIter];

						// Each card config writes its Type enum as an int, then LevelMin, LevelMax
						// and DropGroupID.
						write((int)sourcelistData_CardListCell.Type);
						write(sourcelistData_CardListCell.LevelMin);
						write(sourcelistData_CardListCell.LevelMax);
						write(sourcelistData_CardListCell.DropGroupID);
					}
				}
				// The record's Type enum is stored as its int value. Renumbering that enum changes
				// what previously saved bytes decode to.
				write((int)sourcelistData.Type);
				write(sourcelistData.Order);
				if (sourcelistData.WantedRequireList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_WantedRequireListCount = sourcelistData.WantedRequireList.Count;
					write(sourcelistData.WantedRequireList.Count);
					for (int sourcelistData_WantedRequireListIter = 0; sourcelistData_WantedRequireListIter < sourcelistData_WantedRequireListCount; ++sourcelistData_WantedRequireListIter)
					{
						// WantedRequireList elements are written bare after their count, like
						// RoomList.
						write(sourcelistData.WantedRequireList[sourcelistData_WantedRequireListIter]);
					}
				}
				// DifficultyScoreIncrease is a single scalar written before the completion reward
				// items.
				write(sourcelistData.DifficultyScoreIncrease);
				if (sourcelistData.CompleteRewardList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_CompleteRewardListCount = sourcelistData.CompleteRewardList.Count;
					write(sourcelistData.CompleteRewardList.Count);
					for (int sourcelistData_CompleteRewardListIter = 0; sourcelistData_CompleteRewardListIter < sourcelistData_CompleteRewardListCount; ++sourcelistData_CompleteRewardListIter)
					{
						MaterialItem sourcelistData_CompleteRewardListCell = sourcelistData.CompleteRewardList[sourcelistData_CompleteRewardListIter];

						write(sourcelistData_CompleteRewardListCell.ItemID);
						write(sourcelistData_CompleteRewardListCell.Number);
						write((int)sourcelistData_CompleteRewardListCell.ValueType);
					}
				}
				if (sourcelistData.GuildBossKillItemList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_GuildBossKillItemListCount = sourcelistData.GuildBossKillItemList.Count;
					write(sourcelistData.GuildBossKillItemList.Count);
					for (int sourcelistData_GuildBossKillItemListIter = 0; sourcelistData_GuildBossKillItemListIter < sourcelistData_GuildBossKillItemListCount; ++sourcelistData_GuildBossKillItemListIter)
					{
						ItemReward sourcelistData_GuildBossKillItemListCell = sourcelistData.GuildBossKillItemList[sourcelistData_GuildBossKillItemListIter];

						// GuildBossKillItemList entries are ItemReward values, not MaterialItem.
						// They carry a fourth field, Group, after ValueType, so a reader must take
						// four values per entry here, not three.
						write(sourcelistData_GuildBossKillItemListCell.ItemID);
						write(sourcelistData_GuildBossKillItemListCell.Number);
						write((int)sourcelistData_GuildBossKillItemListCell.ValueType);
						write(sourcelistData_GuildBossKillItemListCell.Group);
					}
				}
				if (sourcelistData.TempStoneList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_TempStoneListCount = sourcelistData.TempStoneList.Count;
					write(sourcelistData.TempStoneList.Count);
					for (int sourcelistData_TempStoneListIter = 0; sourcelistData_TempStoneListIter < sourcelistData_TempStoneListCount; ++sourcelistData_TempStoneListIter)
					{
						PetStone sourcelistData_TempStoneListCell = sourcelistData.TempStoneList[sourcelistData_TempStoneListIter];

						// Each PetStone writes Position then StoneID.
						write(sourcelistData_TempStoneListCell.Position);
						write(sourcelistData_TempStoneListCell.StoneID);
					}
				}
				// The record ends with TriggerType, TriggerLevel and Mode, with both enums written
				// as ints. After Mode the next record's SourceVersion follows directly, with no
				// record separator.
				write((int)sourcelistData.TriggerType);
				write(sourcelistData.TriggerLevel);
				write((int)sourcelistData.Mode);
			}

			// pos now equals the number of bytes the writes advanced, so only that prefix of the
			// scratch array is copied into an exactly sized result. The oversized buff itself is
			// not returned.
			byte[] ret = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, ret, 0, pos);
			
			return ret;
		}
		/// <summary>
		/// 加载秘境地图数据源数据
		/// </summary>
		/// <param name="buf">Buffer.</param>
		public List<MijingZoneSource> LoadSource_MijingZoneSource(byte[] buf)
		{
			Reset();
			// The caller's array becomes buff by reference, with no copy, and pos restarts at 0,
			// so reads walk it from its first byte.
			buff = buf;
			pos = 0;
			
			List<MijingZoneSource> sourcelist = new List<MijingZoneSource>();
			
			// The leading count drives the loop: 0 or a negative value yields an empty list. Bytes
			// left after the last record are not checked.
			int sourcelistCount = rint();
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				// Each record is filled in a temporary object and added only after all its fields
				// are read, so sourcelist only ever receives fully populated entries.
				MijingZoneSource sourcelistData = null;
				MijingZoneSource sourcelistData_tmp = new MijingZoneSource();
				
				// The reads follow SaveSource_MijingZoneSource's order exactly: SourceVersion, ID,
				// Name, Icon, the zone list, then Order.
				sourcelistData_tmp.SourceVersion = rint();
				sourcelistData_tmp.ID = rint();
				sourcelistData_tmp.Name = rstring();
				sourcelistData_tmp.Icon = rstring();
				
				// A new list is created even when the stored count is 0, so a loaded record never
				// has a null MiJingZoneDataList, even if the saved record had one.
				sourcelistData_tmp.MiJingZoneDataList = new List<MiJingZoneData>();
				int MiJingZoneDataListCount = rint();
				for (int MiJingZoneDataListIter = 0; MiJingZoneDataListIter < MiJingZoneDataListCount; ++MiJingZoneDataListIter)
				{
					MiJingZoneData MiJingZoneDataListCell = null;
					MiJingZoneData MiJingZoneDataListCell_tmp = new MiJingZoneData();
					
					// Each zone entry is three ints in the order SecretlandID, MapX, MapY.
					MiJingZoneDataListCell_tmp.SecretlandID = rint();
					MiJingZoneDataListCell_tmp.MapX = rint();
					MiJingZoneDataListCell_tmp.MapY = rint();
					
					MiJingZoneDataListCell = MiJingZoneDataListCell_tmp;
					sourcelistData_tmp.MiJingZoneDataList.Add(MiJingZoneDataListCell);
				}
				
				// Order follows the variable-length zone list, so it can only be reached by
				// reading that list completely.
				sourcelistData_tmp.Order = rint();
				
				sourcelistData = sourcelistData_tmp;
				sourcelist.Add(sourcelistData);
			}
			
			return sourcelist;
		}
		
		/// <summary>
		/// 保存秘境地图数据源数据
		/// </summary>
		/// <param name="sourcelist">Sourcelist.</param>
		public byte[] SaveSource_MijingZoneSource(List<MijingZoneSource> sourcelist)
		{
			Reset();
			buff = new byte[12582912];
			
			int sourcelistCount = sourcelist.Count;
			write(sourcelistCount);
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				// 取出当前数据
				MijingZoneSource sourcelistData = sourcelist[sourcelistIter];
				
				// Example: one zone source with two entries writes 1, then SourceVersion, ID,
				// Name, Icon, 2, then two SecretlandID, MapX, MapY triples, then Order.
				// LoadSource_MijingZoneSource consumes exactly this sequence.
				write(sourcelistData.SourceVersion);
				write(sourcelistData.ID);
				write(sourcelistData.Name);
				write(sourcelistData.Icon);
				// A null zone list is written as 0, and LoadSource_MijingZoneSource turns it back
				// into an empty list rather than null.
				if (sourcelistData.MiJingZoneDataList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_MiJingZoneDataListCount = sourcelistData.MiJingZoneDataList.Count;
					write(sourcelistData.MiJingZoneDataList.Count);
					for (int sourcelistData_MiJingZoneDataListIter = 0; sourcelistData_MiJingZoneDataListIter < sourcelistData_MiJingZoneDataListCount; ++sourcelistData_MiJingZoneDataListIter)
					{
						MiJingZoneData sourcelistData_MiJingZoneDataListCell = sourcelistData.MiJingZoneDataList[sourcelistData_MiJingZoneDataListIter];

						write(sourcelistData_MiJingZoneDataListCell.SecretlandID);
						write(sourcelistData_MiJingZoneDataListCell.MapX);
						write(sourcelistData_MiJingZoneDataListCell.MapY);
					}
				}
				write(sourcelistData.Order);
			}
			
			// The output is trimmed to the pos bytes actually written, as in every save here.
			byte[] ret = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, ret, 0, pos);
			
			return ret;
		}
		#endregion
		#region 魔境数据读取和保存，包括魔境英灵前缀组、魔镜英灵前缀、魔境英灵信息
		/// <summary>
		/// 加载魔镜英灵信息组数据源数据
		/// </summary>
		/// <param name="buf">Buffer.</param>
		public List<MoJingPrefixGroupSource> LoadSource_MoJingPrefixGroupSource(byte[] buf)
		{
			Reset();
			buff = buf;
			pos = 0;
			
			List<MoJingPrefixGroupSource> sourcelist = new List<MoJingPrefixGroupSource>();
			
			// The group count comes first; each group then holds SourceVersion,
			// MoJingPrefixGroupID, Name and a prefix list.
			int sourcelistCount = rint();
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				MoJingPrefixGroupSource sourcelistData = null;
				MoJingPrefixGroupSource sourcelistData_tmp = new MoJingPrefixGroupSource();
				
				sourcelistData_tmp.SourceVersion = rint();
				sourcelistData_tmp.MoJingPrefixGroupID = rint();
				sourcelistData_tmp.Name = rstring();
				
				// The prefix list is always created, so a stored count of 0 yields an empty list,
				// never null.
				sourcelistData_tmp.PrefixList = new List<MoJingPrefixDrop>();
				int PrefixListCount = rint();
				for (int PrefixListIter = 0; PrefixListIter < PrefixListCount; ++PrefixListIter)
				{
					MoJingPrefixDrop PrefixListCell = null;
					MoJingPrefixDrop PrefixListCell_tmp = new MoJingPrefixDrop();
					
					// Each MoJingPrefixDrop carries only MoJingPrefixID, one int per entry.
					PrefixListCell_tmp.MoJingPrefixID = rint();
					
					PrefixListCell = PrefixListCell_tmp;
					sourcelistData_tmp.PrefixList.Add(PrefixListCell);
				}
				
				sourcelistData = sourcelistData_tmp;
				sourcelist.Add(sourcelistData);
			}
			
			return sourcelist;
		}
		
		/// <summary>
		/// 保存魔镜英灵信息组数据源数据
		/// </summary>
		/// <param name="sourcelist">Sourcelist.</param>
		public byte[] SaveSource_MoJingPrefixGroupSource(List<MoJingPrefixGroupSource> sourcelist)
		{
			Reset();
			buff = new byte[12582912];
			
			int sourcelistCount = sourcelist.Count;
			write(sourcelistCount);
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				// 取出当前数据
				MoJingPrefixGroupSource sourcelistData = sourcelist[sourcelistIter];
				
				// The write order SourceVersion, MoJingPrefixGroupID, Name, prefix list has to
				// stay identical to LoadSource_MoJingPrefixGroupSource.
				write(sourcelistData.SourceVersion);
				write(sourcelistData.MoJingPrefixGroupID);
				write(sourcelistData.Name);
				// A null PrefixList is written as 0 and loads back as an empty list.
				if (sourcelistData.PrefixList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_PrefixListCount = sourcelistData.PrefixList.Count;
					write(sourcelistData.PrefixList.Count);
					for (int sourcelistData_PrefixListIter = 0; sourcelistData_PrefixListIter < sourcelistData_PrefixListCount; ++sourcelistData_PrefixListIter)
					{
						MoJingPrefixDrop sourcelistData_PrefixListCell = sourcelistData.PrefixList[sourcelistData_PrefixListIter];

						// Only MoJingPrefixID is written per drop entry, matching the single read
						// in the loader.
						write(sourcelistData_PrefixListCell.MoJingPrefixID);
					}
				}
			}
			
			byte[] ret = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, ret, 0, pos);
			
			return ret;
		}
		/// <summary>
		/// 加载魔境英灵前缀数据源数据
		/// </summary>
		/// <param name="buf">Buffer.</param>
		public List<MoJingPrefixSource> LoadSource_MoJingPrefixSource(byte[] buf)
		{
			Reset();
			buff = buf;
			pos = 0;
			
			List<MoJingPrefixSource> sourcelist = new List<MoJingPrefixSource>();
			
			int sourcelistCount = rint();
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				MoJingPrefixSource sourcelistData = null;
				MoJingPrefixSource sourcelistData_tmp = new MoJingPrefixSource();
				
				// Each prefix record is SourceVersion, MoJingPrefixID, Name, then the base
				// attribute table and the growth attribute table, in that order.
				sourcelistData_tmp.SourceVersion = rint();
				sourcelistData_tmp.MoJingPrefixID = rint();
				sourcelistData_tmp.Name = rstring();
				
				// Both tables use the AttributeValue layout: Type as an int, Value and
				// PercentageValue as doubles, then Flag. The double reads here have to match
				// double-width writes in SaveSource_MoJingPrefixSource.
				sourcelistData_tmp.BaseAttributeTable = new List<AttributeValue>();
				int BaseAttributeTableCount = rint();
				for (int BaseAttributeTableIter = 0; BaseAttributeTableIter < BaseAttributeTableCount; ++BaseAttributeTableIter)
				{
					AttributeValue BaseAttributeTableCell = null;
					AttributeValue BaseAttributeTableCell_tmp = new AttributeValue();
					
					// Casting an int to AttributeType does not validate it, so a stored number
					// with no matching member still loads as an undefined enum value.
					BaseAttributeTableCell_tmp.Type = (AttributeType)rint();
					BaseAttributeTableCell_tmp.Value = rdouble();
					BaseAttributeTableCell_tmp.PercentageValue = rdouble();
					BaseAttributeTableCell_tmp.Flag = rint();
					
					BaseAttributeTableCell = BaseAttributeTableCell_tmp;
					sourcelistData_tmp.BaseAttributeTable.Add(BaseAttributeTableCell);
				}
				
				// The growth table starts right after the last base entry; its own count prefix is
				// the only boundary between the two tables.
				sourcelistData_tmp.GrowthAttributeTable = new List<AttributeValue>();
				int GrowthAttributeTableCount = rint();
				for (int GrowthAttributeTableIter = 0; GrowthAttributeTableIter < GrowthAttributeTableCount; ++GrowthAttributeTableIter)
				{
					AttributeValue GrowthAttributeTableCell = null;
					AttributeValue GrowthAttributeTableCell_tmp = new AttributeValue();
					
					GrowthAttributeTableCell_tmp.Type = (AttributeType)rint();
					GrowthAttributeTableCell_tmp.Value = rdouble();
					GrowthAttributeTableCell_tmp.PercentageValue = rdouble();
					GrowthAttributeTableCell_tmp.Flag = rint();
					
					GrowthAttributeTableCell = GrowthAttributeTableCell_tmp;
					sourcelistData_tmp.GrowthAttributeTable.Add(GrowthAttributeTableCell);
				}

				sourcelistData = sourcelistData_tmp;
				sourcelist.Add(sourcelistData);
			}
			
			return sourcelist;
		}
		
		/// <summary>
		/// 保存魔境英灵前缀数据源数据
		/// </summary>
		/// <param name="sourcelist">Sourcelist.</param>
		public byte[] SaveSource_MoJingPrefixSource(List<MoJingPrefixSource> sourcelist)
		{
			Reset();
			buff = new byte[12582912];
			
			int sourcelistCount = sourcelist.Count;
			write(sourcelistCount);


			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				// 取出当前数据
				MoJingPrefixSource sourcelistData = sourcelist[sourcelistIter];

				write(sourcelistData.SourceVersion);
				write(sourcelistData.MoJingPrefixID);
				write(sourcelistData.Name);
				// A null base table is written as 0, and the growth table's count follows
				// immediately.
				if (sourcelistData.BaseAttributeTable == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_BaseAttributeTableCount = sourcelistData.BaseAttributeTable.Count;
					write(sourcelistData.BaseAttributeTable.Count);
					for (int sourcelistData_BaseAttributeTableIter = 0; sourcelistData_BaseAttributeTableIter < sourcelistData_BaseAttributeTableCount; ++sourcelistData_BaseAttributeTableIter)
					{
						AttributeValue sourcelistData_BaseAttributeTableCell = sourcelistData.BaseAttributeTable[sourcelistData_BaseAttributeTableIter];

						// Type is written as its int value, then Value and PercentageValue, then
						// Flag, mirroring the four reads in the loader.
						write((int)sourcelistData_BaseAttributeTableCell.Type);
						write(sourcelistData_BaseAttributeTableCell.Value);
						write(sourcelistData_BaseAttributeTableCell.PercentageValue);
						write(sourcelistData_BaseAttributeTableCell.Flag);
					}
				}
				// The growth table is written with the same four-field layout and the same
				// null-to-zero rule.
				if (sourcelistData.GrowthAttributeTable == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_GrowthAttributeTableCount = sourcelistData.GrowthAttributeTable.Count;
					write(sourcelistData.GrowthAttributeTable.Count);
					for (int sourcelistData_GrowthAttributeTableIter = 0; sourcelistData_GrowthAttributeTableIter < sourcelistData_GrowthAttributeTableCount; ++sourcelistData_GrowthAttributeTableIter)
					{
						AttributeValue sourcelistData_GrowthAttributeTableCell = sourcelistData.GrowthAttributeTable[sourcelistData_GrowthAttributeTableIter];

						write((int)sourcelistData_GrowthAttributeTableCell.Type);
						write(sourcelistData_GrowthAttributeTableCell.Value);
						write(sourcelistData_GrowthAttributeTableCell.PercentageValue);
						write(sourcelistData_GrowthAttributeTableCell.Flag);
					}
				}
			}

			byte[] ret = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, ret, 0, pos);
			
			return ret;
		}
		/// <summary>
		/// 加载魔境英灵信息数据源数据
		/// </summary>
		/// <param name="buf">Buffer.</param>
		public List<MoJingSource> LoadSource_MoJingSource(byte[] buf)
		{
			Reset();
			buff = buf;
			pos = 0;
			
			List<MoJingSource> sourcelist = new List<MoJingSource>();
			
			int sourcelistCount = rint();
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				MoJingSource sourcelistData = null;
				MoJingSource sourcelistData_tmp = new MoJingSource();
				
				// The fixed head is SourceVersion, MoJingID, Name, Icon and Type, followed by the
				// tag-text list.
				sourcelistData_tmp.SourceVersion = rint();
				sourcelistData_tmp.MoJingID = rint();
				sourcelistData_tmp.Name = rstring();
				sourcelistData_tmp.Icon = rstring();
				// MoJingType is stored as an int and cast back without a range check.
				sourcelistData_tmp.Type = (MoJingType)rint();
				// TextList is always created here, so a record saved with a null TextList comes
				// back with an empty one.
				sourcelistData_tmp.TextList = new List<TagText>();
				int TextListCount = rint();
				for (int TextListIter = 0; TextListIter < TextListCount; ++TextListIter)
				{
					TagText TextListCell = null;
					TagText TextListCell_tmp = new TagText();
					
					TextListCell_tmp.Tag = rstring();
					TextListCell_tmp.Text = rstring();
					
					TextListCell = TextListCell_tmp;
					sourcelistData_tmp.TextList.Add(TextListCell);
				}
				
				// Five scalars follow the text list in the order MaxLevel, Rarity as an int,
				// RequireLevel, ExpTableID, RootID.
				sourcelistData_tmp.MaxLevel = rint();
				sourcelistData_tmp.Rarity = (Rarity)rint();
				sourcelistData_tmp.RequireLevel = rint();
				sourcelistData_tmp.ExpTableID = rint();
				sourcelistData_tmp.RootID = rint();
				
				// MoJingPrefixGroupIDList is a counted list of bare ints.
				sourcelistData_tmp.MoJingPrefixGroupIDList = new List<int>();
				int MoJingPrefixGroupIDListCount = rint();
				for (int MoJingPrefixGroupIDListIter = 0; MoJingPrefixGroupIDListIter < MoJingPrefixGroupIDListCount; ++MoJingPrefixGroupIDListIter)
				{
					sourcelistData_tmp.MoJingPrefixGroupIDList.Add(rint());
				}
				// Rank and MaxMaterialTimes, then IsPvP read with rbool, close the record. That
				// read has to match the bool write at the end of SaveSource_MoJingSource.
				sourcelistData_tmp.Rank = rint();
				sourcelistData_tmp.MaxMaterialTimes = rint();
				sourcelistData_tmp.IsPvP = rbool();

				sourcelistData = sourcelistData_tmp;
				sourcelist.Add(sourcelistData);
			}
			
			return sourcelist;
		}
		
		/// <summary>
		/// 保存魔境英灵信息数据源数据
		/// </summary>
		/// <param name="sourcelist">Sourcelist.</param>
		public byte[] SaveSource_MoJingSource(List<MoJingSource> sourcelist)
		{
			Reset();
			buff = new byte[12582912];
			
			int sourcelistCount = sourcelist.Count;
			write(sourcelistCount);


			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				// 取出当前数据
				MoJingSource sourcelistData = sourcelist[sourcelistIter];

				// Field order here is the contract with LoadSource_MoJingSource; inserting or
				// moving a field in only one of the two breaks every record after the first
				// difference.
				write(sourcelistData.SourceVersion);
				write(sourcelistData.MoJingID);
				write(sourcelistData.Name);
				write(sourcelistData.Icon);
				// The Type enum is written as an int, the form the loader casts back to
				// MoJingType.
				write((int)sourcelistData.Type);
				if (sourcelistData.TextList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_TextListCount = sourcelistData.TextList.Count;
					write(sourcelistData.TextList.Count);
					for (int sourcelistData_TextListIter = 0; sourcelistData_TextListIter < sourcelistData_TextListCount; ++sourcelistData_TextListIter)
					{
						TagText sourcelistData_TextListCell = sourcelistData.TextList[sourcelistData_TextListIter];

						write(sourcelistData_TextListCell.Tag);
						write(sourcelistData_TextListCell.Text);
					}
				}
				write(sourcelistData.MaxLevel);
				write((int)sourcelistData.Rarity);
				write(sourcelistData.RequireLevel);
				write(sourcelistData.ExpTableID);
				write(sourcelistData.RootID);
				// A null MoJingPrefixGroupIDList is written as 0; otherwise the ids follow the
				// count directly.
				if (sourcelistData.MoJingPrefixGroupIDList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_MoJingPrefixGroupIDListCount = sourcelistData.MoJingPrefixGroupIDList.Count;
					write(sourcelistData.MoJingPrefixGroupIDList.Count);
					for (int sourcelistData_MoJingPrefixGroupIDListIter = 0; sourcelistData_MoJingPrefixGroupIDListIter < sourcelistData_MoJingPrefixGroupIDListCount; ++sourcelistData_MoJingPrefixGroupIDListIter)
					{
						write(sourcelistData.MoJingPrefixGroupIDList[sourcelistData_MoJingPrefixGroupIDListIter]);
					}
				}
				write(sourcelistData.Rank);
				write(sourcelistData.MaxMaterialTimes);
				// IsPvP is written through the bool overload and is the last field of the record.
				write(sourcelistData.IsPvP);
			}

			byte[] ret = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, ret, 0, pos);
			
			return ret;
		}
		/// <summary>
		/// 加载魔境英灵套装信息数据源数据
		/// </summary>
		/// <param name="buf">Buffer.</param>
		public List<MoJingSuitSource> LoadSource_MoJingSuitSource(byte[] buf)
		{
			Reset();
			buff = buf;
			pos = 0;
			
			List<MoJingSuitSource> sourcelist = new List<MoJingSuitSource>();
			
			int sourcelistCount = rint();
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				MoJingSuitSource sourcelistData = null;
				MoJingSuitSource sourcelistData_tmp = new MoJingSuitSource();
				
				// Each suit record is SourceVersion, MoJingSuitID, Name, text list, member id
				// list, attribute list, ability list, Icon and redirection list, in that order.
				sourcelistData_tmp.SourceVersion = rint();
				sourcelistData_tmp.MoJingSuitID = rint();
				sourcelistData_tmp.Name = rstring();
				sourcelistData_tmp.TextList = new List<TagText>();
				int TextListCount = rint();
				for (int TextListIter = 0; TextListIter < TextListCount; ++TextListIter)
				{
					TagText TextListCell = null;
					TagText TextListCell_tmp = new TagText();
					
					TextListCell_tmp.Tag = rstring();
					TextListCell_tmp.Text = rstring();
					
					TextListCell = TextListCell_tmp;
					sourcelistData_tmp.TextList.Add(TextListCell);
				}
				
				// MoJingList is a counted list of bare ints.
				sourcelistData_tmp.MoJingList = new List<int>();
				int MoJingListCount = rint();
				for (int MoJingListIter = 0; MoJingListIter < MoJingListCount; ++MoJingListIter)
				{
					sourcelistData_tmp.MoJingList.Add(rint());
				}
				
				// Each MoJingSuitAttribute is five values: Type as an int, Value and
				// PercentageValue as doubles, RequireMoJingNumber, and Rarity as an int.
				sourcelistData_tmp.RankAttributeList = new List<MoJingSuitAttribute>();
				int RankAttributeListCount = rint();
				for (int RankAttributeListIter = 0; RankAttributeListIter < RankAttributeListCount; ++RankAttributeListIter)
				{
					MoJingSuitAttribute RankAttributeListCell = null;
					MoJingSuitAttribute RankAttributeListCell_tmp = new MoJingSuitAttribute();
					
					RankAttributeListCell_tmp.Type = (AttributeType)rint();
					RankAttributeListCell_tmp.Value = rdouble();
					RankAttributeListCell_tmp.PercentageValue = rdouble();
					RankAttributeListCell_tmp.RequireMoJingNumber = rint();
					RankAttributeListCell_tmp.Rarity = (Rarity)rint();
					
					RankAttributeListCell = RankAttributeListCell_tmp;
					sourcelistData_tmp.RankAttributeList.Add(RankAttributeListCell);
				}
				
				// Each MoJingSuitAbility is four ints: AbilityID, RequireMoJingNumber, Rarity and
				// AbilityLevel.
				sourcelistData_tmp.RankAbilityList = new List<MoJingSuitAbility>();
				int RankAbilityListCount = rint();
				for (int RankAbilityListIter = 0; RankAbilityListIter < RankAbilityListCount; ++RankAbilityListIter)
				{
					MoJingSuitAbility RankAbilityListCell = null;
					MoJingSuitAbility RankAbilityListCell_tmp = new MoJingSuitAbility();
					
					RankAbilityListCell_tmp.AbilityID = rint();
					RankAbilityListCell_tmp.RequireMoJingNumber = rint();
					RankAbilityListCell_tmp.Rarity = (Rarity)rint();
					RankAbilityListCell_tmp.AbilityLevel = rint();
					
					RankAbilityListCell = RankAbilityListCell_tmp;
					sourcelistData_tmp.RankAbilityList.Add(RankAbilityListCell);
				}

				// Icon sits between the two variable-length lists rather than in the fixed head,
				// so it is only reached after the whole ability list is read.
				sourcelistData_tmp.Icon = rstring();
				
				// Each Redirection pairs a RedirectionType read as an int with a string ID.
				sourcelistData_tmp.FromList = new List<Redirection>();
				int FromListCount = rint();
				for (int FromListIter = 0; FromListIter < FromListCount; ++FromListIter)
				{
					Redirection FromListCell = null;
					Redirection FromListCell_tmp = new Redirection();
					
					FromListCell_tmp.Type = (RedirectionType)rint();
					FromListCell_tmp.ID = rstring();
					
					FromListCell = FromListCell_tmp;
					sourcelistData_tmp.FromList.Add(FromListCell);
				}
				
				sourcelistData = sourcelistData_tmp;
				sourcelist.Add(sourcelistData);
			}
			
			return sourcelist;
		}
		
		/// <summary>
		/// 保存魔境英灵套装信息数据源数据
		/// </summary>
		/// <param name="sourcelist">Sourcelist.</param>
		public byte[] SaveSource_MoJingSuitSource(List<MoJingSuitSource> sourcelist)
		{
			Reset();
			buff = new byte[12582912];
			
			int sourcelistCount = sourcelist.Count;
			write(sourcelistCount);


			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				// 取出当前数据
				MoJingSuitSource sourcelistData = sourcelist[sourcelistIter];

				// The write order has to match LoadSource_MoJingSuitSource field for field,
				// including the Icon placed after the ability list.
				write(sourcelistData.SourceVersion);
				write(sourcelistData.MoJingSuitID);
				write(sourcelistData.Name);
				if (sourcelistData.TextList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_TextListCount = sourcelistData.TextList.Count;
					write(sourcelistData.TextList.Count);
					for (int sourcelistData_TextListIter = 0; sourcelistData_TextListIter < sourcelistData_TextListCount; ++sourcelistData_TextListIter)
					{
						TagText sourcelistData_TextListCell = sourcelistData.TextList[sourcelistData_TextListIter];

						write(sourcelistData_TextListCell.Tag);
						write(sourcelistData_TextListCell.Text);
					}
				}
				if (sourcelistData.MoJingList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_MoJingListCount = sourcelistData.MoJingList.Count;
					write(sourcelistData.MoJingList.Count);
					for (int sourcelistData_MoJingListIter = 0; sourcelistData_MoJingListIter < sourcelistData_MoJingListCount; ++sourcelistData_MoJingListIter)
					{
						write(sourcelistData.MoJingList[sourcelistData_MoJingListIter]);
					}
				}
				// Attribute entries write Type as an int, two double values, RequireMoJingNumber
				// and Rarity as an int, the same five fields the loader reads.
				if (sourcelistData.RankAttributeList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_RankAttributeListCount = sourcelistData.RankAttributeList.Count;
					write(sourcelistData.RankAttributeList.Count);
					for (int sourcelistData_RankAttributeListIter = 0; sourcelistData_RankAttributeListIter < sourcelistData_RankAttributeListCount; ++sourcelistData_RankAttributeListIter)
					{
						MoJingSuitAttribute sourcelistData_RankAttributeListCell = sourcelistData.RankAttributeList[sourcelistData_RankAttributeListIter];

						write((int)sourcelistData_RankAttributeListCell.Type);
						write(sourcelistData_RankAttributeListCell.Value);
						write(sourcelistData_RankAttributeListCell.PercentageValue);
						write(sourcelistData_RankAttributeListCell.RequireMoJingNumber);
						write((int)sourcelistData_RankAttributeListCell.Rarity);
					}
				}
				// Ability entries write four values; Rarity goes out as an int in third position.
				if (sourcelistData.RankAbilityList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_RankAbilityListCount = sourcelistData.RankAbilityList.Count;
					write(sourcelistData.RankAbilityList.Count);
					for (int sourcelistData_RankAbilityListIter = 0; sourcelistData_RankAbilityListIter < sourcelistData_RankAbilityListCount; ++sourcelistData_RankAbilityListIter)
					{
						MoJingSuitAbility sourcelistData_RankAbilityListCell = sourcelistData.RankAbilityList[sourcelistData_RankAbilityListIter];

						write(sourcelistData_RankAbilityListCell.AbilityID);
						write(sourcelistData_RankAbilityListCell.RequireMoJingNumber);
						write((int)sourcelistData_RankAbilityListCell.Rarity);
						write(sourcelistData_RankAbilityListCell.AbilityLevel);
					}
				}
				// Icon is written here between the ability list and the redirection list, which is
				// the position the loader expects it.
				write(sourcelistData.Icon);
				if (sourcelistData.FromList == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_FromListCount = sourcelistData.FromList.Count;
					write(sourcelistData.FromList.Count);
					for (int sourcelistData_FromListIter = 0; sourcelistData_FromListIter < sourcelistData_FromListCount; ++sourcelistData_FromListIter)
					{
						Redirection sourcelistData_FromListCell = sourcelistData.FromList[sourcelistData_FromListIter];

						// The redirection Type is written as an int and ID as a string, matching
						// the loader's int then string reads.
						write((int)sourcelistData_FromListCell.Type);
						write(sourcelistData_FromListCell.ID);
					}
				}
			}

			byte[] ret = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, ret, 0, pos);
			
			return ret;
		}
		#endregion

		#region 怪物配置数据读取和保存，包括怪物属性、怪物模型
		/// <summary>
		/// 加载怪物属性数据源数据
		/// </summary>
		/// <param name="buf">Buffer.</param>
		public List<MobAttributeSource> LoadSource_MobAttributeSource(byte[] buf)
		{
			Reset();
			buff = buf;
			pos = 0;
			
			List<MobAttributeSource> sourcelist = new List<MobAttributeSource>();
			
			int sourcelistCount = rint();
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				MobAttributeSource sourcelistData = null;
				MobAttributeSource sourcelistData_tmp = new MobAttributeSource();
				
				// Each attribute record is SourceVersion, MobAttributeID, Name, two rank attribute
				// tables, then Type and TargetType.
				sourcelistData_tmp.SourceVersion = rint();
				sourcelistData_tmp.MobAttributeID = rint();
				sourcelistData_tmp.Name = rstring();
				
				// RankAttributeValue extends the AttributeValue layout with a fifth field, Rank,
				// read after Flag. A reader using the four-field layout here would drift by one
				// value on every entry.
				sourcelistData_tmp.AttributeTable = new List<RankAttributeValue>();
				int AttributeTableCount = rint();
				for (int AttributeTableIter = 0; AttributeTableIter < AttributeTableCount; ++AttributeTableIter)
				{
					RankAttributeValue AttributeTableCell = null;
					RankAttributeValue AttributeTableCell_tmp = new RankAttributeValue();
					
					AttributeTableCell_tmp.Type = (AttributeType)rint();
					AttributeTableCell_tmp.Value = rdouble();
					AttributeTableCell_tmp.PercentageValue = rdouble();
					AttributeTableCell_tmp.Flag = rint();
					AttributeTableCell_tmp.Rank = rint();
					
					AttributeTableCell = AttributeTableCell_tmp;
					sourcelistData_tmp.AttributeTable.Add(AttributeTableCell);
				}
				
				// The growth table uses the same five-field layout and starts directly after the
				// last base entry.
				sourcelistData_tmp.GrowthAttributeTable = new List<RankAttributeValue>();
				int GrowthAttributeTableCount = rint();
				for (int GrowthAttributeTableIter = 0; GrowthAttributeTableIter < GrowthAttributeTableCount; ++GrowthAttributeTableIter)
				{
					RankAttributeValue GrowthAttributeTableCell = null;
					RankAttributeValue GrowthAttributeTableCell_tmp = new RankAttributeValue();
					
					GrowthAttributeTableCell_tmp.Type = (AttributeType)rint();
					GrowthAttributeTableCell_tmp.Value = rdouble();
					GrowthAttributeTableCell_tmp.PercentageValue = rdouble();
					GrowthAttributeTableCell_tmp.Flag = rint();
					GrowthAttributeTableCell_tmp.Rank = rint();
					
					GrowthAttributeTableCell = GrowthAttributeTableCell_tmp;
					sourcelistData_tmp.GrowthAttributeTable.Add(GrowthAttributeTableCell);
				}
				// Type and TargetType are read after both tables, so they can only be reached once
				// both counts have been consumed.
				sourcelistData_tmp.Type = (MobAttributeType)rint();
				sourcelistData_tmp.TargetType = (MobAttributeTargetType)rint();

				sourcelistData = sourcelistData_tmp;
				sourcelist.Add(sourcelistData);
			}
			
			return sourcelist;
		}
		
		/// <summary>
		/// 保存怪物属性数据源数据
		/// </summary>
		/// <param name="sourcelist">Sourcelist.</param>
		public byte[] SaveSource_MobAttributeSource(List<MobAttributeSource> sourcelist)
		{
			Reset();
			buff = new byte[12582912];
			
			int sourcelistCount = sourcelist.Count;
			write(sourcelistCount);


			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				// 取出当前数据
				MobAttributeSource sourcelistData = sourcelist[sourcelistIter];

				// The write order SourceVersion, MobAttributeID, Name, AttributeTable,
				// GrowthAttributeTable, Type, TargetType mirrors LoadSource_MobAttributeSource.
				write(sourcelistData.SourceVersion);
				write(sourcelistData.MobAttributeID);
				write(sourcelistData.Name);
				// A null AttributeTable is written as 0, and the loader rebuilds it as an empty
				// list.
				if (sourcelistData.AttributeTable == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_AttributeTableCount = sourcelistData.AttributeTable.Count;
					write(sourcelistData.AttributeTable.Count);
					for (int sourcelistData_AttributeTableIter = 0; sourcelistData_AttributeTableIter < sourcelistData_AttributeTableCount; ++sourcelistData_AttributeTableIter)
					{
						RankAttributeValue sourcelistData_AttributeTableCell = sourcelistData.AttributeTable[sourcelistData_AttributeTableIter];

						// Each entry writes Type as an int, two doubles, Flag, then Rank, the five
						// reads the loader performs.
						write((int)sourcelistData_AttributeTableCell.Type);
						write(sourcelistData_AttributeTableCell.Value);
						write(sourcelistData_AttributeTableCell.PercentageValue);
						write(sourcelistData_AttributeTableCell.Flag);
						write(sourcelistData_AttributeTableCell.Rank);
					}
				}
				if (sourcelistData.GrowthAttributeTable == null)
				{
					write((int)0);
				}
				else
				{
					int sourcelistData_GrowthAttributeTableCount = sourcelistData.GrowthAttributeTable.Count;
					write(sourcelistData.GrowthAttributeTable.Count);
					for (int sourcelistData_GrowthAttributeTableIter = 0; sourcelistData_GrowthAttributeTableIter < sourcelistData_GrowthAttributeTableCount; ++sourcelistData_GrowthAttributeTableIter)
					{
						RankAttributeValue sourcelistData_GrowthAttributeTableCell = sourcelistData.GrowthAttributeTable[sourcelistData_GrowthAttributeTableIter];

						write((int)sourcelistData_GrowthAttributeTableCell.Type);
						write(sourcelistData_GrowthAttributeTableCell.Value);
						write(sourcelistData_GrowthAttributeTableCell.PercentageValue);
						write(sourcelistData_GrowthAttributeTableCell.Flag);
						write(sourcelistData_GrowthAttributeTableCell.Rank);
					}
				}
				// Both enums close the record as ints, and the next record's SourceVersion follows
				// immediately.
				write((int)sourcelistData.Type);
				write((int)sourcelistData.TargetType);
			}

			byte[] ret = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, ret, 0, pos);
			
			return ret;
		}
		/// <summary>
		/// 加载怪物模型数据源数据
		/// </summary>
		/// <param name="buf">Buffer.</param>
		public List<MobModelSource> LoadSource_MobModelSource(byte[] buf)
		{
			Reset();
			buff = buf;
			pos = 0;
			
			List<MobModelSource> sourcelist = new List<MobModelSource>();
			
			int sourcelistCount = rint();
			for (int sourcelistIter = 0; sourcelistIter < sourcelistCount; ++sourcelistIter)
			{
				MobModelSource sourcelistData = null;
				MobModelSource sourcelistData_tmp = new MobModelSource();
				
				// Each model record starts with SourceVersion, MobModelID, Name and Model, then
				// reads several counted lists separated by scalar fields.
				sourcelistData_tmp.SourceVersion = rint();
				sourcelistData_tmp.MobModelID = rint();
				sourcelistData_tmp.Name = rstring();
				sourcelistData_tmp.Model = rstring();
				sourcelistData_tmp.TextList = new List<TagText>();
				int TextListCount = rint();
				for (int TextListIter = 0; TextListIter < TextListCount; ++TextListIter)
				{
					TagText TextListCell = null;
					TagText TextListCell_tmp = new TagText();
					
					TextListCell_tmp.Tag = rstring();
					TextListCell_tmp.Text = rstring();
					
					TextListCell = TextListCell_tmp;
					sourcelistData_tmp.TextList.Add(TextListCell);
				}
				
				// Each AnimateEffect reads seven values in the order AnimatorName as an
				// AnimateType int, EffectPath, BeginFrame, DelayAction, Transform, Length,
				// EndAnimate, mixing ints and strings. A writer has to interleave the same types
				// in the same order.
				sourcelistData_tmp.AnimateEffectList = new List<AnimateEffect>();
				int AnimateEffectListCount = rint();
				for (int AnimateEffectListIter = 0; AnimateEffectListIter < AnimateEffectListCount; ++AnimateEffectListIter)
				{
					AnimateEffect AnimateEffectListCell = null;
					AnimateEffect AnimateEffectListCell_tmp = new AnimateEffect();
					
					AnimateEffectListCell_tmp.AnimatorName = (AnimateType)rint();
					AnimateEffectListCell_tmp.EffectPath = rstring();
					AnimateEffectListCell_tmp.BeginFrame = rint();
					AnimateEffectListCell_tmp.DelayAction = rint();
					AnimateEffectListCell_tmp.Transform = rstring();
					AnimateEffectListCell_tmp.Length = rint();
					AnimateEffectListCell_tmp.EndAnimate = rstring();
					
					AnimateEffectListCell = AnimateEffectListCell_tmp;
					sourcelistData_tmp.AnimateEffectList.Add(AnimateEffectListCell);
				}
				
				// Each AnimateEvent is an AnimateType int followed by a Frame int.
				sourcelistData_tmp.AnimateEventList = new List<AnimateEvent>();
				int AnimateEventListCount = rint();
				for (int AnimateEventListIter = 0; AnimateEventListIter < AnimateEventListCount; ++AnimateEventListIter)
				{
					AnimateEvent AnimateEventListCell = null;
					AnimateEvent AnimateEventListCell_tmp = new AnimateEvent();
					
					AnimateEventListCell_tmp.AnimatorName = (AnimateType)rint();
					AnimateEventListCell_tmp.Frame = rint();
					
					AnimateEventListCell = AnimateEventListCell_tmp;
					sourcelistData_tmp.AnimateEventList.Add(AnimateEventListCell);
				}

				// These scalars come between the event list and the weapon list: MaskTurn,
				// BulletModel, NormalAttackNum, GeneralDeadAnimate as a bool, and
				// TakenAttackModel.
				sourcelistData_tmp.MaskTurn = rint();
				sourcelistData_tmp.BulletModel = rstring();
				sourcelistData_tmp.NormalAttackNum = rint();
				sourcelistData_tmp.GeneralDeadAnimate = rbool();
				sourcelistData_tmp.TakenAttackModel = rstring();
				
				// Each WeaponConfig is two strings, ModelName then WeaponName.
				sourcelistData_tmp.WeaponList = new List<WeaponConfig>();
				int WeaponListCount = rint();
				for (int WeaponListIter = 0; WeaponListIter < WeaponListCount; ++WeaponListIter)
				{
					WeaponConfig WeaponListCell = null;
					WeaponConfig WeaponListCell_tmp = new WeaponConfig();
					
					WeaponListCell_tmp.ModelName = rstring();
					WeaponListCell_tmp.WeaponName = rstring();
					
					WeaponListCell = WeaponListCell_tmp;
					sourcelistData_tmp.WeaponList.Add(WeaponListCell);
				}
				
				// AnimateRepeat reads Speed with rfloat rather than a double read, so the matching
				// write has to use float width for that field.
				sourcelistData_tmp.AnimateRepeatList = new List<AnimateRepeat>();
				int AnimateRepeatListCount = rint();
				for (int AnimateRepeatListIter = 0; AnimateRepeatListIter < AnimateRepeatListCount; ++AnimateRepeatListIter)
				{
					AnimateRepeat AnimateRepeatListCell = null;
					AnimateRepeat AnimateRepeatListCell_tmp = new AnimateRepeat();
					
					AnimateRepeatListCell_tmp.Type = (AnimateType)rint();
					AnimateRepeatListCell_tmp.StartFrame = rint();
					AnimateRepeatListCell_tmp.EndFrame = rint();
					AnimateRepeatListCell_tmp.RepeatTimes = rint();
					AnimateRepeatListCell_tmp.Speed = rfloat();
					
					AnimateRepeatListCell = AnimateRepeatListCell_tmp;
					sourcelistData_tmp.AnimateRepeatList.Add(AnimateRepeatListCell);
				}
				
				// Each AnimateSing reads its AnimateType, StartFrame, EndFrame and an
				// AnimateSingType, all stored as ints.
				sourcelistData_tmp.AnimateSingList = new List<AnimateSing>();
				int AnimateSingListCount = rint();
				for (int AnimateSingListIter = 0; AnimateSingListIter < AnimateSingListCount; ++AnimateSingListIter)
				{
					AnimateSing AnimateSingListCell = null;
					AnimateSing AnimateSingListCell_tmp = new AnimateSing();
					
					AnimateSingListCell_tmp.Type = (AnimateType)rint();
					AnimateSingListCell_tmp.StartFrame = rint();
					AnimateSingListCell_tmp.EndFrame = rint();
					AnimateSingListCell_tmp.SingType = (AnimateSingType)rint();
					
					AnimateSingListCell = AnimateSingListCell_tmp;
					sourcelistData_tmp.AnimateSingList.Add(AnimateSingListCell);
				}
				
				// Each EffectConfig reads an EffectType int, ModelPath, LastTurn and
				// BindTransform.
				sourcelistData_tmp.EffectList = new List<EffectConfig>();
				int EffectListCount = rint();
				for (int EffectListIter = 0; EffectListIter < EffectListCount; ++EffectListIter)
				{
					EffectConfig EffectListCell = null;
					EffectConfig EffectListCell_tmp = new EffectConfig();
					
					EffectListCell_tmp.Type = (EffectType)rint();
					EffectListCell_tmp.ModelPath = rstring();
					EffectListCell_tmp.LastTurn = rint();
					EffectListCell_tmp.BindTransform = rstring();
					
					EffectListCell = EffectListCell_tmp;
					sourcelistData_tmp.EffectList.Add(EffectListCell);
				}

				// The record closes with Radius, ShadowFollow, ColliderModify, ModelHeight and
				// CriticalEffect. Radius, ColliderModify and ModelHeight are float reads,
				// ShadowFollow is a bool, and CriticalEffect is a string.
				sourcelistData_tmp.Radius = rfloat();
				sourcelistData_tmp.ShadowFollow = rbool();
				sourcelistData_tmp.ColliderModify = rfloat();
				sourcelistData_tmp.ModelHeight = rfloat();
				sourcelistData_tmp.CriticalEffect = rstring();
				sourcelistData = sourcelistData_tmp;
				sourcelist.Add(sourcelistData);
			}
			
			return sourcelist;
		}
		#endregion
	}
}
