/*
 * Defines a special activity: its name, objectives, reward groups, effects, and flags for
 * repeating, display, automatic rewards and carnival membership. After loading, Initialize sorts
 * the effects by Order and fills each objective's Text from TranslateHelper. SaveObjectiveText
 * writes that text back under the same index-based keys. GetGroup picks the reward group matching
 * a group number, and Brief and Description are stored through TranslateHelper rather than as
 * members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 系统活动
    /// </summary>
    [ProtoContract]
    public class SpecialActivitySource : ILanguage, ISource
    {
        public SpecialActivitySource()
        {
            // All four lists start empty, so Initialize can sort EffectList and walk ObjectiveList
            // on an instance that was never filled.
            TextList = new List<TagText>();
            ObjectiveList = new List<Objective>();
            GroupList = new List<SpecialActivityGroup>();
            EffectList = new List<GameEffect>();
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title="版本号")]
        public int SourceVersion { set; get; }

        /// <summary>
        /// 服务器活动编号
        /// </summary>
        [ProtoMember(2)]
        [SourceField(Title="服务器活动编号")]
        public int SpecialActivityID { get; set; }

        /// <summary>
        /// 服务器活动名称
        /// </summary>
        [ProtoMember(3)]
        [SourceField(Title="服务器活动名称")]
        public string Name { get; set; }

        /// <summary>
        /// 文字列表
        /// </summary>
        [ProtoMember(4)]
        [SourceField(Title="文字列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(TagText))]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 活动目标
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title="活动目标", SerializeType=SerializeType.ISourceEntityList, Type=typeof(Objective))]
        public List<Objective> ObjectiveList { get; set; }

        /// <summary>
        /// 组设置
        /// </summary>
        [ProtoMember(6)]
        [SourceField(Order=5, Title="组设置", SerializeType=SerializeType.ISourceEntityList, Type=typeof(SpecialActivityGroup))]
        public List<SpecialActivityGroup> GroupList { get; set; }

        /// <summary>
        /// 效果列表
        /// </summary>
        [ProtoMember(7)]
        [SourceField(Title="效果列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(GameEffect))]
        public List<GameEffect> EffectList { get; set; }

        /// <summary>
        /// 是否可重复
        /// </summary>
        [ProtoMember(8)]
        [SourceField(Title="是否可重复")]
        public bool IsRepeatable
        {
            get;
            set;
        }

        /// <summary>
        /// 最大奖励人数
        /// </summary>
        [ProtoMember(9)]
        [SourceField(Title="最大奖励人数")]
        public int MaxRewardNumber
        {
            get;
            set;
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        [ProtoMember(10)]
        [SourceField(Title="是否显示")]
        public bool IsDisplay
        {
            get;
            set;
        }

        /// <summary>
        /// 服务器活动类别
        /// </summary>
        [ProtoMember(11)]
        [SourceField(Title="服务器活动类别")]
        public SpecialActivityType Type
        {
            get;
            set;
        }

        /// <summary>
        /// 是否自动发放奖励
        /// </summary>
        [ProtoMember(12)]
        [SourceField(Title="是否自动发放奖励")]
        public bool AutoReward
        {
            get;
            set;
        }

        /// <summary>
        /// 图标
        /// </summary>
        [SourceField(Title="图标")]
        [ProtoMember(13)]
        public string Icon
        {
            get;
            set;
        }

        /// <summary>
        /// 是否为嘉年华活动
        /// </summary>
        [ProtoMember(14)]
        [SourceField(Title="是否为嘉年华活动")]
        public bool IsFromCollection
        {
            get;
            set;
        }

        #region ISource

        public int SourceID
        {
            get { return SpecialActivityID; }
            // SourceID and SpecialActivityID are the same value; writing either changes both.
            set { SpecialActivityID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
            // OrderBy is stable, so effects with equal Order keep their listed order. The sorted
            // result replaces the list with a new List instance.
            EffectList = EffectList.OrderBy(e => e.Order).ToList();
            // Objective text is loaded after sorting the effects, and each objective's Text is
            // filled by its position in ObjectiveList.
            LoadOjbectiveText();
        }
        #endregion

        public SpecialActivityGroup GetGroup(int group)
        {
            // List.Find returns the first group whose Group matches, or null when none does. With
            // two entries both numbered 2, the earlier one wins.
            return GroupList.Find(s => s.Group == group);
        }

        #region 语言

        public string Brief
        {
            // Brief is kept under key "B" and Description under "D", apart from the "O" keys used
            // for objectives.
            set { TranslateHelper.SaveText(this, "B", value); }
            get { return TranslateHelper.LoadText(this, "B"); }
        }

        public string Description
        {
            set { TranslateHelper.SaveText(this, "D", value); }
            get { return TranslateHelper.LoadText(this, "D"); }
        }

        /// <summary>
        /// 加载目标语言
        /// </summary>
        public void LoadOjbectiveText()
        {
            for (int i = 0; i < ObjectiveList.Count; i++)
            {
                // Keys are built from the index, so objective 0 uses "O0" and objective 2 uses
                // "O2". Reordering or inserting objectives shifts which saved text each one gets.
                ObjectiveList[i].Text = TranslateHelper.LoadText(this, "O" + i);
            }
        }

        public void SaveObjectiveText()
        {
            for (int i = 0; i < ObjectiveList.Count; i++)
            {
                // Uses the same "O" plus index keys as LoadOjbectiveText, so text saved here is
                // read back by position on the next Initialize.
                TranslateHelper.SaveText(this, "O" + i, ObjectiveList[i].Text);
            }
        }

        #endregion
    }
}
