/*
 * Defines the protobuf-serialized game configuration records for NPCs, notices, novice-guide
 * nodes, story data, one-time cash gift shops and online rewards, plus small entry types that also
 * round-trip through a caret-delimited string via Serialize and Deserialize. Every top-level
 * record maps SourceID and SourceName onto its own ID and Name members and exposes an Initialize
 * hook. Localized text is not held in fields but read and written through TranslateHelper, keyed
 * by the record plus a short suffix. Links to other records (mob, item) are resolved on demand
 * through SourceCache by ID, and NoviceSource carries static helpers that gather translatable
 * strings from enabled nodes and write translations back into the cached records.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    [ProtoContract]
    public class NPCSource : ILanguage, ISource
    {
        /// <summary>
        /// Lists are created up front so the index loops in the Load/Save text methods and any
        /// caller can iterate a fresh NPC without null checks. ScaleRadio 1 and Rotation 135 are
        /// the defaults an NPC gets when the data does not override them.
        /// </summary>
        public NPCSource()
        {
            MobSoundList = new List<MobSound>();
            TextList = new List<TagText>();
            ScaleRadio = 1f;
            Rotation = 135f;
            StartDramaList = new List<AreaNPCDrama>();
            EndDramaList = new List<AreaNPCDrama>();
            NormalTalkList = new List<NPCNormalTalk>();
        }

        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "物种编号")]
        public int NPCID { get; set; }

        [ProtoMember(3), SourceField(Title = "物种名称")]
        public string Name { get; set; }

        /// <summary>
        /// Key used by Mob to fetch the MobSource from SourceCache, and through it the skeletal
        /// Model.
        /// </summary>
        [ProtoMember(4), SourceField(Title = "物种编号")]
        public int MobID { get; set; }

        [ProtoMember(5), SourceField(Title = "文字列表", Type = typeof(TagText), SerializeType = SerializeType.ISourceEntityList)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(6), SourceField(Title = "语音配置", Type = typeof(MobSound), SerializeType = SerializeType.ISourceEntityList)]
        public List<MobSound> MobSoundList { get; set; }

        [ProtoMember(7), SourceField(Title = "类型")]
        public NPCType Type { get; set; }

        [ProtoMember(8), SourceField(Title = "前端标识")]
        public string TagName { get; set; }

        [ProtoMember(10), SourceField(Title = "所属小镇")]
        public int TownID { get; set; }

        [ProtoMember(11), SourceField(Title = "所属区域")]
        public int ZoneID { get; set; }

        [ProtoMember(12), SourceField(Title = "完成任务后显示")]
        public int RequireAcceptQuestVisible { get; set; }

        [ProtoMember(13), SourceField(Title = "完成任务后隐藏")]
        public int RequireCompleteQuestHidden { get; set; }

        [ProtoMember(14), SourceField(Title = "接到任务后隐藏")]
        public int RequireAcceptQuestHidden { get; set; }

        /// <summary>
        /// Per the field note, the string holds a quest ID and an objective-group number separated
        /// by a colon; it is kept as raw text and not parsed here.
        /// </summary>
        [ProtoMember(15), SourceField(Title = "完成目标后隐藏", Note = "任务ID:目标组编号")]
        public string RequireCompleteObjectiveHidden { get; set; }

        [ProtoMember(16), SourceField(Title = "区域上大小缩放")]
        public float ScaleRadio { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write this value even when it is 0; without it a rotation
        /// of 0 would be omitted and, on reload, the constructor default of 135 would take its
        /// place.
        /// </summary>
        [ProtoMember(17, IsRequired = true), SourceField(Title = "区域上朝向")]
        public float Rotation { get; set; }

        [ProtoMember(18), SourceField(Title = "接取或完成任务后显示")]
        public int RequireCompleteQuestVisible { get; set; }

        [ProtoMember(19), SourceField(Title = "传送地图")]
        public int TransportZoneID { get; set; }

        [ProtoMember(20), SourceField(Title = "传送位置前端标识")]
        public string TransportTagName { get; set; }

        [ProtoMember(21), SourceField(Title = "对应章节ID")]
        public int CopyChapterID { get; set; }

        [ProtoMember(22), SourceField(Title = "选择框大小修正")]
        public float SelectRangeModify { get; set; }

        [ProtoMember(23), SourceField(Title = "出现时剧情", Type = typeof(AreaNPCDrama), SerializeType = SerializeType.ISourceEntityList)]
        public List<AreaNPCDrama> StartDramaList { get; set; }

        [ProtoMember(24), SourceField(Title = "消失时剧情", Type = typeof(AreaNPCDrama), SerializeType = SerializeType.ISourceEntityList)]
        public List<AreaNPCDrama> EndDramaList { get; set; }

        [ProtoMember(25), SourceField(Title = "传送小镇")]
        public int TransportTownID { get; set; }

        [ProtoMember(26), SourceField(Title = "是否红名显示")]
        public bool IsRedNameShow { get; set; }

        [ProtoMember(27), SourceField(Title = "NPC闲聊", Type = typeof(NPCNormalTalk), SerializeType = SerializeType.ISourceEntityList)]
        public List<NPCNormalTalk> NormalTalkList { get; set; }

        [ProtoMember(28), SourceField(Title = "完成任务目标后出现")]
        public string RequireCompleteQuestObjectiveShow { get; set; }

        [ProtoMember(29), SourceField(Title = "禁用转身")]
        public bool IsNPCTurnDisable { get; set; }

        #region GetSet
        /// <summary>
        /// Alias required by ISource; reading or writing it goes straight to NPCID, so the cache ID
        /// and the NPC ID can never differ.
        /// </summary>
        public int SourceID
        {
            get { return NPCID; }
            set { NPCID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }
        #endregion

        /// <summary>
        /// Fills the Text of each drama and idle-talk entry from the translation store by list
        /// position, so the three lists must already be populated, for example by deserialization,
        /// before this is called.
        /// </summary>
        public void Initialize()
        {
            #region 多语言
            LoadDramaText();
            LoadNormalTalkText();
            #endregion
        }
        /// <summary>
        /// Nothing is stored on the object; each get and set goes to TranslateHelper under suffix
        /// "D" for this record, so the value follows the current language state there.
        /// </summary>
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }

        /// <summary>
        /// Record-level text stored under "NT"; it is separate from the per-entry idle-talk texts,
        /// which use the "NTT" plus index keys.
        /// </summary>
        public string NPCNormalTalk
        {
            get { return TranslateHelper.LoadText(this, "NT"); }
            set { TranslateHelper.SaveText(this, "NT", value); }
        }

        public string DialogText
        {
            get { return TranslateHelper.LoadText(this, "DT"); }
            set { TranslateHelper.SaveText(this, "DT", value); }
        }

        public string FirstTransportText
        {
            get { return TranslateHelper.LoadText(this, "FTT"); }
            set { TranslateHelper.SaveText(this, "FTT", value); }
        }

        public string TransportText
        {
            get { return TranslateHelper.LoadText(this, "TTT"); }
            set { TranslateHelper.SaveText(this, "TTT", value); }
        }

        public string CreateText
        {
            get { return TranslateHelper.LoadText(this, "CNT"); }
            set { TranslateHelper.SaveText(this, "CNT", value); }
        }

        /// <summary>
        /// Keys are prefix plus list index: the third start-drama entry reads "SDT2" and the first
        /// end-drama entry reads "EDT0". Text is therefore bound to position, so reordering or
        /// inserting entries makes them pick up a neighbour's text unless SaveDramaText is run
        /// after the change.
        /// </summary>
        public void LoadDramaText()
        {
            for (int i = 0; i < StartDramaList.Count; i++)
            {
                StartDramaList[i].Text = TranslateHelper.LoadText(this, "SDT" + i);
            }
            for (int i = 0; i < EndDramaList.Count; i++)
            {
                EndDramaList[i].Text =TranslateHelper.LoadText(this, "EDT" + i);
            }
        }
        /// <summary>
        /// Mirror of LoadDramaText with the same "SDT"/"EDT" plus index keys; it must be called
        /// after editing drama text, because the Text property on the entries is not written
        /// anywhere else.
        /// </summary>
        public void SaveDramaText()
        {
            for (int i = 0; i < StartDramaList.Count; i++)
            {
                TranslateHelper.SaveText(this, "SDT" + i, StartDramaList[i].Text);
            }
            for (int i = 0; i < EndDramaList.Count; i++)
            {
                TranslateHelper.SaveText(this, "EDT" + i, EndDramaList[i].Text);
            }
        }

        /// <summary>
        /// Same positional scheme as the drama text: entry i of NormalTalkList reads key "NTT" + i,
        /// for example "NTT0" for the first.
        /// </summary>
        public void LoadNormalTalkText()
        {
            for (int i = 0; i < NormalTalkList.Count; i++)
            {
                NormalTalkList[i].Text = TranslateHelper.LoadText(this, "NTT" + i);
            }
        }
        /// <summary>
        /// Writes each entry's Text back under "NTT" + index; entry order at save time defines
        /// which key each text lands under.
        /// </summary>
        public void SaveNormalTalkText()
        {
            for (int i = 0; i < NormalTalkList.Count; i++)
            {
                TranslateHelper.SaveText(this, "NTT" + i, NormalTalkList[i].Text);
            }
        }

        /// <summary>
        /// 返回物种源的骨骼模型资源源信息
        /// </summary>
        public MobModelSource Model
        {
            get
            {
                // Returns null rather than throwing when MobID does not resolve to a cached
                // MobSource.
                return Mob != null ? Mob.Model : null;
            }
        }

        public MobSource Mob
        {
            get
            {
                // Resolved on every access rather than stored, so it reflects the cache contents
                // at the time of the call and returns whatever SourceCache yields for an unknown
                // ID.
                return SourceCache<MobSource>.GetSource(MobID);
            }
        }

        /// <summary>
        /// The NPC stands as the zone's boss.
        /// </summary>
        public bool IsShowAsBoss { get; set; }
    }

    /// <summary>
    /// One idle-talk line of an NPC: QuestID and Type are persisted both by protobuf and by the
    /// caret string format, while Text comes from the owning NPCSource's translation keys.
    /// </summary>
    [ProtoContract]
    public class NPCNormalTalk : ISourceEntity
    {
        public NPCNormalTalk()
        {

        }

        [ProtoMember(1)]
        public string QuestID { get; set; }

        [ProtoMember(2)]
        public NPCNormalQuestType Type { get; set; }



        /// <summary>
        /// Not a ProtoMember and not part of Serialize; it is only filled by
        /// NPCSource.LoadNormalTalkText and only persisted by SaveNormalTalkText.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Produces "QuestID^Type^" with the enum as its integer value and a trailing caret, for
        /// example QuestID "1001" and Type value 2 give "1001^2^". A null QuestID appends nothing,
        /// giving "^2^".
        /// </summary>
        public string Serialize()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(this.QuestID).Append("^");
            sb.Append((Int32)this.Type).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// Reads fields by position, 0 for QuestID and 1 for Type, so the order must match
        /// Serialize exactly.
        /// </summary>
        public void Deserialize(string data)
        {
            var strArray = data.SplitTrim("^");
            this.QuestID = strArray.Get<string>(0);
            this.Type = strArray.GetEnum<NPCNormalQuestType>(1);
        }

    }


    [ProtoContract]
    public class NoticeSource : ILanguage, ISource
    {
        /// <summary>
        /// Creates the three lists so a new notice can be edited or iterated without null checks.
        /// </summary>
        public NoticeSource()
        {
            this.TextList = new List<TagText>();
            this.RedirectionList = new List<Redirection>();
            this.HideEventList = new List<NoticeHideEvent>();
        }

        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "特征编号")]
        public int NoticeID { get; set; }

        [ProtoMember(3), SourceField(Title = "特征名称")]
        public string Name { get; set; }

        [ProtoMember(4), SourceField(Title = "文字列表", Type = typeof(TagText), SerializeType = SerializeType.ISourceEntityList)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5), SourceField(Title = "图片路径")]
        public string ImgPath { get; set; }

        /// <summary>
        /// Kept as raw text; StartTime parses it on each read.
        /// </summary>
        [ProtoMember(6), SourceField(Title = "起始时间")]
        public string StartTimeStr { get; set; }

        [ProtoMember(7), SourceField(Title = "结束时间")]
        public string EndTimeStr { get; set; }

        [ProtoMember(8), SourceField(Title = "来源", Type = typeof(Redirection), SerializeType = SerializeType.ISourceEntityList)]
        public List<Redirection> RedirectionList { get; set; }

        [ProtoMember(9), SourceField(Title = "类型")]
        public NoticeType Type { get; set; }

        [ProtoMember(10), SourceField(Title = "隐藏条件", Type = typeof(NoticeHideEvent), SerializeType = SerializeType.ISourceEntityList)]
        public List<NoticeHideEvent> HideEventList { get; set; }


        #region GetSet

        /// <summary>
        /// ISource alias for NoticeID; writing it changes NoticeID.
        /// </summary>
        public int SourceID
        {
            get { return NoticeID; }
            set { NoticeID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }
        public void Initialize()
        {
        }
        /// <summary>
        /// Stored through TranslateHelper under suffix "D" for this notice, not in a field.
        /// </summary>
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }


        /// <summary>
        /// Parses StartTimeStr on every read with DateTime.Parse, which follows the current
        /// culture. An empty, null or unparseable string yields DateTime.MinValue, so callers
        /// cannot tell a missing start time from a malformed one.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                DateTime time;
                try
                {
                    time = !string.IsNullOrEmpty(StartTimeStr) ? DateTime.Parse(StartTimeStr): DateTime.MinValue;
                }
                catch
                {
                    time = DateTime.MinValue;
                }
                return time;
            }
        }

        /// <summary>
        /// Same rules as StartTime: parsed on each read, with DateTime.MinValue for empty or
        /// unparseable text. A missing end time therefore also reads as MinValue, not as an open
        /// end.
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                DateTime time;
                try
                {
                    time = !string.IsNullOrEmpty(EndTimeStr) ? DateTime.Parse(EndTimeStr) : DateTime.MinValue;
                }
                catch
                {
                    time = DateTime.MinValue;
                }
                return time;
            }
        }
    
        #endregion
    }

    /// <summary>
    /// One hide condition of a notice: a condition type plus an integer argument.
    /// </summary>
    [ProtoContract]
    public class NoticeHideEvent : ISourceEntity
    {
        [ProtoMember(1)]
        public NoticeHideType Type { get; set; }

        [ProtoMember(2)]
        public int Value { get; set; }

        /// <summary>
        /// Writes "Type^Value^" with the enum as its integer, for example type value 3 with Value
        /// 10 gives "3^10^".
        /// </summary>
        public string Serialize()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append((Int32)Type).Append("^");
            sb.Append(Value).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// Position 0 is read as the enum and position 1 as the integer, matching the order
        /// Serialize writes.
        /// </summary>
        public void Deserialize(string data)
        {
            var strArray = data.SplitTrim("^");
            Type = strArray.GetEnum<NoticeHideType>(0);
            Value = strArray.GetInt(1);
        }
    }

    /// <summary>
    /// 节点数据源
    /// </summary>
    [ProtoContract]
    public class NoviceSource : ISource
    {
        /// <summary>
        /// Node is created here so Initialize and the static helpers can reach Node.Disable and
        /// Node.StepList on a fresh record.
        /// </summary>
        public NoviceSource()
        {
            this.Node = new NoviceNode();
        }
        [ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        [SourceField(Title = "编号")]
        public int NoviceID { get; set; }

        [ProtoMember(3)]
        [SourceField(Title = "名称")]
        public string Name { get; set; }

        [ProtoMember(4)]
        [SourceField(Title = "数据", Type = typeof(NoviceNode), SerializeType = SerializeType.ISourceEntity)]
        public NoviceNode Node { get; set; }

        #region GetSet
        public int SourceID
        {
            get { return NoviceID; }
            set { NoviceID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        /// <summary>
        /// 获得翻译文本的字典
        /// </summary>
        public static List<string> GetTranslateDic(List<NoviceSource> sourceList)
        {
            // Walks every step and action of each enabled node and collects the strings that need
            // translating. Bubble, TowerBubble and Talk actions contribute Param1, while an
            // ExecuteScript action whose Param1 is exactly "NoviceBubbleAlert" contributes Param2
            // and Param3. The result has no duplicates and keeps first-seen order; each Contains
            // is a linear scan.
            List<string> translateDic = new List<string>();
            for (int i = 0; i < sourceList.Count(); i++)
            {
                NoviceSource nodeSource = sourceList.ElementAt(i);
                // Disabled nodes contribute nothing, so their text never appears in the list and
                // is never translated by SetTranslate either.
                if (nodeSource.Node.Disable)
                {
                    continue;//节点被禁用就忽略
                }
                #region 获取文本
                for (int stepIndex = 0; stepIndex < nodeSource.Node.StepList.Count; stepIndex++)
                {
                    NoviceStep noviceStep = nodeSource.Node.StepList[stepIndex];
                    for (int actionIndex = 0; actionIndex < noviceStep.ActionList.Count; actionIndex++)
                    {
                        NoviceAction action = noviceStep.ActionList[actionIndex];
                        switch (action.Type)
                        {
                            case NoviceActionType.Bubble:
                            case NoviceActionType.TowerBubble:
                            case NoviceActionType.Talk:
                                {
                                    if (!translateDic.Contains(action.Param1))
                                        translateDic.Add(action.Param1);
                                    break;
                                }
                            case NoviceActionType.ExecuteScript:
                                {
                                    // Exact, case-sensitive match; any other script name adds no
                                    // text, even though it uses the same action type.
                                    if (action.Param1 == "NoviceBubbleAlert")
                                    {
                                        if (!translateDic.Contains(action.Param2))
                                            translateDic.Add(action.Param2);
                                        if (!translateDic.Contains(action.Param3))
                                            translateDic.Add(action.Param3);
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                }
                #endregion
            }
            return translateDic;
        }

        /// <summary>
        /// 使用字典设置文本
        /// </summary>
        public static void SetTranslate(Dictionary<string, string> dic)
        {
            List<string> keyNotExistList = new List<string>();
            // Works on the shared cached list and overwrites the action parameters in place, so
            // the translation is visible to every user of the cache. A second call would then look
            // up the already-translated strings as keys.
            List<NoviceSource> sourceList = SourceCache<NoviceSource>.GetSourceList();
            for (int i = 0; i < sourceList.Count(); i++)
            {
                NoviceSource nodeSource = sourceList.ElementAt(i);
                if (nodeSource.Node.Disable)
                {
                    continue;//节点被禁用就忽略
                }
                #region 设置文本
                for (int stepIndex = 0; stepIndex < nodeSource.Node.StepList.Count; stepIndex++)
                {
                    NoviceStep noviceStep = nodeSource.Node.StepList[stepIndex];
                    for (int actionIndex = 0; actionIndex < noviceStep.ActionList.Count; actionIndex++)
                    {
                        NoviceAction action = noviceStep.ActionList[actionIndex];
                        switch (action.Type)
                        {
                            case NoviceActionType.Bubble:
                            case NoviceActionType.TowerBubble:
                            case NoviceActionType.Talk:
                                {
                                    // The same action types and parameters as in GetTranslateDic
                                    // are handled here, so the keys in the dictionary line up with
                                    // the strings collected there. A parameter without a
                                    // translation is left unchanged. Dictionary.ContainsKey throws
                                    // ArgumentNullException when the parameter is null.
                                    if (dic.ContainsKey(action.Param1))
                                    {
                                        action.Param1 = dic[action.Param1];
                                    }
                                    else
                                    {
                                        keyNotExistList.Add(action.Param1);
                                    }
                                    break;
                                }
                            case NoviceActionType.ExecuteScript:
                                {
                                    // Only this script name carries text in Param2 and Param3;
                                    // Param1 is the script name itself and is never replaced.
                                    if (action.Param1 == "NoviceBubbleAlert")
                                    {
                                        if (dic.ContainsKey(action.Param2))
                                        {
                                            action.Param2 = dic[action.Param2];
                                        }
                                        else
                                        {
                                            keyNotExistList.Add(action.Param2);
                                        }
                                        if (dic.ContainsKey(action.Param3))
                                        {
                                            action.Param3 = dic[action.Param3];
                                        }
                                        else
                                        {
                                            keyNotExistList.Add(action.Param3);
                                        }
                                    }
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                }
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Copies the record ID into the node, so NoviceID must be set, for example by
        /// deserialization, before this runs. Changing SourceID afterwards leaves Node.Index stale
        /// until Initialize is called again.
        /// </summary>
        public void Initialize()
        {
            this.Node.Index = this.SourceID;
        }
    }


    /// <summary>
    /// 怀旧端剧情文本
    /// </summary>
    [ProtoContract]
    public class OldStorySource : ISource
    {

        /// <summary>
        /// Lists are created so a record missing any of them in the data still has empty, iterable
        /// collections.
        /// </summary>
        public OldStorySource()
        {
            this.MapList = new List<StoryMap>();
            this.UnitList = new List<StoryUnit>();
            this.ModelList = new List<string>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int StoryID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<StoryMap> MapList { get; set; }

        [ProtoMember(5)]
        public List<StoryUnit> UnitList { get; set; }

        /// <summary>
        /// Plain strings kept in list order; no lookup is done on them here.
        /// </summary>
        [ProtoMember(6)]
        public List<string> ModelList { get; set; }

        #region GetSet
        public int SourceID
        {
            get { return StoryID; }
            set { StoryID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
        }
        #endregion
    }

    [ProtoContract]
    public class StoryMap
    {
        public StoryMap()
        {

        }

        [ProtoMember(1)]
        public int MapID { get; set; }
    }

    [ProtoContract]
    public class StoryUnit
    {
        /// <summary>
        /// Sets explicit defaults: no mob, empty tag rather than null, normal elite type and level
        /// 0. MapID stays at the int default of 0.
        /// </summary>
        public StoryUnit()
        {
            this.MobID = 0;
            this.Tag = string.Empty;
            this.EliteType = UnitEliteType.Normal;
            this.Level = 0;
        }

        [ProtoMember(1)]
        public int MobID { get; set; }
        
        [ProtoMember(2)]
        public string Tag { get; set; }

        [ProtoMember(3)]
        public UnitEliteType EliteType { get; set; }

        [ProtoMember(4)]
        public int Level { get; set; }

        [ProtoMember(5)]
        public int MapID { get; set; }
    }

    [ProtoContract]
    public class OnceRMBGiftSource : ILanguage, ISource
    {
        /// <summary>
        /// Both lists start empty so a shop with no rewards or texts still iterates safely.
        /// </summary>
        public OnceRMBGiftSource()
        {
            TextList = new List<TagText>();
            this.RewardList = new List<ItemReward>();
        }

        /// <summary>
        /// 资源版本号
        /// </summary>
        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        /// <summary>
        /// 商店编号
        /// </summary>
        [ProtoMember(2), SourceField(Title = "商店编号")]
        public int OnceShopID { get; set; }

        /// <summary>
        /// 资源名称
        /// </summary>
        [ProtoMember(3), SourceField(Title = "商店名称")]
        public string Name { get; set; }

        /// <summary>
        /// 显示用的文本
        /// </summary>
        [ProtoMember(4), SourceField(Title = "文字列表", Type = typeof(TagText), SerializeType = SerializeType.ISourceEntityList)]
        public List<TagText> TextList { get; set; }


        /// <summary>
        /// 现金
        /// </summary>
        [ProtoMember(5), SourceField(Title = "现金花费")]
        public float Cash { get; set; }

        /// <summary>
        /// 售卖列表
        /// </summary>
        [ProtoMember(6), SourceField(Title = "售卖列表", Type = typeof(ItemReward), SerializeType = SerializeType.ISourceEntityList)]
        public List<ItemReward> RewardList { get; set; }

        /// <summary>
        /// Integer index stored alongside Cash; it is not resolved to anything within this class.
        /// </summary>
        [ProtoMember(7), SourceField(Title = "商品Index")]
        public int ChargeIndex { get; set; }

        [ProtoMember(14), SourceField(Title = "图标")]
        public string Icon { get; set; }

        /// <summary>
        /// ISource alias for OnceShopID; writing it changes OnceShopID.
        /// </summary>
        public int SourceID
        {
            get { return OnceShopID; }
            set { OnceShopID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Kept in the translation store under "D" for this shop, not as a field.
        /// </summary>
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }
    }

    /// <summary>
    /// 在线奖励配制
    /// </summary>
    [ProtoContract]
    public class OnlineRewardSource : ILanguage, ISource
    {
        /// <summary>
        /// Both lists start empty; a record with no configured rewards keeps an empty RewardList
        /// rather than null.
        /// </summary>
        public OnlineRewardSource()
        {
            this.RewardList = new List<ChanceValueRewardConfig>();
            TextList = new List<TagText>();
        }

        /// <summary>
        /// 资源版本号
        /// </summary>
        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        /// <summary>
        /// 在线奖励ID
        /// </summary>
        [ProtoMember(2), SourceField(Title = "铁匠铺ID")]
        public int OnlineRewardID { get; set; }

        /// <summary>
        /// 铁匠铺名称
        /// </summary>
        [ProtoMember(3), SourceField(Title = "铁匠铺名称")]
        public string Name { get; set; }

        /// <summary>
        /// 文本列表
        /// </summary>
        [ProtoMember(4), SourceField(Title = "文字列表", Type = typeof(TagText), SerializeType = SerializeType.ISourceEntityList)]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 奖励配制列表
        /// </summary>
        [ProtoMember(5), SourceField(Title = "奖品配置", Type = typeof(ChanceValueRewardConfig), SerializeType = SerializeType.ISourceEntityList)]
        public List<ChanceValueRewardConfig> RewardList { get; set; }

        /// <summary>
        /// 在线时间
        /// </summary>
        [ProtoMember(6), SourceField(Title = "在线时间")]
        public int OnlineTime { get; set; }

        /// <summary>
        /// 奖励顺序
        /// </summary>
        [ProtoMember(7), SourceField(Title = "顺序")]
        public int Order { get; set; }

        #region GetSet

        /// <summary>
        /// ISource alias for OnlineRewardID; writing it changes OnlineRewardID.
        /// </summary>
        public int SourceID
        {
            get { return OnlineRewardID; }
            set { OnlineRewardID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
        }
        #endregion
    }


    /// <summary>
    /// One weighted reward entry; Chance is the weight exposed for the IRandom contract, next to
    /// the item, amount and value type.
    /// </summary>
    [ProtoContract]
    public class ChanceValueRewardConfig : IRandom, ISourceEntity
    {
        public ChanceValueRewardConfig()
        {
        }

        /// <summary>
        /// 奖励物品ID
        /// </summary>
        [ProtoMember(1)]
        public int ItemID { get; set; }

        /// <summary>
        /// 奖励数量
        /// </summary>
        [ProtoMember(2)]
        public int Number { get; set; }

        /// <summary>
        /// 数值类型
        /// </summary>
        [ProtoMember(3)]
        public GameValueType ValueType { get; set; }

        /// <summary>
        /// 权重
        /// </summary>
        [ProtoMember(4)]
        public int Chance { get; set; }

        /// <summary>
        /// Looks the item up in SourceCache on each read and returns an empty string, not null,
        /// when ItemID has no cached ItemSource.
        /// </summary>
        public string RewardName
        {
            get
            {
                ItemSource itemSource = SourceCache<ItemSource>.GetSource(this.ItemID);
                return itemSource != null ? itemSource.Name : string.Empty;
            }
        }

        /// <summary>
        /// Writes "ItemID^Number^ValueType^Chance^" with the enum as an integer, for example item
        /// 5, number 10, value type 1 and chance 30 give "5^10^1^30^".
        /// </summary>
        public string Serialize()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(ItemID).Append("^");
            sb.Append(Number).Append("^");
            sb.Append((Int32)ValueType).Append("^");
            sb.Append(Chance).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// Positions 0 to 3 map back to ItemID, Number, ValueType and Chance in the order Serialize
        /// writes them, so reordering either side breaks the round trip.
        /// </summary>
        public void Deserialize(string data)
        {
            var strArray = data.SplitTrim("^");
            ItemID = strArray.GetInt(0);
            Number = strArray.GetInt(1);
            ValueType = strArray.GetEnum<GameValueType>(2);
            Chance = strArray.GetInt(3);
        }
    }

}
