/*
 * Describes one quest as read from the source table, with the definition in protobuf members 1 to
 * 45. SourceID and SourceName map onto QuestID and Name, and TranslateHelper keeps the display
 * texts under short keys for this quest rather than in fields here. Initialize copies translated
 * texts into the objectives and drama steps by their list positions, so those lists must be filled
 * before it runs. The remaining properties derive values by looking up the root quest, the giver
 * or hand-in NPC, and that NPC's zone in SourceCache on each read.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 从source表格里读出来的数据结构
    /// </summary>
    [ProtoContract]
    public class QuestSource : ILanguage, IObjectiveUser, ISource
    {
        /// <summary>
        /// Every list starts empty, so the Load and Save loops run zero times for a row that leaves
        /// a list unset, instead of dereferencing null.
        /// </summary>
        public QuestSource()
        {
            this.TextList = new List<TagText>();
            this.ObjectiveList = new List<Objective>();
            this.RewardItemList = new List<ItemReward>();
            this.RewardValueList = new List<GameValue>();
            this.NextQuestList = new List<int>();
            // The default redirection has type None and an empty ID, so a quest with no
            // redirection still carries a non-null value.
            this.Redirection = new Redirection() { Type = RedirectionType.None, ID = string.Empty, };

            this.RequireCampaignList = new List<int>();
            this.RequireQuestList = new List<int>();
            this.CompleteRequirement = new List<ItemReward>();

            // The three drama lists start empty, and LoadDramaText and SaveDramaText read their
            // Count directly.
            this.AcceptDramaList = new List<AreaNPCDrama>();
            this.CompleteDramaList = new List<AreaNPCDrama>();
            this.ObjectiveDramaConfigList = new List<ObjectiveDramaConfig>();
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        /// <summary>
        /// 任务ID
        /// </summary>
        [ProtoMember(2), SourceField(Title = "任务编号")]
        public int QuestID { get; set; }

        /// <summary>
        /// 任务名称
        /// </summary>
        [ProtoMember(3), SourceField(Title = "任务名称")]
        public string Name { get; set; }

        /// <summary>
        /// 文字描述
        /// </summary>
        [ProtoMember(4), SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 任务分类
        /// </summary>
        [ProtoMember(5), SourceField(Title = "任务分类")]
        public QuestType Type { get; set; }

        /// <summary>
        /// 目标列表
        /// </summary>
        [ProtoMember(6), SourceField(Title = "任务目标列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(Objective))]
        public List<Objective> ObjectiveList { get; set; }

        /// <summary>
        /// 奖励物品列表
        /// </summary>
        [ProtoMember(7), SourceField(Title = "奖励物品列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
        public List<ItemReward> RewardItemList { get; set; }

        /// <summary>
        /// 奖励价值物列表
        /// </summary>
        [ProtoMember(8), SourceField(Title = "奖励货币列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(GameValue))]
        public List<GameValue> RewardValueList { get; set; }

        /// <summary>
        /// 后续可解锁的任务列表
        /// </summary>
        [ProtoMember(9), SourceField(Title = "解锁后续任务")]
        public List<int> NextQuestList { get; set; }

        /// <summary>
        /// 重定向
        /// </summary>
        [ProtoMember(10), SourceField(Title = "跳转至", SerializeType = SerializeType.ISourceEntity, Type = typeof(Redirection))]
        public Redirection Redirection { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [ProtoMember(11), SourceField(Title = "开始时间")]
        public int StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [ProtoMember(12), SourceField(Title = "结束时间")]
        public int EndTime { get; set; }

        /// <summary>
        /// 开始显示时间
        /// </summary>
        [ProtoMember(13), SourceField(Title = "开始显示时间")]
        public int DisplayTime { get; set; }

        /// <summary>
        /// 排序字段
        /// </summary>
        [ProtoMember(14), SourceField(Title = "顺序")]
        public int Order { get; set; }

        /// <summary>
        /// 获得的声望编号
        /// </summary>
        [ProtoMember(15), SourceField(Title = "获得声望编号")]
        public int RewardReputationID { get; set; }

        /// <summary>
        /// 获得的声望值
        /// </summary>
        [ProtoMember(16), SourceField(Title = "获得声望值")]
        public int RewardReputationValue { get; set; }

        /// <summary>
        /// 任务所属小镇ID
        /// </summary>
        [ProtoMember(17), SourceField(Title = "任务所属小镇")]
        public int TownID { get; set; }

        /// <summary>
        /// 开始任务需求的等级
        /// </summary>
        [ProtoMember(18), SourceField(Title = "需求等级")]
        public int RequireLevel { get; set; }

        /// <summary>
        /// 任务委托人NPCID
        /// </summary>
        [ProtoMember(19), SourceField(Title = "任务委托人")]
        public int FromNPCID { get; set; }

        /// <summary>
        /// 任务品质
        /// </summary>
        [ProtoMember(20), SourceField(Title = "任务品质")]
        public QuestRarity Rarity { get; set; }

        /// <summary>
        /// 是否可从面板上领取
        /// </summary>
        [ProtoMember(21), SourceField(Title = "是否可从面板上领取")]
        public bool CanAcceptFromBoard { get; set; }

        /// <summary>
        /// 接受任务需要完成的任务
        /// </summary>
        [ProtoMember(22), SourceField(Title = "需求完成任务")]
        public List<int> RequireQuestList { get; set; }

        /// <summary>
        /// 完成任务需求等级
        /// </summary>
        [ProtoMember(23), SourceField(Title = "完成需要等级")]
        public int CompleteRequireLevel { get; set; }

        /// <summary>
        /// 是否需要交任务
        /// </summary>
        [ProtoMember(24), SourceField(Title = "手动完成")]
        public bool AutoComplete { get; set; }

        /// <summary>
        /// 接受任务需要完成的战役
        /// </summary>
        [ProtoMember(25), SourceField(Title = "需求完成战役")]
        public List<int> RequireCampaignList { get; set; }

        /// <summary>
        /// 是否有完成需求
        /// </summary>
        [ProtoMember(26), SourceField(Title = "完成需求物品", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
        public List<ItemReward> CompleteRequirement { get; set; }

        /// <summary>
        /// 需求声望编号
        /// </summary>
        [ProtoMember(27), SourceField(Title = "需求声望编号")]
        public int RequireReputationID { get; set; }
        
        /// <summary>
        /// 需求声望等级
        /// </summary>
        [ProtoMember(28), SourceField(Title = "需求声望等级")]
        public int RequireReputationLevel { get; set; }

        /// <summary>
        /// 结束任务时的NPC
        /// </summary>
        [ProtoMember(29), SourceField(Title = "结束NPC")]
        public int CompleteNPCID { get; set; }

        /// <summary>
        /// 接受任务时的剧情
        /// </summary>
        [ProtoMember(30), SourceField(Title = "接受时剧情", SerializeType = SerializeType.ISourceEntityList, Type = typeof(AreaNPCDrama))]
        public List<AreaNPCDrama> AcceptDramaList { get; set; }

        /// <summary>
        /// 完成任务时的剧情
        /// </summary>
        [ProtoMember(31), SourceField(Title = "完成时剧情", SerializeType = SerializeType.ISourceEntityList, Type = typeof(AreaNPCDrama))]
        public List<AreaNPCDrama> CompleteDramaList { get; set; }

        /// <summary>
        /// 根任务编号
        /// </summary>
        [ProtoMember(32), SourceField(Title = "任务根编号")]
        public int RootQuestID { get; set; }

        /// <summary>
        /// 任务链顺序
        /// </summary>
        [ProtoMember(33), SourceField(Title = "任务链顺序")]
        public int QuestChainOrder { get; set; }

        /// <summary>
        /// 目标状态更新时要播放的文字描述
        /// </summary>
        [ProtoMember(34), SourceField(Title = "目标完成后的剧情", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ObjectiveDramaConfig))]
        public List<ObjectiveDramaConfig> ObjectiveDramaConfigList { get; set; }

        /// <summary>
        /// 领取任务不允许超过的体力上限
        /// </summary>
        [ProtoMember(35), SourceField(Title = "体力不能超过")]
        public int EnergyLimit { get; set; }

        /// <summary>
        /// 每日活跃点
        /// </summary>
        [ProtoMember(36), SourceField(Title = "每日活跃点")]
        public int ActivityPoint { get; set; }

        /// <summary>
        /// 刷新声望任务时，是否保留最终对话环节
        /// </summary>
        [ProtoMember(37), SourceField(Title = "刷新声望任务时是否保留")]
        public bool IsFinalDramaStep { get; set; }

        /// <summary>
        /// 完成的开服天数要求
        /// </summary>
        [ProtoMember(38), SourceField(Title = "需求开服天数")]
        public int CompleteRequireOpenDays { get; set; }

        /// <summary>
        /// 是否不计入区域任务中
        /// </summary>
        [ProtoMember(39), SourceField(Title = "不计入区域任务总数中")]
        public bool IgnoreInZoneQuest { get; set; }

        /// <summary>
        /// 任务完成后传送到区域的NPC编号
        /// </summary>
        [ProtoMember(40), SourceField(Title = "小镇传到区域的NPC")]
        public int TransferToZoneNPCID { get; set; }

        /// <summary>
        /// 如果目标为采集，设置不提示指引
        /// </summary>
        [ProtoMember(41), SourceField(Title = "是否不用指引")]
        public bool IsNoDirect { get; set; }

        /// <summary>
        /// 关联奖励编号
        /// </summary>
        [ProtoMember(42), SourceField(Title = "关联奖励")]
        public int RelatedRewardID { get; set; }

        /// <summary>
        /// 任务不在任务面板显示
        /// </summary>
        [ProtoMember(43), SourceField(Title = "是否不在可接面板隐藏")]
        public bool IsHideInPanel { get; set; }

        /// <summary>
        /// 目标是否必须按顺序完成
        /// </summary>
        [ProtoMember(44), SourceField(Title = "是否必须按顺序完成目标")]
        public bool IsObjectiveInOrder { get; set; }
        #region ISource 成员

        /// <summary>
        /// SourceID is an alias, not a separate value: setting it overwrites QuestID.
        /// </summary>
        public int SourceID
        {
            get { return this.QuestID; }
            set { this.QuestID = value; }
        }

        public string SourceName
        {
            get { return this.Name; }
        }

        #endregion

        #region ILanguage Members
        /// <summary>
        /// Fills objective texts and then drama texts. Both walk the current lists by index, so
        /// call it after the lists are loaded and again if their order changes.
        /// </summary>
        public void Initialize()
        {
            LoadObjectiveText();
            LoadDramaText();
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            // TranslateHelper holds the text under key "D" for this quest. Each text property
            // below uses its own key, and the numbered keys for objectives and dramas differ from
            // these keys by their index suffix.
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }

        /// <summary>
        /// 导读
        /// </summary>
        public string Brief
        {
            get { return TranslateHelper.LoadText(this, "B"); }
            set { TranslateHelper.SaveText(this, "B", value); }
        }

        /// <summary>
        /// 任务接受文本
        /// </summary>
        public string AcceptText
        {
            get { return TranslateHelper.LoadText(this, "AT"); }
            set { TranslateHelper.SaveText(this, "AT", value); }
        }

        /// <summary>
        /// 任务完成文本
        /// </summary>
        public string CompleteText
        {
            get { return TranslateHelper.LoadText(this, "CT"); }
            set { TranslateHelper.SaveText(this, "CT", value); }
        }

        /// <summary>
        /// 接受任务时候的剧情
        /// </summary>
        public string AcceptDramaText
        {
            get { return TranslateHelper.LoadText(this, "ADT"); }
            set { TranslateHelper.SaveText(this, "ADT", value); }
        }

        /// <summary>
        /// 任务进行中的剧情
        /// </summary>
        public string OnGoingDramaText
        {
            get { return TranslateHelper.LoadText(this, "OGDT"); }
            set { TranslateHelper.SaveText(this, "OGDT", value); }
        }

        /// <summary>
        /// 完成任务时候的剧情
        /// </summary>
        public string CompleteDramaText
        {
            get { return TranslateHelper.LoadText(this, "CDT"); }
            set { TranslateHelper.SaveText(this, "CDT", value); }
        }

        /// <summary>
        /// 收集道具评论
        /// </summary>
        public string ItemCollectText
        {
            get { return TranslateHelper.LoadText(this, "ICT"); }
            set { TranslateHelper.SaveText(this, "ICT", value); }
        }

        /// <summary>
        /// 加载子项目翻译文本
        /// </summary>
        public void LoadObjectiveText()
        {
            // Each objective gets five texts keyed by its index; for i = 2 the keys are "O2",
            // "OCT2", "OCB2", "ONTT2" and "ONTC2". The text is tied to the position, so moving an
            // objective in the list without saving again attaches a different objective's text to
            // it.
            for (int i = 0; i < this.ObjectiveList.Count; i++)
            {
                this.ObjectiveList[i].Text = TranslateHelper.LoadText(this, "O" + i);

                this.ObjectiveList[i].ObjectiveCompleteText = TranslateHelper.LoadText(this, "OCT" + i);

                this.ObjectiveList[i].ObjectiveCompleteBrief = TranslateHelper.LoadText(this, "OCB" + i);

                this.ObjectiveList[i].ObjectiveNPCTalkTitle = TranslateHelper.LoadText(this, "ONTT" + i);

                this.ObjectiveList[i].ObjectiveNPCTalkContent = TranslateHelper.LoadText(this, "ONTC" + i);
            }
        }

        /// <summary>
        /// 保存子目标翻译数据
        /// </summary>
        public void SaveObjectiveText()
        {
            // Writes under exactly the keys LoadObjectiveText reads, so the two must change
            // together.
            for (int i = 0; i < this.ObjectiveList.Count; i++)
            {
                TranslateHelper.SaveText(this, "O" + i, this.ObjectiveList[i].Text);

                TranslateHelper.SaveText(this, "OCT" + i, this.ObjectiveList[i].ObjectiveCompleteText);

                TranslateHelper.SaveText(this, "OCB" + i, this.ObjectiveList[i].ObjectiveCompleteBrief);

                TranslateHelper.SaveText(this, "ONTT" + i, this.ObjectiveList[i].ObjectiveNPCTalkTitle);

                TranslateHelper.SaveText(this, "ONTC" + i, this.ObjectiveList[i].ObjectiveNPCTalkContent);
            }
        }

        /// <summary>
        /// 加载直接对话的翻译文本
        /// </summary>
        public void LoadDramaText()
        {
            // Accept steps use "DT" plus the index and complete steps use "CDT" plus the index.
            // The digit keeps "CDT0" apart from the plain "CDT" key of CompleteDramaText.
            for (int i = 0; i < this.AcceptDramaList.Count; i++)
            {
                this.AcceptDramaList[i].Text = TranslateHelper.LoadText(this, "DT" + i);
            }

            for (int i = 0; i < this.CompleteDramaList.Count; i++)
            {
                this.CompleteDramaList[i].Text = TranslateHelper.LoadText(this, "CDT" + i);
            }


            // The outer index i walks the configs and the inner index j walks each config's steps.
            for (int i = 0; i < this.ObjectiveDramaConfigList.Count; i++)
            {
                var cfg = this.ObjectiveDramaConfigList[i];

                // Each config must have a DramaList: unlike the lists built in this class's
                // constructor, ObjectiveDramaConfig leaves it unset until Deserialize fills it.
                for (int j = 0; j < cfg.DramaList.Count; j++)
                {
                    // The keys carry both indexes with separators: config 1, step 11 gives
                    // "ODC_1_11" and config 11, step 1 gives "ODC_11_1". A plain concatenation
                    // would merge both into "ODC111".
                    cfg.DramaList[j].Text = TranslateHelper.LoadText(this, string.Format("ODC_{0}_{1}", i, j));
                }
            }
        }

        /// <summary>
        /// 保存直接对话翻译文本
        /// </summary>
        public void SaveDramaText()
        {
            // Mirrors LoadDramaText with the same key scheme, so a key change in one must be
            // repeated in the other.
            for (int i = 0; i < this.AcceptDramaList.Count; i++)
            {
                TranslateHelper.SaveText(this, "DT" + i, this.AcceptDramaList[i].Text);
            }

            for (int i = 0; i < this.CompleteDramaList.Count; i++)
            {
                TranslateHelper.SaveText(this, "CDT" + i, this.CompleteDramaList[i].Text);
            }

            for (int i = 0; i < this.ObjectiveDramaConfigList.Count; i++)
            {
                var cfg = this.ObjectiveDramaConfigList[i];

                for (int j = 0; j < cfg.DramaList.Count; j++)
                {
                    TranslateHelper.SaveText(this, string.Format("ODC_{0}_{1}", i, j), cfg.DramaList[j].Text);
                }
            }
        }

        #endregion

        /// <summary>
        /// 获取任务链中的根任务
        /// </summary>
        public QuestSource RootQuest
        {
            // Looked up in SourceCache by RootQuestID on each read; nothing is cached here.
            get { return SourceCache<QuestSource>.GetSource(this.RootQuestID); }
        }

        /// <summary>
        /// 任务所属小镇ID
        /// </summary>
        public int NPCTownID
        {
            get
            {
                // The giver NPC takes precedence over the hand-in NPC. Example: FromNPCID 0 and
                // CompleteNPCID 15 give the town of NPC 15, and 0 is returned when neither ID is
                // positive.
                if (FromNPCID > 0)
                {
                    return SourceCache<NPCSource>.GetSource(FromNPCID).TownID;
                }
                else if (CompleteNPCID > 0)
                {
                    return SourceCache<NPCSource>.GetSource(CompleteNPCID).TownID;
                }

                return 0;
            }
        }
        /// <summary>
        /// NPC 所属区域ID
        /// </summary>
        public int NPCZoneID
        {
            get
            {
                // Same precedence as NPCTownID, reading the NPC's ZoneID instead.
                if (FromNPCID > 0)
                {
                    return SourceCache<NPCSource>.GetSource(FromNPCID).ZoneID;
                }
                else if (CompleteNPCID > 0)
                {
                    return SourceCache<NPCSource>.GetSource(CompleteNPCID).ZoneID;
                }

                return 0;
            }
        }

        /// <summary>
        /// 任务所属区域城就是接任务的NPC所属区域或者完成任务NPC所属区域
        /// </summary>
        public string ZoneName
        {
            get
            {
                // An NPCZoneID of 0 still goes through the lookup. When the lookup yields null,
                // the translated text for key "Msg_WZQY" is returned in place of a zone name.
                ZoneSource zone = SourceCache<ZoneSource>.GetSource(NPCZoneID);
                return zone == null ? TranslationHelper.Translate("Msg_WZQY") : zone.Name;
            }
        }

        /// <summary>
        /// 任务开始日期
        /// </summary>
        [ProtoMember(45), SourceField(Title = "开始日期")]
        public string StartDateStr { get; set; }

        public DateTime StartDate
        {
            get
            {
                DateTime result;
                try
                {
                    // An empty or null string gives DateTime.MinValue, which stands for no start
                    // date. Text that DateTime.Parse rejects also ends up there through the catch.
                    // Parsing follows the current culture's date format.
                    result = !string.IsNullOrEmpty(this.StartDateStr) ? DateTime.Parse(this.StartDateStr) : DateTime.MinValue;
                }
                catch
                {
                    result = DateTime.MinValue;
                }
                return result;
            }
        }

        /// <summary>
        /// The NPCs the quest is handed in to.
        /// </summary>
        public List<int> DestNPCIDList
        {
            // Builds a new one-item list on each read, holding CompleteNPCID even when it is 0, so
            // changes to the returned list are not kept.
            get { return new List<int> { CompleteNPCID }; }
        }

        /// <summary>
        /// This property and those after it have no ProtoMember attribute, so protobuf
        /// serialization leaves them out.
        /// </summary>
        public bool DailyAllowAcceptAnyTime { get; set; }
        public int TriggerTargetQuestID { get; set; }
        /// <summary>
        /// The NPC flashes when the quest becomes available.
        /// </summary>
        public bool ActiveNPC { get; set; }
        /// <summary>
        /// While held, followers keep their forced lines.
        /// </summary>
        public bool ForceExpression { get; set; }
    }
}
