/*
 * Converts lists of game table records to and from a flat binary form that is held in the
 * instance's buff and pos fields. Each Save method writes the record count and then every record
 * field by field. It writes each nested list as a count followed by its entries, and it writes a
 * null list as a count of 0. Each Load method walks a byte array with rint, rstring and rfloat,
 * rebuilding records in the same field order that the matching Save method uses. Because every
 * method reuses buff and pos, two calls on one instance must not run at the same time.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public partial class SourceLoader_Custom
    {
        /// <summary>
        /// Serializes copy records into a new byte array whose length is exactly the number of
        /// bytes written. The layout is the record count and then, for each record, its scalars and
        /// nested lists in a fixed order. Any reader of this data has to consume the fields in this
        /// same order, because nothing in the stream marks where one field ends and the next
        /// begins.
        /// </summary>
        public byte[] SaveSource_CopySource(List<CopySource> sourcelist)
		{
			this.Reset();
			// Serialization goes into a fixed scratch buffer of 12582912 bytes, which bounds how
			// much one call can produce. The result is later trimmed to the bytes actually
			// written.
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			// The record count leads the stream so that a reader knows how many records follow
			// before it reads the first one.
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				CopySource copySource = sourcelist[i];
				this.write(copySource.SourceVersion);
				this.write(copySource.CopyID);
				this.write(copySource.Name);
				this.write(copySource.Icon);
				// A null list and an empty list produce the same bytes, a single 0 count. A reader
				// that creates a fresh list for every record gets back an empty list in both
				// cases, never null.
				if (copySource.TextList == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = copySource.TextList.Count;
					// The count goes out before the entries so that a reader can size its loop.
					// Each text entry then contributes its Tag and its Text in that order.
					this.write(copySource.TextList.Count);
					for (int j = 0; j < count2; j++)
					{
						TagText tagText = copySource.TextList[j];
						this.write(tagText.Tag);
						this.write(tagText.Text);
					}
				}
				this.write(copySource.EnergyCost);
				this.write(copySource.DailyTimes);
				this.write(copySource.RequireCopyID);
				if (copySource.DropItemList == null)
				{
					this.write(0);
				}
				else
				{
					int count3 = copySource.DropItemList.Count;
					this.write(copySource.DropItemList.Count);
					for (int k = 0; k < count3; k++)
					{
						// Drop items are written one value per entry with no per-entry structure.
						// The stream for a record with drops {5, 9} is therefore 2, 5, 9.
						this.write(copySource.DropItemList[k]);
					}
				}
				this.write(copySource.ItemDropGroupID);
				if (copySource.EnemyList == null)
				{
					this.write(0);
				}
				else
				{
					int count4 = copySource.EnemyList.Count;
					this.write(copySource.EnemyList.Count);
					for (int l = 0; l < count4; l++)
					{
						CopyEnemy copyEnemy = copySource.EnemyList[l];
						this.write(copyEnemy.MobID);
						// Enum-typed fields are written as their int value. A reader must cast the
						// int back to the same enum type to restore them.
						this.write((int)copyEnemy.EliteType);
						this.write(copyEnemy.Level);
						this.write((int)copyEnemy.Rarity);
					}
				}
				this.write(copySource.CampaignID);
				this.write(copySource.RequireLevel);
				if (copySource.RewardValueList == null)
				{
					this.write(0);
				}
				else
				{
					int count5 = copySource.RewardValueList.Count;
					this.write(copySource.RewardValueList.Count);
					for (int m = 0; m < count5; m++)
					{
						GameValue gameValue = copySource.RewardValueList[m];
						this.write((int)gameValue.Type);
						this.write(gameValue.Value);
					}
				}
				this.write(copySource.ResetCost);
				if (copySource.BattleList == null)
				{
					this.write(0);
				}
				else
				{
					int count6 = copySource.BattleList.Count;
					this.write(copySource.BattleList.Count);
					for (int n = 0; n < count6; n++)
					{
						this.write(copySource.BattleList[n]);
					}
				}
				this.write(copySource.RewardReputationID);
				this.write(copySource.RewardReputationValue);
				// The record's Type is cast to int and sits between the reputation value and the
				// first-win reward count. Moving any of these writes changes where every later
				// field falls in the stream.
				this.write((int)copySource.Type);
				if (copySource.FirstWinRewardList == null)
				{
					this.write(0);
				}
				else
				{
					int count7 = copySource.FirstWinRewardList.Count;
					this.write(copySource.FirstWinRewardList.Count);
					for (int num = 0; num < count7; num++)
					{
						// Each first-win reward takes four values, in order: ItemID, Number, the
						// int of ValueType, and Group.
						ItemReward itemReward = copySource.FirstWinRewardList[num];
						this.write(itemReward.ItemID);
						this.write(itemReward.Number);
						this.write((int)itemReward.ValueType);
						this.write(itemReward.Group);
					}
				}
				this.write(copySource.RootID);
				this.write(copySource.CopyLevel);
				if (copySource.RandomChestList == null)
				{
					this.write(0);
				}
				else
				{
					int count8 = copySource.RandomChestList.Count;
					this.write(copySource.RandomChestList.Count);
					for (int num2 = 0; num2 < count8; num2++)
					{
						RandomChest randomChest = copySource.RandomChestList[num2];
						// Each random chest takes five values: the int of Type, Value1, Value2,
						// MinNumber and MaxNumber.
						this.write((int)randomChest.Type);
						this.write(randomChest.Value1);
						this.write(randomChest.Value2);
						this.write(randomChest.MinNumber);
						this.write(randomChest.MaxNumber);
					}
				}
				this.write(copySource.MysticDropGroupID);
				// Quest battles nest one list inside another. Each entry writes its QuestID and
				// then its own battle count and battle ids. Two quests with battles {1} and {}
				// write 2, q1, 1, 1, q2, 0.
				if (copySource.QuestBattleList == null)
				{
					this.write(0);
				}
				else
				{
					int count9 = copySource.QuestBattleList.Count;
					this.write(copySource.QuestBattleList.Count);
					for (int num3 = 0; num3 < count9; num3++)
					{
						QuestBattle questBattle = copySource.QuestBattleList[num3];
						this.write(questBattle.QuestID);
						// An inner null battle list also writes a 0 count, so that the quest's
						// entry keeps its two-part shape.
						if (questBattle.BattleList == null)
						{
							this.write(0);
						}
						else
						{
							int count10 = questBattle.BattleList.Count;
							this.write(questBattle.BattleList.Count);
							for (int num4 = 0; num4 < count10; num4++)
							{
								this.write(questBattle.BattleList[num4]);
							}
						}
					}
				}
				// These four scalars close each copy record. The next record's SourceVersion
				// follows immediately after AdvanceFighting.
				this.write(copySource.DisplayEnemyMobID);
				this.write(copySource.DisplayEnemyScale);
				this.write(copySource.Order);
				this.write(copySource.AdvanceFighting);
			}
			// pos holds the number of bytes written so far. Copying only that many bytes drops the
			// unused tail of the scratch buffer. If 300 bytes were written, the result is 300
			// bytes long.
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds daily activity records from a byte array in the order that
        /// SaveSource_DailyActivitySource writes them. The order is SaveSource_DailyActivitySource,
        /// then the ID, name, texts, icon, objectives, groups, buffs and periods, and then
        /// RequireLevel.
        /// </summary>
        public List<DailyActivitySource> LoadSource_DailyActivitySource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			// Reading starts at offset 0, where the leading record count is stored.
			this.pos = 0;
			List<DailyActivitySource> list = new List<DailyActivitySource>();
			// This count controls the outer loop. A count of 0 returns an empty list, and a
			// negative value also skips the loop.
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				// Each record is filled completely before it is added, so the returned list only
				// holds records whose fields have all been read.
				DailyActivitySource item;
				DailyActivitySource source = item = new DailyActivitySource();
				source.SourceVersion = this.rint();
				source.DailyActivityID = this.rint();
				source.Name = this.rstring();
				// Every list is created before its count is read, so a record that was saved with
				// a null or empty list comes back with an empty list.
				source.TextList = new List<TagText>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					TagText item2;
					TagText tagText = item2 = new TagText();
					tagText.Tag = this.rstring();
					tagText.Text = this.rstring();
					source.TextList.Add(item2);
				}
				source.Icon = this.rstring();
				source.ObjectiveList = new List<Objective>();
				int num3 = this.rint();
				for (int k = 0; k < num3; k++)
				{
					Objective item3;
					Objective objective = item3 = new Objective();
					objective.Group = this.rint();
					// TriggerType is stored as an int and cast back to the enum here. The value is
					// not range-checked, so an int with no named member still becomes an enum
					// value.
					objective.TriggerType = (ObjectiveTriggerType)this.rint();
					objective.TriggerValue = this.rint();
					objective.Code = this.rstring();
					objective.MaxStatus = this.rint();
					objective.Param = this.rstring();
					source.ObjectiveList.Add(item3);
				}
				source.GroupList = new List<DailyActivityGroup>();
				int num4 = this.rint();
				for (int l = 0; l < num4; l++)
				{
					DailyActivityGroup item4;
					DailyActivityGroup dailyActivityGroup = item4 = new DailyActivityGroup();
					dailyActivityGroup.Group = this.rint();
					dailyActivityGroup.RewardID = this.rint();
					dailyActivityGroup.RequireLevel = this.rint();
					dailyActivityGroup.RewardExp = this.rint();
					source.GroupList.Add(item4);
				}
				source.BuffList = new List<DailyActivityBuff>();
				int num5 = this.rint();
				for (int m = 0; m < num5; m++)
				{
					DailyActivityBuff item5;
					DailyActivityBuff dailyActivityBuff = item5 = new DailyActivityBuff();
					// Each buff reads six values. Type and CostType are cast from ints, and Icon
					// is the only string among them.
					dailyActivityBuff.Type = (DailyActivityBuffType)this.rint();
					dailyActivityBuff.Level = this.rint();
					dailyActivityBuff.CostType = (GameValueType)this.rint();
					dailyActivityBuff.CostValue = this.rint();
					dailyActivityBuff.Icon = this.rstring();
					dailyActivityBuff.EffectValue = this.rint();
					source.BuffList.Add(item5);
				}
				source.PeriodList = new List<Period>();
				int num6 = this.rint();
				for (int n = 0; n < num6; n++)
				{
					Period item6;
					Period period = item6 = new Period();
					// Each period reads WeekMode as an int cast to the enum, then three ints, and
					// then the Date string.
					period.WeekMode = (WeekMode)this.rint();
					period.DayOfWeek = this.rint();
					period.Month = this.rint();
					period.DayOfMonth = this.rint();
					period.Date = this.rstring();
					source.PeriodList.Add(item6);
				}
				// RequireLevel is the last field of a record. The next rint after it reads the
				// following record's SourceVersion.
				source.RequireLevel = this.rint();
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Writes daily activity records in the exact order that LoadSource_DailyActivitySource
		/// reads them. Adding or reordering a field here requires the same change in that loader.
		/// </summary>
		public byte[] SaveSource_DailyActivitySource(List<DailyActivitySource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				DailyActivitySource dailyActivitySource = sourcelist[i];
				this.write(dailyActivitySource.SourceVersion);
				this.write(dailyActivitySource.DailyActivityID);
				this.write(dailyActivitySource.Name);
				// A null list is written as count 0, so the loader rebuilds it as an empty list.
				if (dailyActivitySource.TextList == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = dailyActivitySource.TextList.Count;
					this.write(dailyActivitySource.TextList.Count);
					for (int j = 0; j < count2; j++)
					{
						TagText tagText = dailyActivitySource.TextList[j];
						this.write(tagText.Tag);
						this.write(tagText.Text);
					}
				}
				this.write(dailyActivitySource.Icon);
				if (dailyActivitySource.ObjectiveList == null)
				{
					this.write(0);
				}
				else
				{
					int count3 = dailyActivitySource.ObjectiveList.Count;
					this.write(dailyActivitySource.ObjectiveList.Count);
					for (int k = 0; k < count3; k++)
					{
						Objective objective = dailyActivitySource.ObjectiveList[k];
						this.write(objective.Group);
						this.write((int)objective.TriggerType);
						this.write(objective.TriggerValue);
						this.write(objective.Code);
						this.write(objective.MaxStatus);
						this.write(objective.Param);
					}
				}
				// The objective, group, buff and period lists are written back to back with no
				// scalar between them. Their counts are the only thing that separates them in the
				// stream.
				if (dailyActivitySource.GroupList == null)
				{
					this.write(0);
				}
				else
				{
					int count4 = dailyActivitySource.GroupList.Count;
					this.write(dailyActivitySource.GroupList.Count);
					for (int l = 0; l < count4; l++)
					{
						DailyActivityGroup dailyActivityGroup = dailyActivitySource.GroupList[l];
						this.write(dailyActivityGroup.Group);
						this.write(dailyActivityGroup.RewardID);
						this.write(dailyActivityGroup.RequireLevel);
						this.write(dailyActivityGroup.RewardExp);
					}
				}
				if (dailyActivitySource.BuffList == null)
				{
					this.write(0);
				}
				else
				{
					int count5 = dailyActivitySource.BuffList.Count;
					this.write(dailyActivitySource.BuffList.Count);
					for (int m = 0; m < count5; m++)
					{
						DailyActivityBuff dailyActivityBuff = dailyActivitySource.BuffList[m];
						// Both enum fields of a buff are written as ints, in the order Type and
						// then CostType, to match the casts on load.
						this.write((int)dailyActivityBuff.Type);
						this.write(dailyActivityBuff.Level);
						this.write((int)dailyActivityBuff.CostType);
						this.write(dailyActivityBuff.CostValue);
						this.write(dailyActivityBuff.Icon);
						this.write(dailyActivityBuff.EffectValue);
					}
				}
				if (dailyActivitySource.PeriodList == null)
				{
					this.write(0);
				}
				else
				{
					int count6 = dailyActivitySource.PeriodList.Count;
					this.write(dailyActivitySource.PeriodList.Count);
					for (int n = 0; n < count6; n++)
					{
						Period period = dailyActivitySource.PeriodList[n];
						this.write((int)period.WeekMode);
						this.write(period.DayOfWeek);
						this.write(period.Month);
						this.write(period.DayOfMonth);
						this.write(period.Date);
					}
				}
				// RequireLevel closes the record, in the same position in which the loader reads
				// it last.
				this.write(dailyActivitySource.RequireLevel);
			}
			// The output is trimmed to the pos bytes that were written rather than returning the
			// whole scratch buffer.
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds dialogue image records. Each record holds an ID, a name, a MobID, a list of
        /// named components with a path and a position, and finally ImgSeq.
        /// </summary>
        public List<DialogueImgSource> LoadSource_DialogueImgSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<DialogueImgSource> list = new List<DialogueImgSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				DialogueImgSource item;
				DialogueImgSource source = item = new DialogueImgSource();
				source.SourceVersion = this.rint();
				source.ImgID = this.rint();
				source.Name = this.rstring();
				source.MobID = this.rint();
				source.ListComponent = new List<DialogueImgComponent>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					DialogueImgComponent item2;
					DialogueImgComponent dialogueImgComponent = item2 = new DialogueImgComponent();
					dialogueImgComponent.Name = this.rstring();
					dialogueImgComponent.Path = this.rstring();
					// PosX and PosY are read with rfloat, not rint. The writer has to emit these
					// two positions in the same numeric form, or every later field in the record
					// is misread.
					dialogueImgComponent.PosX = this.rfloat();
					dialogueImgComponent.PosY = this.rfloat();
					source.ListComponent.Add(item2);
				}
				// ImgSeq follows the component list, so it is read only after all the components
				// have been consumed.
				source.ImgSeq = this.rint();
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Serializes dialogue image records in the order that LoadSource_DialogueImgSource reads
		/// them.
		/// </summary>
		public byte[] SaveSource_DialogueImgSource(List<DialogueImgSource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				DialogueImgSource dialogueImgSource = sourcelist[i];
				this.write(dialogueImgSource.SourceVersion);
				this.write(dialogueImgSource.ImgID);
				this.write(dialogueImgSource.Name);
				this.write(dialogueImgSource.MobID);
				if (dialogueImgSource.ListComponent == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = dialogueImgSource.ListComponent.Count;
					this.write(dialogueImgSource.ListComponent.Count);
					for (int j = 0; j < count2; j++)
					{
						// Each component writes Name, Path, PosX and PosY, and the loader reads
						// back the two positions with rfloat.
						DialogueImgComponent dialogueImgComponent = dialogueImgSource.ListComponent[j];
						this.write(dialogueImgComponent.Name);
						this.write(dialogueImgComponent.Path);
						this.write(dialogueImgComponent.PosX);
						this.write(dialogueImgComponent.PosY);
					}
				}
				this.write(dialogueImgSource.ImgSeq);
			}
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds effect records. Each record is a version, an ID, a name, a method name and a
        /// list of string values.
        /// </summary>
        public List<EffectSource> LoadSource_EffectSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<EffectSource> list = new List<EffectSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				EffectSource item;
				EffectSource source = item = new EffectSource();
				source.SourceVersion = this.rint();
				source.EffectID = this.rint();
				source.Name = this.rstring();
				source.MethodName = this.rstring();
				source.MethodValues = new List<string>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					// The method values are read as plain strings. No interpretation or conversion
					// happens here.
					source.MethodValues.Add(this.rstring());
				}
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Writes effect records in the order that LoadSource_EffectSource reads them. The
		/// MethodValues list is written as a count plus one string per entry.
		/// </summary>
		public byte[] SaveSource_EffectSource(List<EffectSource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				EffectSource effectSource = sourcelist[i];
				this.write(effectSource.SourceVersion);
				this.write(effectSource.EffectID);
				this.write(effectSource.Name);
				this.write(effectSource.MethodName);
				// A null MethodValues list writes a 0 count, so the loader returns an empty list
				// in its place.
				if (effectSource.MethodValues == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = effectSource.MethodValues.Count;
					this.write(effectSource.MethodValues.Count);
					for (int j = 0; j < count2; j++)
					{
						this.write(effectSource.MethodValues[j]);
					}
				}
			}
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds event records. Each record holds scalars, a text list, a list of int thread
        /// ids, RequireEnergy and a list of quest placements.
        /// </summary>
        public List<EventSource> LoadSource_EventSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<EventSource> list = new List<EventSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				EventSource item;
				EventSource source = item = new EventSource();
				source.SourceVersion = this.rint();
				source.EventID = this.rint();
				source.Name = this.rstring();
				// The event's Type is stored as an int and cast back to EventDataType.
				source.Type = (EventDataType)this.rint();
				source.Icon = this.rstring();
				source.TextList = new List<TagText>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					TagText item2;
					TagText tagText = item2 = new TagText();
					tagText.Tag = this.rstring();
					tagText.Text = this.rstring();
					source.TextList.Add(item2);
				}
				// Thread ids are read as a plain list of ints, one rint per entry.
				source.ThreadList = new List<int>();
				int num3 = this.rint();
				for (int k = 0; k < num3; k++)
				{
					source.ThreadList.Add(this.rint());
				}
				// RequireEnergy sits between the thread list and the quest list. A reader must
				// consume it before it reads the quest count.
				source.RequireEnergy = this.rint();
				source.QuestList = new List<EventQuest>();
				int num4 = this.rint();
				for (int l = 0; l < num4; l++)
				{
					EventQuest item3;
					EventQuest eventQuest = item3 = new EventQuest();
					// Each quest placement reads five ints in order: QuestID, CampaignID, ZoneID,
					// ZoneX and ZoneY.
					eventQuest.QuestID = this.rint();
					eventQuest.CampaignID = this.rint();
					eventQuest.ZoneID = this.rint();
					eventQuest.ZoneX = this.rint();
					eventQuest.ZoneY = this.rint();
					source.QuestList.Add(item3);
				}
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Writes event records in the order that LoadSource_EventSource reads them, with Type
		/// written as an int.
		/// </summary>
		public byte[] SaveSource_EventSource(List<EventSource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				EventSource eventSource = sourcelist[i];
				this.write(eventSource.SourceVersion);
				this.write(eventSource.EventID);
				this.write(eventSource.Name);
				this.write((int)eventSource.Type);
				this.write(eventSource.Icon);
				if (eventSource.TextList == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = eventSource.TextList.Count;
					this.write(eventSource.TextList.Count);
					for (int j = 0; j < count2; j++)
					{
						TagText tagText = eventSource.TextList[j];
						this.write(tagText.Tag);
						this.write(tagText.Text);
					}
				}
				// A null ThreadList writes a 0 count, so the loader rebuilds it as an empty list.
				if (eventSource.ThreadList == null)
				{
					this.write(0);
				}
				else
				{
					int count3 = eventSource.ThreadList.Count;
					this.write(eventSource.ThreadList.Count);
					for (int k = 0; k < count3; k++)
					{
						this.write(eventSource.ThreadList[k]);
					}
				}
				this.write(eventSource.RequireEnergy);
				if (eventSource.QuestList == null)
				{
					this.write(0);
				}
				else
				{
					int count4 = eventSource.QuestList.Count;
					this.write(eventSource.QuestList.Count);
					for (int l = 0; l < count4; l++)
					{
						EventQuest eventQuest = eventSource.QuestList[l];
						this.write(eventQuest.QuestID);
						this.write(eventQuest.CampaignID);
						this.write(eventQuest.ZoneID);
						this.write(eventQuest.ZoneX);
						this.write(eventQuest.ZoneY);
					}
				}
			}
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds experience tables. Each record has a version, an ID, a name, an ExpType and a
        /// list of per-level rows.
        /// </summary>
        public List<ExpSource> LoadSource_ExpSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<ExpSource> list = new List<ExpSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				ExpSource item;
				ExpSource source = item = new ExpSource();
				source.SourceVersion = this.rint();
				source.ExpID = this.rint();
				source.Name = this.rstring();
				source.Type = (ExpType)this.rint();
				source.ExpTable = new List<LevelExp>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					LevelExp item2;
					LevelExp levelExp = item2 = new LevelExp();
					// Each row reads three ints: Level, CurrentLevelValue and TotalValue. The rows
					// keep the order in which they were stored.
					levelExp.Level = this.rint();
					levelExp.CurrentLevelValue = this.rint();
					levelExp.TotalValue = this.rint();
					source.ExpTable.Add(item2);
				}
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Writes experience tables in the order that LoadSource_ExpSource reads them, with each
		/// row written as three ints.
		/// </summary>
		public byte[] SaveSource_ExpSource(List<ExpSource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				ExpSource expSource = sourcelist[i];
				this.write(expSource.SourceVersion);
				this.write(expSource.ExpID);
				this.write(expSource.Name);
				this.write((int)expSource.Type);
				// A null ExpTable writes a 0 count, so the loader returns an empty table in its
				// place.
				if (expSource.ExpTable == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = expSource.ExpTable.Count;
					this.write(expSource.ExpTable.Count);
					for (int j = 0; j < count2; j++)
					{
						LevelExp levelExp = expSource.ExpTable[j];
						this.write(levelExp.Level);
						this.write(levelExp.CurrentLevelValue);
						this.write(levelExp.TotalValue);
					}
				}
			}
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds explore records. Each record has a version, an ID, a name, an ExploreType, a
        /// list of string values and a text list.
        /// </summary>
        public List<ExploreSource> LoadSource_ExploreSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<ExploreSource> list = new List<ExploreSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				ExploreSource item;
				ExploreSource source = item = new ExploreSource();
				source.SourceVersion = this.rint();
				source.ExploreID = this.rint();
				source.Name = this.rstring();
				source.Type = (ExploreType)this.rint();
				// Value is a list of strings and is read as a count followed by one string per
				// entry.
				source.Value = new List<string>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					source.Value.Add(this.rstring());
				}
				source.TextList = new List<TagText>();
				int num3 = this.rint();
				for (int k = 0; k < num3; k++)
				{
					TagText item2;
					TagText tagText = item2 = new TagText();
					tagText.Tag = this.rstring();
					tagText.Text = this.rstring();
					source.TextList.Add(item2);
				}
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Writes explore records in the order that LoadSource_ExploreSource reads them. The Value
		/// strings come before the text entries.
		/// </summary>
		public byte[] SaveSource_ExploreSource(List<ExploreSource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				ExploreSource exploreSource = sourcelist[i];
				this.write(exploreSource.SourceVersion);
				this.write(exploreSource.ExploreID);
				this.write(exploreSource.Name);
				this.write((int)exploreSource.Type);
				if (exploreSource.Value == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = exploreSource.Value.Count;
					this.write(exploreSource.Value.Count);
					for (int j = 0; j < count2; j++)
					{
						this.write(exploreSource.Value[j]);
					}
				}
				// The text list follows the Value list directly, so its count is the next int
				// after the last Value string.
				if (exploreSource.TextList == null)
				{
					this.write(0);
				}
				else
				{
					int count3 = exploreSource.TextList.Count;
					this.write(exploreSource.TextList.Count);
					for (int k = 0; k < count3; k++)
					{
						TagText tagText = exploreSource.TextList[k];
						this.write(tagText.Tag);
						this.write(tagText.Text);
					}
				}
			}
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds fashion records. Each unlock requirement carries its own nested text list, so
        /// the reading recurses one level deeper than the other loaders do.
        /// </summary>
        public List<FashionSource> LoadSource_FashionSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<FashionSource> list = new List<FashionSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				FashionSource item;
				FashionSource source = item = new FashionSource();
				source.SourceVersion = this.rint();
				source.FashionID = this.rint();
				source.Name = this.rstring();
				source.MobModelID = this.rint();
				source.UnlockRequireList = new List<FashionUnlockRequire>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					FashionUnlockRequire item2;
					FashionUnlockRequire fashionUnlockRequire = item2 = new FashionUnlockRequire();
					// Each unlock requirement reads Mode as an int cast to UnlockMode, then a
					// Value string, and then its own count and tag-and-text pairs.
					fashionUnlockRequire.Mode = (UnlockMode)this.rint();
					fashionUnlockRequire.Value = this.rstring();
					fashionUnlockRequire.TextList = new List<TagText>();
					int num3 = this.rint();
					for (int k = 0; k < num3; k++)
					{
						TagText item3;
						TagText tagText = item3 = new TagText();
						tagText.Tag = this.rstring();
						tagText.Text = this.rstring();
						fashionUnlockRequire.TextList.Add(item3);
					}
					source.UnlockRequireList.Add(item2);
				}
				// Img is read only after every unlock requirement and all of its texts have been
				// consumed.
				source.Img = this.rstring();
				source.GameValueList = new List<GameValue>();
				int num4 = this.rint();
				for (int l = 0; l < num4; l++)
				{
					GameValue item4;
					GameValue gameValue = item4 = new GameValue();
					gameValue.Type = (GameValueType)this.rint();
					gameValue.Value = this.rint();
					source.GameValueList.Add(item4);
				}
				// Each appendix reads a name string and then a MobID int.
				source.FashionAppendixList = new List<FashionAppendix>();
				int num5 = this.rint();
				for (int m = 0; m < num5; m++)
				{
					FashionAppendix item5;
					FashionAppendix fashionAppendix = item5 = new FashionAppendix();
					fashionAppendix.AppendixName = this.rstring();
					fashionAppendix.MobID = this.rint();
					source.FashionAppendixList.Add(item5);
				}
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Writes fashion records in the order that LoadSource_FashionSource reads them, including
		/// the nested text list inside each unlock requirement.
		/// </summary>
		public byte[] SaveSource_FashionSource(List<FashionSource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				FashionSource fashionSource = sourcelist[i];
				this.write(fashionSource.SourceVersion);
				this.write(fashionSource.FashionID);
				this.write(fashionSource.Name);
				this.write(fashionSource.MobModelID);
				if (fashionSource.UnlockRequireList == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = fashionSource.UnlockRequireList.Count;
					this.write(fashionSource.UnlockRequireList.Count);
					for (int j = 0; j < count2; j++)
					{
						FashionUnlockRequire fashionUnlockRequire = fashionSource.UnlockRequireList[j];
						this.write((int)fashionUnlockRequire.Mode);
						this.write(fashionUnlockRequire.Value);
						// An inner null text list writes a 0 count, so the requirement keeps its
						// Mode, Value and count shape.
						if (fashionUnlockRequire.TextList == null)
						{
							this.write(0);
						}
						else
						{
							int count3 = fashionUnlockRequire.TextList.Count;
							this.write(fashionUnlockRequire.TextList.Count);
							for (int k = 0; k < count3; k++)
							{
								TagText tagText = fashionUnlockRequire.TextList[k];
								this.write(tagText.Tag);
								this.write(tagText.Text);
							}
						}
					}
				}
				this.write(fashionSource.Img);
				if (fashionSource.GameValueList == null)
				{
					this.write(0);
				}
				else
				{
					int count4 = fashionSource.GameValueList.Count;
					this.write(fashionSource.GameValueList.Count);
					for (int l = 0; l < count4; l++)
					{
						GameValue gameValue = fashionSource.GameValueList[l];
						// Each game value writes the int of its Type and then its Value.
						this.write((int)gameValue.Type);
						this.write(gameValue.Value);
					}
				}
				if (fashionSource.FashionAppendixList == null)
				{
					this.write(0);
				}
				else
				{
					int count5 = fashionSource.FashionAppendixList.Count;
					this.write(fashionSource.FashionAppendixList.Count);
					for (int m = 0; m < count5; m++)
					{
						FashionAppendix fashionAppendix = fashionSource.FashionAppendixList[m];
						this.write(fashionAppendix.AppendixName);
						this.write(fashionAppendix.MobID);
					}
				}
			}
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds feature records. Each record has a version, an ID, a name, a FeatureType, a
        /// Level, an Icon and a text list.
        /// </summary>
        public List<FeatureSource> LoadSource_FeatureSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<FeatureSource> list = new List<FeatureSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				FeatureSource item;
				FeatureSource source = item = new FeatureSource();
				source.SourceVersion = this.rint();
				source.FeatureID = this.rint();
				source.Name = this.rstring();
				source.Type = (FeatureType)this.rint();
				source.Level = this.rint();
				source.Icon = this.rstring();
				source.TextList = new List<TagText>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					TagText item2;
					TagText tagText = item2 = new TagText();
					tagText.Tag = this.rstring();
					tagText.Text = this.rstring();
					source.TextList.Add(item2);
				}
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Writes feature records in the order that LoadSource_FeatureSource reads them, with Type
		/// written as an int.
		/// </summary>
		public byte[] SaveSource_FeatureSource(List<FeatureSource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				FeatureSource featureSource = sourcelist[i];
				this.write(featureSource.SourceVersion);
				this.write(featureSource.FeatureID);
				this.write(featureSource.Name);
				this.write((int)featureSource.Type);
				this.write(featureSource.Level);
				this.write(featureSource.Icon);
				if (featureSource.TextList == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = featureSource.TextList.Count;
					this.write(featureSource.TextList.Count);
					for (int j = 0; j < count2; j++)
					{
						TagText tagText = featureSource.TextList[j];
						this.write(tagText.Tag);
						this.write(tagText.Text);
					}
				}
			}
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds follower records. Each record has a text list, a town, an icon, a list of talk
        /// triggers, a talk cooldown and a float ZoneScale.
        /// </summary>
        public List<FollowerSource> LoadSource_FollowerSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<FollowerSource> list = new List<FollowerSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				FollowerSource item;
				FollowerSource source = item = new FollowerSource();
				source.SourceVersion = this.rint();
				source.ExpID = this.rint();
				source.Name = this.rstring();
				source.MobID = this.rint();
				source.TextList = new List<TagText>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					TagText item2;
					TagText tagText = item2 = new TagText();
					tagText.Tag = this.rstring();
					tagText.Text = this.rstring();
					source.TextList.Add(item2);
				}
				source.TownID = this.rint();
				source.Icon = this.rstring();
				source.TalkList = new List<FollowerTalk>();
				int num3 = this.rint();
				for (int k = 0; k < num3; k++)
				{
					FollowerTalk item3;
					FollowerTalk followerTalk = item3 = new FollowerTalk();
					// Each talk entry reads TriggerType as an int cast to FollowerTriggerType,
					// followed by its TriggerValue string.
					followerTalk.TriggerType = (FollowerTriggerType)this.rint();
					followerTalk.TriggerValue = this.rstring();
					source.TalkList.Add(item3);
				}
				source.TalkCD = this.rint();
				// ZoneScale is read with rfloat and is the last field of a follower record.
				source.ZoneScale = this.rfloat();
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Writes follower records in the order that LoadSource_FollowerSource reads them, ending
		/// with ZoneScale.
		/// </summary>
		public byte[] SaveSource_FollowerSource(List<FollowerSource> sourcelist)
		{
			this.Reset();
			this.buff = new byte[12582912];
			int count = sourcelist.Count;
			this.write(count);
			for (int i = 0; i < count; i++)
			{
				FollowerSource followerSource = sourcelist[i];
				this.write(followerSource.SourceVersion);
				this.write(followerSource.ExpID);
				this.write(followerSource.Name);
				this.write(followerSource.MobID);
				if (followerSource.TextList == null)
				{
					this.write(0);
				}
				else
				{
					int count2 = followerSource.TextList.Count;
					this.write(followerSource.TextList.Count);
					for (int j = 0; j < count2; j++)
					{
						TagText tagText = followerSource.TextList[j];
						this.write(tagText.Tag);
						this.write(tagText.Text);
					}
				}
				this.write(followerSource.TownID);
				this.write(followerSource.Icon);
				if (followerSource.TalkList == null)
				{
					this.write(0);
				}
				else
				{
					int count3 = followerSource.TalkList.Count;
					this.write(followerSource.TalkList.Count);
					for (int k = 0; k < count3; k++)
					{
						// Each talk entry writes the int of TriggerType and then the TriggerValue
						// string.
						FollowerTalk followerTalk = followerSource.TalkList[k];
						this.write((int)followerTalk.TriggerType);
						this.write(followerTalk.TriggerValue);
					}
				}
				this.write(followerSource.TalkCD);
				this.write(followerSource.ZoneScale);
			}
			byte[] array = new byte[this.pos];
			Buffer.BlockCopy(this.buff, 0, array, 0, this.pos);
			return array;
		}
        /// <summary>
        /// Rebuilds girl records. Each record has a version, an ID, a name, a text list, a list of
        /// dialog lines and a MobID.
        /// </summary>
        public List<GirlSource> LoadSource_GirlSource(byte[] buf)
		{
			this.Reset();
			this.buff = buf;
			this.pos = 0;
			List<GirlSource> list = new List<GirlSource>();
			int num = this.rint();
			for (int i = 0; i < num; i++)
			{
				GirlSource item;
				GirlSource source = item = new GirlSource();
				source.SourceVersion = this.rint();
				source.GirlID = this.rint();
				source.Name = this.rstring();
				source.TextList = new List<TagText>();
				int num2 = this.rint();
				for (int j = 0; j < num2; j++)
				{
					TagText item2;
					TagText tagText = item2 = new TagText();
					tagText.Tag = this.rstring();
					tagText.Text = this.rstring();
					source.TextList.Add(item2);
				}
				source.DialogList = new List<ShopDialog>();
				int num3 = this.rint();
				for (int k = 0; k < num3; k++)
				{
					ShopDialog item3;
					ShopDialog shopDialog = item3 = new ShopDialog();
					// Each ShopDialog holds one string, so each dialog entry takes exactly one
					// rstring.
					shopDialog.Dialog = this.rstring();
					source.DialogList.Add(item3);
				}
				// MobID comes after the dialog list and closes the record. The next rint after it
				// begins the following girl record.
				source.MobID = this.rint();
				list.Add(item);
			}
			return list;
		}
    }
}
