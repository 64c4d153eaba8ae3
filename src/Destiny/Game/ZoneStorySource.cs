/*
 * Configuration record for one story dialogue, read through protobuf, whose steps hold their
 * arguments in ListData. Some step types carry translatable text at fixed ListData slots, listed
 * in StepTextIndexDic. LoadStepText fills those slots from TranslateHelper, and SaveStepText
 * writes them back, both with keys of the form S{step}_{n}. SourceID maps to StoryID, while
 * ModifierID uses StoryExID together with the prefix 'B'.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Destiny.Game
{
	[global::ProtoBuf.ProtoContract]
	public class ZoneStorySource : ILanguage, ISource
	{
		public ZoneStorySource()
		{
			this.TextList = new List<TagText>();
			this.StepList = new List<Step>();
		}

		[SourceField(Title = "版本号")]
		[global::ProtoBuf.ProtoMember(1)]
		public int SourceVersion { get; set; }

		[SourceField(Title = "对话编号")]
		[global::ProtoBuf.ProtoMember(2)]
		public int StoryID { get; set; }

		[SourceField(Title = "故事编号")]
		[global::ProtoBuf.ProtoMember(3)]
		public int StoryExID { get; set; }

		[global::ProtoBuf.ProtoMember(4)]
		[SourceField(Title = "名称")]
		public string Name { get; set; }

		[SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
		[global::ProtoBuf.ProtoMember(5)]
		public List<TagText> TextList { get; set; }

		[global::ProtoBuf.ProtoMember(6)]
		[SourceField(Title = "对话结束进入战斗编号")]
		public int BattleID { get; set; }

		[SourceField(Title = "对话列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(Step))]
		[global::ProtoBuf.ProtoMember(7)]
		public List<Step> StepList { get; set; }

		/// <summary>
		/// Has no ProtoMember tag and is not created by the constructor, so it stays null until
		/// something assigns it.
		/// </summary>
		public Dictionary<BattleTriggerType, BattleEffect> BattleEffectList { get; set; }

		public char ModifierPrefix
		{
			get
			{
				return 'B';
			}
		}

		public int ModifierID
		{
			get
			{
				return this.StoryExID;
			}
		}

		public int SourceID
		{
			get
			{
				return this.StoryID;
			}
			set
			{
				this.StoryID = value;
			}
		}

		public string SourceName
		{
			get
			{
				return this.Name;
			}
		}

		public void Initialize()
		{
			this.LoadStepText();
		}

		/// <summary>
		/// For each step whose type is in StepTextIndexDic, the j-th listed slot gets the key "S" +
		/// step index + "_" + j. The suffix is j, not the slot number. An animator_trigger at step
		/// 2 loads S2_0 into ListData[0] and S2_1 into ListData[1], while a timeline_selfswitch at
		/// step 4 loads S4_0 into ListData[3]. Steps of other types are left unchanged.
		/// </summary>
		public void LoadStepText()
		{
			for (int i = 0; i < this.StepList.Count; i++)
			{
				Step step = this.StepList[i];
				if (ZoneStorySource.StepTextIndexDic.ContainsKey(step.Type))
				{
					for (int j = 0; j < ZoneStorySource.StepTextIndexDic[step.Type].Count; j++)
					{
						this.StepList[i].ListData[ZoneStorySource.StepTextIndexDic[step.Type][j]] = TranslateHelper.LoadText(this, string.Concat(new object[]
						{
							"S",
							i,
							"_",
							j
						}));
					}
				}
			}
		}

		/// <summary>
		/// Mirrors LoadStepText with the same keys, so both depend on the same slot order in
		/// StepTextIndexDic.
		/// </summary>
		public void SaveStepText()
		{
			for (int i = 0; i < this.StepList.Count; i++)
			{
				Step step = this.StepList[i];
				if (ZoneStorySource.StepTextIndexDic.ContainsKey(step.Type))
				{
					for (int j = 0; j < ZoneStorySource.StepTextIndexDic[step.Type].Count; j++)
					{
						TranslateHelper.SaveText(this, string.Concat(new object[]
						{
							"S",
							i,
							"_",
							j
						}), this.StepList[i].ListData[ZoneStorySource.StepTextIndexDic[step.Type][j]]);
					}
				}
			}
		}

		/// <summary>
		/// Maps a step type to the ListData positions that hold translatable text. The order of the
		/// positions fixes the _n suffix of each key, so reordering or inserting positions shifts
		/// which stored text lands in which slot.
		/// </summary>
		private static Dictionary<StepType, List<int>> StepTextIndexDic = new Dictionary<StepType, List<int>>
		{
			{
				StepType.AI_COMMUNICATION,
				new List<int>
				{
					1
				}
			},
			{
				StepType.play_sound,
				new List<int>
				{
					1
				}
			},
			{
				StepType.animator_trigger,
				new List<int>
				{
					0,
					1
				}
			},
			{
				StepType.timeline_selfswitch,
				new List<int>
				{
					3
				}
			},
			{
				StepType.bgm_play,
				new List<int>
				{
					1
				}
			},
			{
				StepType.storyEffect_play,
				new List<int>
				{
					1
				}
			},
			{
				StepType.story_chat,
				new List<int>
				{
					1
				}
			},
			{
				StepType.StorySet_NMD,
				new List<int>
				{
					1
				}
			},
			{
				StepType.BattleBGPos_NMD,
				new List<int>
				{
					1
				}
			},
			{
				StepType.caption,
				new List<int>
				{
					0
				}
			}
		};
	}
}
