/*
 * Converts lists of game table records (items, level investments, life charts, loading tips,
 * lotteries, mail templates and map chests) to and from a flat binary stream, with Load and Save
 * methods per record type. Every method first calls Reset and then works through the shared state
 * of the partial class: the buffer field buff, the cursor pos, the rint, rstring, rbool and
 * rdouble readers, and the write overloads. A stream starts with the record count, followed by
 * each record's fields in a fixed order, and every nested list is preceded by its own element
 * count. A Save method and its Load partner must visit the same fields in the same order with the
 * same types, because nothing in the stream marks where one field ends and the next begins. Save
 * writes a null list as a count of zero, so that list comes back from Load as an empty list
 * instead of null.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
    public partial class SourceLoader_Custom
    {
		/// <summary>
		/// Decodes an ItemSource table from buf. Fields are read strictly in the order
		/// SaveSource_ItemSource writes them, and each returned record is a new object filled only
		/// from the stream.
		/// </summary>
		public List<ItemSource> LoadSource_ItemSource(byte[] buf)
		{
			// Reset runs before buff and pos are assigned, so reading starts at offset zero of the
			// given buffer no matter where an earlier Load or Save left the cursor.
			Reset();
            buff = buf;
            pos = 0;

			// Leading record count. If it is zero or negative the loop body never runs and an
			// empty list is returned.
			int ___count = rint();
			List<ItemSource> list = new List<ItemSource>();
			for (int n = 0; n < ___count; n++)
			{
				ItemSource ____v = null;
                       ____v = new ItemSource();
                       // SourceVersion comes first in every record, matching its position on the
                       // save side.
                       ____v.SourceVersion = rint();
                       ____v.ItemID = rint();
                       ____v.Name = rstring();

                       // TextList is length-prefixed. For two entries the stream holds 2, then Tag
                       // and Text of the first entry, then Tag and Text of the second.
                       int ____count2 = rint();
				____v.TextList = new List<TagText>();
				for (int m = 0; m < ____count2; m++)
				{
					TagText ____v2 = null;
                                ____v2 = new TagText();
                                ____v2.Tag = rstring();
                                ____v2.Text = rstring();

					____v.TextList.Add(____v2);
				}

                       ____v.Icon = rstring();

                       int ____count3 = rint();
				____v.FromList = new List<Redirection>();
				for (int l = 0; l < ____count3; l++)
				{
					Redirection ____v3 = null;
                                ____v3 = new Redirection();
                                // Enum fields are stored as plain integers and cast back with no
                                // range check, so a stored number that matches no RedirectionType
                                // member still loads as that number.
                                ____v3.Type = (RedirectionType)rint();
                                ____v3.ID = rstring();

					____v.FromList.Add(____v3);
				}

                       ____v.Rarity = (Rarity)rint();
                       ____v.Price = rint();
                       ____v.IsConsumable = rbool();
                       ____v.RequireLevel = rint();
                       ____v.Type = (ItemType)rint();
                       // A new Effect is created for every record, even when its group, order and
                       // id are all zero, so items returned by this method never have a null
                       // Effect.
                       ____v.Effect = new GameEffect();
                       ____v.Effect.Group = rint();
                       ____v.Effect.Order = rint();
                       ____v.Effect.EffectID = rint();
                       // The EffectValues count is read only after the three Effect integers,
                       // which mirrors the save order.
                       int ____count4 = rint();
				____v.Effect.EffectValues = new List<string>();
				for (int k = 0; k < ____count4; k++)
				{
					string ____v4;
                       ____v4 = rstring();

					____v.Effect.EffectValues.Add(____v4);
				}

                       // Each AttributeValue takes four reads: Type as an int, Value and
                       // PercentageValue as doubles, then Flag as an int. RefineAttributeList and
                       // the per-potential attribute tables below use the same four-field layout.
                       int ____count5 = rint();
				____v.AttributeTable = new List<AttributeValue>();
				for (int j = 0; j < ____count5; j++)
				{
					AttributeValue ____v5 = null;
                                ____v5 = new AttributeValue();
                                ____v5.Type = (AttributeType)rint();
                                ____v5.Value = rdouble();
                                ____v5.PercentageValue = rdouble();
                                ____v5.Flag = rint();

					____v.AttributeTable.Add(____v5);
				}

                       int ____count6 = rint();
				____v.MaterialList = new List<MaterialItem>();
				for (int i = 0; i < ____count6; i++)
				{
					MaterialItem ____v6 = null;
                                ____v6 = new MaterialItem();
                                ____v6.ItemID = rint();
                                ____v6.Number = rint();
                                ____v6.ValueType = (GameValueType)rint();

					____v.MaterialList.Add(____v6);
				}

                       // The run of scalar fields from ForgeCost to RelatedValue has to stay in
                       // this order. Adding a read here without a matching write at the same place
                       // shifts every later read of the record.
                       ____v.ForgeCost = rint();
                       ____v.ThreadID = rint();
                       ____v.StoneID = rint();
                       ____v.WikiID = rint();
                       ____v.BasicRoleID = rint();
                       ____v.EquipPosition = (EquipPosition)rint();
                       ____v.DecomposeGain = rint();
                       ____v.ReputationID = rint();
                       ____v.MealID = rint();
                       ____v.HeroID = rint();
                       ____v.PetID = rint();
                       ____v.RelatedValue = rstring();

                       // RefineAttributeList is a second, independent attribute list with its own
                       // count, read after RelatedValue.
                       int ____count7 = rint();
				____v.RefineAttributeList = new List<AttributeValue>();
				for (int h = 0; h < ____count7; h++)
				{
					AttributeValue ____v7 = null;
                                ____v7 = new AttributeValue();
                                ____v7.Type = (AttributeType)rint();
                                ____v7.Value = rdouble();
                                ____v7.PercentageValue = rdouble();
                                ____v7.Flag = rint();

					____v.RefineAttributeList.Add(____v7);
				}

                       // Potentials nest a list inside a list. Each EquipPotential carries ID and
                       // AbilityID followed by its own attribute count and entries. For example,
                       // two potentials with 3 and 1 attributes read as 2, then ID, AbilityID, 3,
                       // three attributes, then ID, AbilityID, 1, one attribute.
                       int ____count8 = rint();
				____v.PotentialList = new List<EquipPotential>();
				for (int g = 0; g < ____count8; g++)
				{
					EquipPotential ____v8 = null;
                                ____v8 = new EquipPotential();
                                ____v8.ID = rint();
                                ____v8.AbilityID = rint();

                                // This inner count belongs to the current potential only.
                                // Misreading it misaligns the next potential and everything after
                                // it.
                                int ____count9 = rint();
					____v8.AttributeTable = new List<AttributeValue>();
					for (int f = 0; f < ____count9; f++)
					{
						AttributeValue ____v9 = null;
                                   ____v9 = new AttributeValue();
                                   ____v9.Type = (AttributeType)rint();
                                   ____v9.Value = rdouble();
                                   ____v9.PercentageValue = rdouble();
                                   ____v9.Flag = rint();

						____v8.AttributeTable.Add(____v9);
					}

					____v.PotentialList.Add(____v8);
				}

                       ____v.AvatarID = rint();

                       // CanForgeItemList holds bare integers, one rint per entry after its count.
                       int ____count10 = rint();
				____v.CanForgeItemList = new List<int>();
				for (int e = 0; e < ____count10; e++)
				{
					int ____v10;
                       ____v10 = rint();

					____v.CanForgeItemList.Add(____v10);
				}

                       ____v.OrderValue1 = rint();
                       ____v.OrderValue2 = rint();
                       ____v.MoJingID = rint();
                       ____v.AbilityID = rint();
                       ____v.MiJingID = rint();
                       ____v.FashionID = rint();
                       // This GameValueType is a record-level field, separate from the ValueType
                       // stored inside each material entry.
                       ____v.GameValueType = (GameValueType)rint();
                       ____v.IsCopyDroped = rbool();
                       ____v.RootID = rint();
                       ____v.IsRareEquip = rbool();
                       ____v.BreakthroughTimes = rint();

                       // BreakthroughItemList entries are ItemReward records. They have the
                       // ItemID, Number and ValueType layout of MaterialItem plus a trailing Group
                       // integer.
                       int ____count11 = rint();
				____v.BreakthroughItemList = new List<ItemReward>();
				for (int d = 0; d < ____count11; d++)
				{
					ItemReward ____v11 = null;
                                ____v11 = new ItemReward();
                                ____v11.ItemID = rint();
                                ____v11.Number = rint();
                                ____v11.ValueType = (GameValueType)rint();
                                ____v11.Group = rint();

					____v.BreakthroughItemList.Add(____v11);
				}

                       ____v.QuestID = rint();
                       ____v.WantedID = rint();
                       ____v.ExpiredTime = rint();
                       ____v.CollectionID = rint();
                       // RefineCostRatio is the last field of an item, so the next read belongs to
                       // the following record's SourceVersion.
                       ____v.RefineCostRatio = rdouble();

				list.Add(____v);
			}
			return list;
		}
		/// <summary>
		/// Encodes an ItemSource list into a byte array in exactly the field order
		/// LoadSource_ItemSource reads. sourcelist must not be null, because its Count is read
		/// immediately.
		/// </summary>
		public byte[] SaveSource_ItemSource(List<ItemSource> sourcelist)
		{
			Reset();
			// Each save starts with a fresh scratch buffer of 12 * 1024 * 1024 = 12,582,912 bytes,
			// and only the used prefix is returned at the end.
			buff = new byte[12 * 1024 * 1024];

			// Unlike the load methods, pos is not assigned here, so the first write lands wherever
			// Reset leaves the cursor.
			int ___count = sourcelist.Count;
			write(___count);
			for (int n = 0; n < ___count; n++)
			{
				ItemSource ____v = sourcelist[n];
				write(____v.SourceVersion);
				write(____v.ItemID);
				write(____v.Name);

				// A null list is written as count 0 with no entries. Load turns that into an empty
				// list, so the null is not preserved across a round trip.
				if (____v.TextList == null)
				{
					write(0);
				}
				else
				{
					// The count written up front equals the number of loop iterations, which is
					// what lets the reader know how many entries follow.
					int ____count2 = ____v.TextList.Count;
					write(____v.TextList.Count);
					for (int m = 0; m < ____count2; m++)
					{
						TagText ____v2 = ____v.TextList[m];
						write(____v2.Tag);
						write(____v2.Text);
					}
				}
				write(____v.Icon);

				if (____v.FromList == null)
				{
					write(0);
				}
				else
				{
					int ____count3 = ____v.FromList.Count;
					write(____v.FromList.Count);
					for (int l = 0; l < ____count3; l++)
					{
						Redirection ____v3 = ____v.FromList[l];
						write((int)____v3.Type);
						write(____v3.ID);
					}
				}
				// Enums are written as their int value. Renumbering a Rarity or ItemType member
				// therefore changes the meaning of tables that were saved earlier.
				write((int)____v.Rarity);
				write(____v.Price);
				write(____v.IsConsumable);
				write(____v.RequireLevel);
				write((int)____v.Type);
				// Effect is dereferenced without a null check, so every item passed in needs a
				// non-null Effect. Its EffectValues list, by contrast, may be null and is then
				// written as an empty list.
				write(____v.Effect.Group);
				write(____v.Effect.Order);
				write(____v.Effect.EffectID);
				if (____v.Effect.EffectValues == null)
				{
					write(0);
				}
				else
				{
					int ____count4 = ____v.Effect.EffectValues.Count;
					write(____v.Effect.EffectValues.Count);
					for (int k = 0; k < ____count4; k++)
					{
						string ____v4 = ____v.Effect.EffectValues[k];
						write(____v4);
					}
				}

				// The main attribute table is written as four values per entry: the int-cast type,
				// two doubles and the flag.
				if (____v.AttributeTable == null)
				{
					write(0);
				}
				else
				{
					int ____count5 = ____v.AttributeTable.Count;
					write(____v.AttributeTable.Count);
					for (int j = 0; j < ____count5; j++)
					{
						AttributeValue ____v5 = ____v.AttributeTable[j];
						write((int)____v5.Type);
						write(____v5.Value);
						write(____v5.PercentageValue);
						write(____v5.Flag);
					}
				}

				if (____v.MaterialList == null)
				{
					write(0);
				}
				else
				{
					int ____count6 = ____v.MaterialList.Count;
					write(____v.MaterialList.Count);
					for (int i = 0; i < ____count6; i++)
					{
						MaterialItem ____v6 = ____v.MaterialList[i];
						write(____v6.ItemID);
						write(____v6.Number);
						write((int)____v6.ValueType);
					}
				}
				// These scalars must match the read order from ForgeCost through RelatedValue in
				// the load method one for one.
				write(____v.ForgeCost);
				write(____v.ThreadID);
				write(____v.StoneID);
				write(____v.WikiID);
				write(____v.BasicRoleID);
				write((int)____v.EquipPosition);
				write(____v.DecomposeGain);
				write(____v.ReputationID);
				write(____v.MealID);
				write(____v.HeroID);
				write(____v.PetID);
				write(____v.RelatedValue);

				if (____v.RefineAttributeList == null)
				{
					write(0);
				}
				else
				{
					int ____count7 = ____v.RefineAttributeList.Count;
					write(____v.RefineAttributeList.Count);
					for (int h = 0; h < ____count7; h++)
					{
						AttributeValue ____v7 = ____v.RefineAttributeList[h];
						write((int)____v7.Type);
						write(____v7.Value);
						write(____v7.PercentageValue);
						write(____v7.Flag);
					}
				}

				// Potentials are written as ID, AbilityID, then that potential's own attribute
				// list, matching the nested read loop.
				if (____v.PotentialList == null)
				{
					write(0);
				}
				else
				{
					int ____count8 = ____v.PotentialList.Count;
					write(____v.PotentialList.Count);
					for (int g = 0; g < ____count8; g++)
					{
						EquipPotential ____v8 = ____v.PotentialList[g];
						write(____v8.ID);
						write(____v8.AbilityID);

						// A null AttributeTable on one potential writes 0 for that potential only.
						// The surrounding potential count is not affected.
						if (____v8.AttributeTable == null)
						{
							write(0);
						}
						else
						{
							int ____count9 = ____v8.AttributeTable.Count;
							write(____v8.AttributeTable.Count);
							for (int f = 0; f < ____count9; f++)
							{
								AttributeValue ____v9 = ____v8.AttributeTable[f];
								write((int)____v9.Type);
								write(____v9.Value);
								write(____v9.PercentageValue);
								write(____v9.Flag);
							}
						}
					}
				}
				write(____v.AvatarID);

				if (____v.CanForgeItemList == null)
				{
					write(0);
				}
				else
				{
					int ____count10 = ____v.CanForgeItemList.Count;
					write(____v.CanForgeItemList.Count);
					for (int e = 0; e < ____count10; e++)
					{
						int ____v10 = ____v.CanForgeItemList[e];
						write(____v10);
					}
				}
				write(____v.OrderValue1);
				write(____v.OrderValue2);
				write(____v.MoJingID);
				write(____v.AbilityID);
				write(____v.MiJingID);
				write(____v.FashionID);
				write((int)____v.GameValueType);
				// The bool fields use the write overload that rbool reads back on the load side.
				write(____v.IsCopyDroped);
				write(____v.RootID);
				write(____v.IsRareEquip);
				write(____v.BreakthroughTimes);

				if (____v.BreakthroughItemList == null)
				{
					write(0);
				}
				else
				{
					int ____count11 = ____v.BreakthroughItemList.Count;
					write(____v.BreakthroughItemList.Count);
					for (int d = 0; d < ____count11; d++)
					{
						ItemReward ____v11 = ____v.BreakthroughItemList[d];
						write(____v11.ItemID);
						write(____v11.Number);
						write((int)____v11.ValueType);
						write(____v11.Group);
					}
				}
				write(____v.QuestID);
				write(____v.WantedID);
				write(____v.ExpiredTime);
				write(____v.CollectionID);
				// The double RefineCostRatio closes each record, mirroring the last rdouble in the
				// load method.
				write(____v.RefineCostRatio);
			}
			// pos is taken as the number of bytes written. Copying that prefix into an exact-size
			// array drops the unused tail of the scratch buffer. For example, if pos ends at 3000,
			// a 3,000-byte array is returned.
			byte[] array = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, array, 0, pos);
			return array;
		}
		/// <summary>
		/// Decodes LevelInvestmentSource records: version, id and name, then a TextList, then a
		/// RewardList.
		/// </summary>
		public List<LevelInvestmentSource> LoadSource_LevelInvestmentSource(byte[] buf)
		{
			Reset();
            buff = buf;
            pos = 0;

			int ___count = rint();
			List<LevelInvestmentSource> list = new List<LevelInvestmentSource>();
			for (int c = 0; c < ___count; c++)
			{
				LevelInvestmentSource ____v = null;
                       ____v = new LevelInvestmentSource();
                       ____v.SourceVersion = rint();
                       ____v.LevelInvestmentID = rint();
                       ____v.Name = rstring();

                       int ____count2 = rint();
				____v.TextList = new List<TagText>();
				for (int b = 0; b < ____count2; b++)
				{
					TagText ____v2 = null;
                                ____v2 = new TagText();
                                ____v2.Tag = rstring();
                                ____v2.Text = rstring();

					____v.TextList.Add(____v2);
				}

                       // Each ValueRewardConfig is three ints in the order Order, RewardID, Value.
                       // The save method writes them in the same order.
                       int ____count3 = rint();
				____v.RewardList = new List<ValueRewardConfig>();
				for (int a = 0; a < ____count3; a++)
				{
					ValueRewardConfig ____v3 = null;
                                ____v3 = new ValueRewardConfig();
                                ____v3.Order = rint();
                                ____v3.RewardID = rint();
                                ____v3.Value = rint();

					____v.RewardList.Add(____v3);
				}

				list.Add(____v);
			}
			return list;
		}
		/// <summary>
		/// Encodes LevelInvestmentSource records in the order LoadSource_LevelInvestmentSource
		/// reads them, using the same scratch buffer and trimming steps as the item save.
		/// </summary>
		public byte[] SaveSource_LevelInvestmentSource(List<LevelInvestmentSource> sourcelist)
		{
			Reset();
			buff = new byte[12 * 1024 * 1024];

			int ___count = sourcelist.Count;
			write(___count);
			for (int c = 0; c < ___count; c++)
			{
				LevelInvestmentSource ____v = sourcelist[c];
				write(____v.SourceVersion);
				write(____v.LevelInvestmentID);
				write(____v.Name);

				if (____v.TextList == null)
				{
					write(0);
				}
				else
				{
					int ____count2 = ____v.TextList.Count;
					write(____v.TextList.Count);
					for (int b = 0; b < ____count2; b++)
					{
						TagText ____v2 = ____v.TextList[b];
						write(____v2.Tag);
						write(____v2.Text);
					}
				}

				// A null RewardList is written as 0 and reloads as an empty list.
				if (____v.RewardList == null)
				{
					write(0);
				}
				else
				{
					int ____count3 = ____v.RewardList.Count;
					write(____v.RewardList.Count);
					for (int a = 0; a < ____count3; a++)
					{
						ValueRewardConfig ____v3 = ____v.RewardList[a];
						write(____v3.Order);
						write(____v3.RewardID);
						write(____v3.Value);
					}
				}
			}
			byte[] array = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, array, 0, pos);
			return array;
		}
		/// <summary>
		/// Decodes LifeChartSource records. Each RankLifeChart entry holds its own attribute list
		/// between Order and the trailing scalar fields.
		/// </summary>
		public List<LifeChartSource> LoadSource_LifeChartSource(byte[] buf)
		{
			Reset();
            buff = buf;
            pos = 0;

			int ___count = rint();
			List<LifeChartSource> list = new List<LifeChartSource>();
			for (int b = 0; b < ___count; b++)
			{
				LifeChartSource ____v = null;
                       ____v = new LifeChartSource();
                       ____v.SourceVersion = rint();
                       ____v.LifeChartID = rint();
                       ____v.Name = rstring();

                       int ____count2 = rint();
				____v.RankLifeChartList = new List<RankLifeChart>();
				for (int a = 0; a < ____count2; a++)
				{
					RankLifeChart ____v2 = null;
                                ____v2 = new RankLifeChart();
                                ____v2.Order = rint();

                                // The attribute list sits in the middle of a RankLifeChart. The
                                // five fields from IsApproveRank to CostValue come after it, so a
                                // wrong attribute count misaligns them and every later rank.
                                int ____count3 = rint();
					____v2.AttributeList = new List<AttributeValue>();
					for (int d = 0; d < ____count3; d++)
					{
						AttributeValue ____v3 = null;
                                   ____v3 = new AttributeValue();
                                   ____v3.Type = (AttributeType)rint();
                                   ____v3.Value = rdouble();
                                   ____v3.PercentageValue = rdouble();
                                   ____v3.Flag = rint();

						____v2.AttributeList.Add(____v3);
					}
                                ____v2.IsApproveRank = rbool();
                                ____v2.CostFragmentNumber = rint();
                                ____v2.FeatureID = rint();
                                ____v2.Fighting = rint();
                                ____v2.CostValue = rint();

					____v.RankLifeChartList.Add(____v2);
				}
                       // FragmentID lies between the two lists of the record and must keep this
                       // position on both sides.
                       ____v.FragmentID = rint();

                       // InitFeatureIDList is a count followed by that many bare integers.
                       int ____count4 = rint();
				____v.InitFeatureIDList = new List<int>();
				for (int c = 0; c < ____count4; c++)
				{
					int ____v4;
                       ____v4 = rint();

					____v.InitFeatureIDList.Add(____v4);
				}

				list.Add(____v);
			}
			return list;
		}
		/// <summary>
		/// Encodes LifeChartSource records in the exact order LoadSource_LifeChartSource reads
		/// them.
		/// </summary>
		public byte[] SaveSource_LifeChartSource(List<LifeChartSource> sourcelist)
		{
			Reset();
			buff = new byte[12 * 1024 * 1024];

			int ___count = sourcelist.Count;
			write(___count);
			for (int b = 0; b < ___count; b++)
			{
				LifeChartSource ____v = sourcelist[b];
				write(____v.SourceVersion);
				write(____v.LifeChartID);
				write(____v.Name);

				if (____v.RankLifeChartList == null)
				{
					write(0);
				}
				else
				{
					int ____count2 = ____v.RankLifeChartList.Count;
					write(____v.RankLifeChartList.Count);
					for (int a = 0; a < ____count2; a++)
					{
						RankLifeChart ____v2 = ____v.RankLifeChartList[a];
						write(____v2.Order);

						// A rank with a null AttributeList writes 0 and then still writes its five
						// remaining fields, so the layout stays aligned.
						if (____v2.AttributeList == null)
						{
							write(0);
						}
						else
						{
							int ____count3 = ____v2.AttributeList.Count;
							write(____v2.AttributeList.Count);
							for (int d = 0; d < ____count3; d++)
							{
								AttributeValue ____v3 = ____v2.AttributeList[d];
								write((int)____v3.Type);
								write(____v3.Value);
								write(____v3.PercentageValue);
								write(____v3.Flag);
							}
						}
						// These five writes must follow the attribute list, matching the reads
						// after the nested loop on the load side.
						write(____v2.IsApproveRank);
						write(____v2.CostFragmentNumber);
						write(____v2.FeatureID);
						write(____v2.Fighting);
						write(____v2.CostValue);
					}
				}
				write(____v.FragmentID);

				if (____v.InitFeatureIDList == null)
				{
					write(0);
				}
				else
				{
					int ____count4 = ____v.InitFeatureIDList.Count;
					write(____v.InitFeatureIDList.Count);
					for (int c = 0; c < ____count4; c++)
					{
						int ____v4 = ____v.InitFeatureIDList[c];
						write(____v4);
					}
				}
			}
			byte[] array = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, array, 0, pos);
			return array;
		}
		/// <summary>
		/// Decodes LoadingTipSource records. TextList is the only list, and the remaining fields
		/// are scalars read in a fixed order.
		/// </summary>
		public List<LoadingTipSource> LoadSource_LoadingTipSource(byte[] buf)
		{
			Reset();
            buff = buf;
            pos = 0;

			int ___count = rint();
			List<LoadingTipSource> list = new List<LoadingTipSource>();
			for (int b = 0; b < ___count; b++)
			{
				LoadingTipSource ____v = null;
                       ____v = new LoadingTipSource();
                       ____v.SourceVersion = rint();
                       ____v.LoadingTipID = rint();
                       ____v.Name = rstring();

                       int ____count2 = rint();
				____v.TextList = new List<TagText>();
				for (int a = 0; a < ____count2; a++)
				{
					TagText ____v2 = null;
                                ____v2 = new TagText();
                                ____v2.Tag = rstring();
                                ____v2.Text = rstring();

					____v.TextList.Add(____v2);
				}
                       ____v.UnlockCampaign = rint();
                       ____v.UnlockQuest = rint();
                       ____v.ImgName = rstring();
                       ____v.ShowFirstTimeBattleID = rint();
                       ____v.ShowFirstTimeZoneID = rint();
                       // ShowFirstTimeFuncionOpen is stored as an int and cast to SystemType
                       // without validation.
                       ____v.ShowFirstTimeFuncionOpen = (SystemType)rint();
                       ____v.HeroID = rint();
                       ____v.FashionID = rint();

				list.Add(____v);
			}
			return list;
		}
		/// <summary>
		/// Encodes LoadingTipSource records in the order LoadSource_LoadingTipSource reads them.
		/// </summary>
		public byte[] SaveSource_LoadingTipSource(List<LoadingTipSource> sourcelist)
		{
			Reset();
			buff = new byte[12 * 1024 * 1024];

			int ___count = sourcelist.Count;
			write(___count);
			for (int b = 0; b < ___count; b++)
			{
				LoadingTipSource ____v = sourcelist[b];
				write(____v.SourceVersion);
				write(____v.LoadingTipID);
				write(____v.Name);

				if (____v.TextList == null)
				{
					write(0);
				}
				else
				{
					int ____count2 = ____v.TextList.Count;
					write(____v.TextList.Count);
					for (int a = 0; a < ____count2; a++)
					{
						TagText ____v2 = ____v.TextList[a];
						write(____v2.Tag);
						write(____v2.Text);
					}
				}
				// The eight scalar writes after TextList have to match the eight reads that follow
				// the TextList loop in the load method.
				write(____v.UnlockCampaign);
				write(____v.UnlockQuest);
				write(____v.ImgName);
				write(____v.ShowFirstTimeBattleID);
				write(____v.ShowFirstTimeZoneID);
				// The SystemType value is written as its integer.
				write((int)____v.ShowFirstTimeFuncionOpen);
				write(____v.HeroID);
				write(____v.FashionID);
			}
			byte[] array = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, array, 0, pos);
			return array;
		}
		/// <summary>
		/// Decodes LotterySource records: scalar settings, two chance-weighted drop lists, big
		/// rewards, text, draw configurations and a list of integers, in that order.
		/// </summary>
		public List<LotterySource> LoadSource_LotterySource(byte[] buf)
		{
			Reset();
            buff = buf;
            pos = 0;

			int ___count = rint();
			List<LotterySource> list = new List<LotterySource>();
			for (int b = 0; b < ___count; b++)
			{
				LotterySource ____v = null;
                       ____v = new LotterySource();
                       ____v.SourceVersion = rint();
                       ____v.LotteryID = rint();
                       ____v.Name = rstring();
                       ____v.ItemID = rint();
                       // Cost is stored inline as two fields, type then value, and a new GameValue
                       // is created for every record.
                       ____v.Cost = new GameValue();
                       ____v.Cost.Type = (GameValueType)rint();
                       ____v.Cost.Value = rint();
                       ____v.MinLevel = rint();
                       ____v.MaxLevel = rint();
                       ____v.Type = (LotteryType)rint();
                       ____v.FoodItemID = rint();
                       ____v.ItemID10 = rint();

                       // CommonDropList and RareDropList share one layout of four ints per entry:
                       // ItemID, Number, ValueType and Chance.
                       int ____count2 = rint();
				____v.CommonDropList = new List<ItemRewardWithChance>();
				for (int a = 0; a < ____count2; a++)
				{
					ItemRewardWithChance ____v2 = null;
                                ____v2 = new ItemRewardWithChance();
                                ____v2.ItemID = rint();
                                ____v2.Number = rint();
                                ____v2.ValueType = (GameValueType)rint();
                                ____v2.Chance = rint();

					____v.CommonDropList.Add(____v2);
				}

                       int ____count3 = rint();
				____v.RareDropList = new List<ItemRewardWithChance>();
				for (int d = 0; d < ____count3; d++)
				{
					ItemRewardWithChance ____v3 = null;
                                ____v3 = new ItemRewardWithChance();
                                ____v3.ItemID = rint();
                                ____v3.Number = rint();
                                ____v3.ValueType = (GameValueType)rint();
                                ____v3.Chance = rint();

					____v.RareDropList.Add(____v3);
				}
                       // BigRewardScore lies between the rare drop list and the big reward list,
                       // so both list counts around it depend on its position.
                       ____v.BigRewardScore = rint();

                       int ____count4 = rint();
				____v.BigRewardList = new List<MaterialItem>();
				for (int c = 0; c < ____count4; c++)
				{
					MaterialItem ____v4 = null;
                                ____v4 = new MaterialItem();
                                ____v4.ItemID = rint();
                                ____v4.Number = rint();
                                ____v4.ValueType = (GameValueType)rint();

					____v.BigRewardList.Add(____v4);
				}

                       int ____count5 = rint();
				____v.TextList = new List<TagText>();
				for (int e = 0; e < ____count5; e++)
				{
					TagText ____v5 = null;
                                ____v5 = new TagText();
                                ____v5.Tag = rstring();
                                ____v5.Text = rstring();

					____v.TextList.Add(____v5);
				}
                       ____v.Icon = rstring();

                       // Each DrawConfig carries four scalars and then its own ItemList of
                       // MaterialItem entries, which is a second level of nesting.
                       int ____count6 = rint();
				____v.DrawConfigList = new List<DrawConfig>();
				for (int f = 0; f < ____count6; f++)
				{
					DrawConfig ____v6 = null;
                                ____v6 = new DrawConfig();
                                ____v6.Times = rint();
                                ____v6.CostType = (GameValueType)rint();
                                ____v6.CostValue = rint();
                                ____v6.AddCostValue = rint();

                                // This inner count applies only to the current draw configuration.
                                int ____count7 = rint();
					____v6.ItemList = new List<MaterialItem>();
					for (int g = 0; g < ____count7; g++)
					{
						MaterialItem ____v7 = null;
                                   ____v7 = new MaterialItem();
                                   ____v7.ItemID = rint();
                                   ____v7.Number = rint();
                                   ____v7.ValueType = (GameValueType)rint();

						____v6.ItemList.Add(____v7);
					}

					____v.DrawConfigList.Add(____v6);
				}
                       ____v.DailyFreeTimes = rint();
                       ____v.FreeCD = rint();
                       ____v.DailyResetFreeCD = rbool();
                       ____v.RootID = rint();
                       ____v.MustDropHero = rbool();
                       ____v.MustDropHeroFragment = rbool();

                       // BigRewardTimes is a count followed by bare integers, read before the last
                       // two scalars of the record.
                       int ____count8 = rint();
				____v.BigRewardTimes = new List<int>();
				for (int i = 0; i < ____count8; i++)
				{
					int ____v8;
                       ____v8 = rint();

					____v.BigRewardTimes.Add(____v8);
				}
                       ____v.MustDropMoJing = rbool();
                       ____v.LimitDailyTimes = rint();

				list.Add(____v);
			}
			return list;
		}
		/// <summary>
		/// Encodes LotterySource records in the order LoadSource_LotterySource reads them.
		/// </summary>
		public byte[] SaveSource_LotterySource(List<LotterySource> sourcelist)
		{
			Reset();
			buff = new byte[12 * 1024 * 1024];

			int ___count = sourcelist.Count;
			write(___count);
			for (int b = 0; b < ___count; b++)
			{
				LotterySource ____v = sourcelist[b];
				write(____v.SourceVersion);
				write(____v.LotteryID);
				write(____v.Name);
				write(____v.ItemID);
				// Cost is dereferenced without a null check, so each lottery passed in needs a
				// non-null Cost.
				write((int)____v.Cost.Type);
				write(____v.Cost.Value);
				write(____v.MinLevel);
				write(____v.MaxLevel);
				write((int)____v.Type);
				write(____v.FoodItemID);
				write(____v.ItemID10);

				// The two drop lists are written one after the other, each with its own count. A
				// null list contributes only a 0.
				if (____v.CommonDropList == null)
				{
					write(0);
				}
				else
				{
					int ____count2 = ____v.CommonDropList.Count;
					write(____v.CommonDropList.Count);
					for (int a = 0; a < ____count2; a++)
					{
						ItemRewardWithChance ____v2 = ____v.CommonDropList[a];
						write(____v2.ItemID);
						write(____v2.Number);
						write((int)____v2.ValueType);
						write(____v2.Chance);
					}
				}

				if (____v.RareDropList == null)
				{
					write(0);
				}
				else
				{
					int ____count3 = ____v.RareDropList.Count;
					write(____v.RareDropList.Count);
					for (int d = 0; d < ____count3; d++)
					{
						ItemRewardWithChance ____v3 = ____v.RareDropList[d];
						write(____v3.ItemID);
						write(____v3.Number);
						write((int)____v3.ValueType);
						write(____v3.Chance);
					}
				}
				write(____v.BigRewardScore);

				if (____v.BigRewardList == null)
				{
					write(0);
				}
				else
				{
					int ____count4 = ____v.BigRewardList.Count;
					write(____v.BigRewardList.Count);
					for (int c = 0; c < ____count4; c++)
					{
						MaterialItem ____v4 = ____v.BigRewardList[c];
						write(____v4.ItemID);
						write(____v4.Number);
						write((int)____v4.ValueType);
					}
				}

				if (____v.TextList == null)
				{
					write(0);
				}
				else
				{
					int ____count5 = ____v.TextList.Count;
					write(____v.TextList.Count);
					for (int e = 0; e < ____count5; e++)
					{
						TagText ____v5 = ____v.TextList[e];
						write(____v5.Tag);
						write(____v5.Text);
					}
				}
				write(____v.Icon);

				// Each draw configuration writes its four scalars before its own item count,
				// mirroring the nested read.
				if (____v.DrawConfigList == null)
				{
					write(0);
				}
				else
				{
					int ____count6 = ____v.DrawConfigList.Count;
					write(____v.DrawConfigList.Count);
					for (int f = 0; f < ____count6; f++)
					{
						DrawConfig ____v6 = ____v.DrawConfigList[f];
						write(____v6.Times);
						write((int)____v6.CostType);
						write(____v6.CostValue);
						write(____v6.AddCostValue);

						// A null ItemList on one draw configuration writes 0 and does not affect
						// the outer count.
						if (____v6.ItemList == null)
						{
							write(0);
						}
						else
						{
							int ____count7 = ____v6.ItemList.Count;
							write(____v6.ItemList.Count);
							for (int g = 0; g < ____count7; g++)
							{
								MaterialItem ____v7 = ____v6.ItemList[g];
								write(____v7.ItemID);
								write(____v7.Number);
								write((int)____v7.ValueType);
							}
						}
					}
				}
				write(____v.DailyFreeTimes);
				write(____v.FreeCD);
				write(____v.DailyResetFreeCD);
				write(____v.RootID);
				write(____v.MustDropHero);
				write(____v.MustDropHeroFragment);

				// BigRewardTimes follows the three bools and RootID, as on the load side.
				if (____v.BigRewardTimes == null)
				{
					write(0);
				}
				else
				{
					int ____count8 = ____v.BigRewardTimes.Count;
					write(____v.BigRewardTimes.Count);
					for (int i = 0; i < ____count8; i++)
					{
						int ____v8 = ____v.BigRewardTimes[i];
						write(____v8);
					}
				}
				write(____v.MustDropMoJing);
				write(____v.LimitDailyTimes);
			}
			byte[] array = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, array, 0, pos);
			return array;
		}
		/// <summary>
		/// Decodes MailTemplateSource records. Type comes right after Name and before TextList.
		/// </summary>
		public List<MailTemplateSource> LoadSource_MailTemplateSource(byte[] buf)
		{
			Reset();
            buff = buf;
            pos = 0;

			int ___count = rint();
			List<MailTemplateSource> list = new List<MailTemplateSource>();
			for (int b = 0; b < ___count; b++)
			{
				MailTemplateSource ____v = null;
                       ____v = new MailTemplateSource();
                       ____v.SourceVersion = rint();
                       ____v.MailTemplateID = rint();
                       ____v.Name = rstring();
                       // The mail type is stored as an int and cast to MailTemplateType without
                       // validation.
                       ____v.Type = (MailTemplateType)rint();

                       int ____count2 = rint();
				____v.TextList = new List<TagText>();
				for (int a = 0; a < ____count2; a++)
				{
					TagText ____v2 = null;
                                ____v2 = new TagText();
                                ____v2.Tag = rstring();
                                ____v2.Text = rstring();

					____v.TextList.Add(____v2);
				}

				list.Add(____v);
			}
			return list;
		}
		/// <summary>
		/// Encodes MailTemplateSource records, writing Type before TextList as the load method
		/// expects.
		/// </summary>
		public byte[] SaveSource_MailTemplateSource(List<MailTemplateSource> sourcelist)
		{
			Reset();
			buff = new byte[12 * 1024 * 1024];

			int ___count = sourcelist.Count;
			write(___count);
			for (int b = 0; b < ___count; b++)
			{
				MailTemplateSource ____v = sourcelist[b];
				write(____v.SourceVersion);
				write(____v.MailTemplateID);
				write(____v.Name);
				write((int)____v.Type);

				if (____v.TextList == null)
				{
					write(0);
				}
				else
				{
					int ____count2 = ____v.TextList.Count;
					write(____v.TextList.Count);
					for (int a = 0; a < ____count2; a++)
					{
						TagText ____v2 = ____v.TextList[a];
						write(____v2.Tag);
						write(____v2.Text);
					}
				}
			}
			byte[] array = new byte[pos];
			System.Buffer.BlockCopy(buff, 0, array, 0, pos);
			return array;
		}
		/// <summary>
		/// Decodes MapChestSource records: TextList, location and opening fields, then a list of
		/// value rewards and a list of item rewards.
		/// </summary>
		public List<MapChestSource> LoadSource_MapChestSource(byte[] buf)
		{
			Reset();
            buff = buf;
            pos = 0;

			int ___count = rint();
			List<MapChestSource> list = new List<MapChestSource>();
			for (int b = 0; b < ___count; b++)
			{
				MapChestSource ____v = null;
                       ____v = new MapChestSource();
                       ____v.SourceVersion = rint();
                       ____v.MapChestID = rint();
                       ____v.Name = rstring();

                       int ____count2 = rint();
				____v.TextList = new List<TagText>();
				for (int a = 0; a < ____count2; a++)
				{
					TagText ____v2 = null;
                                ____v2 = new TagText();
                                ____v2.Tag = rstring();
                                ____v2.Text = rstring();

					____v.TextList.Add(____v2);
				}
                       // These scalars, ZoneID through ItemDropGroupID, are read between the
                       // TextList and the reward lists, so their count and order fix where the
                       // reward counts are found.
                       ____v.ZoneID = rint();
                       ____v.ZoneMapPosTag = rstring();
                       ____v.TownID = rint();
                       ____v.TownBattlePos = rstring();
                       ____v.ChestPath = rstring();
                       // OpenType is stored as an int and cast to MapChestOpenType without
                       // validation.
                       ____v.OpenType = (MapChestOpenType)rint();
                       ____v.RequireCompleteQuestID = rint();
                       ____v.RequireCompleteCampaignID = rint();
                       ____v.ItemDropGroupID = rint();

                       // RewardValueList entries are GameValue pairs, a type and an integer value.
                       int ____count3 = rint();
				____v.RewardValueList = new List<GameValue>();
				for (int d = 0; d < ____count3; d++)
				{
					GameValue ____v3 = null;
                                ____v3 = new GameValue();
                                ____v3.Type = (GameValueType)rint();
                                ____v3.Value = rint();

					____v.RewardValueList.Add(____v3);
				}

                       // RewardItemList entries use the four-field ItemReward layout, with Group
                       // after ItemID, Number and ValueType.
                       int ____count4 = rint();
				____v.RewardItemList = new List<ItemReward>();
				for (int c = 0; c < ____count4; c++)
				{
					ItemReward ____v4 = null;
                                ____v4 = new ItemReward();
                                ____v4.ItemID = rint();
                                ____v4.Number = rint();
                                ____v4.ValueType = (GameValueType)rint();
                                ____v4.Group = rint();

					____v.RewardItemList.Add(____v4);
				}

				list.Add(____v);
			}
			return list;
		}
	}
}
