/*
 * Defines the protobuf records for reputation. ReputationSource is the configuration entry keyed
 * by ReputationID. Reputation holds a level and experience tied to that entry by ID, and
 * ReputationRewardHistory lists level numbers recorded against a reputation ID. ReputationSource
 * keeps ReputationReward entries, each a level plus a list of ItemReward, and a reward nests its
 * items' own '^' text inside '*' and '$' separators so the whole list fits in one string.
 * Reputation reads its configuration on demand from SourceCache<ReputationSource> rather than
 * keeping a reference, so it reflects whatever is cached at the moment of access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Destiny.Core;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{




    [ProtoContract]
    public class ReputationSource : ILanguage, ISource
    {
        #region 构造函数
        /// <summary>
        /// The text, reward and redirection lists are created empty so a new configuration entry
        /// can be enumerated or filled without null checks.
        /// </summary>
        public ReputationSource()
        {
            TextList = new List<TagText>();
            ReputationRewardList = new List<ReputationReward>();
            FromList = new List<Redirection>();
        }
        #endregion

        #region [Property]SourceVersion
        /// <summary>
        /// 资源版本号
        /// </summary>
        [SourceField(Title = "版本号")]

        [ProtoMember(1)]
        public int SourceVersion { get; set; }
        #endregion

        #region [Property]ReputationID
        /// <summary>
        /// 物品编号
        /// </summary>
        [SourceField(Title = "物品编号")]
        [ProtoMember(2)]
        public int ReputationID { get; set; }
        #endregion 

        #region [Property]Name
        /// <summary>
        /// 物品名称
        /// </summary>
        [SourceField(Title = "物品名称")]
        [ProtoMember(3)]
        public string Name { get; set; }
        #endregion

        #region 文字列表
        /// <summary>
        /// 文字列表
        /// </summary>
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }
        #endregion

        #region [Property]Icon
        /// <summary>
        /// 图标
        /// </summary>
        [SourceField(Title = "图标")]
        [ProtoMember(5)]
        public string Icon { get; set; }
        #endregion

        #region [Property]Order
        /// <summary>
        /// 顺序
        /// </summary>
        [SourceField(Title = "顺序")]
        [ProtoMember(6)]
        public int Order { get; set; }
        #endregion

        #region [Property]MaxLevel
        /// <summary>
        /// 最高等级
        /// </summary>
        [SourceField(Title = "最高等级")]
        [ProtoMember(7)]
        public int MaxLevel { get; set; }
        #endregion

        #region 等级奖励
        /// <summary>
        /// 等级奖励
        /// </summary>
        [SourceField(Title = "等级奖励", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ReputationReward))]
        [ProtoMember(8)]
        public List<ReputationReward> ReputationRewardList { get; set; }
        #endregion

        #region [Property]ExpTableID
        /// <summary>
        /// 经验表ID
        /// </summary>
        [SourceField(Title = "经验表ID")]
        [ProtoMember(9)]
        public int ExpTableID { get; set; }
        #endregion

        #region [Property]CrownUnlockLevel
        /// <summary>
        /// 徽标解锁等级
        /// </summary>
        [SourceField(Title = "徽章解锁等级")]
        [ProtoMember(10)]
        public int CrownUnlockLevel { get; set; }
        #endregion

        #region [Property]DisplayCampaignID
        /// <summary>
        /// 显示声望的战役ID
        /// </summary>
        [SourceField(Title = "完成指定战役后显示")]
        [ProtoMember(11)]
        public int DisplayCampaignID { get; set; }
        #endregion

        #region [Property]FromList
        /// <summary>
        /// 来源
        /// </summary>
        [SourceField(Title = "来源", SerializeType = SerializeType.ISourceEntityList, Type = typeof(Redirection))]
        [ProtoMember(12)]
        public List<Redirection> FromList { get; set; }
        #endregion

        #region ISourceLink 成员

        /// <summary>
        /// SourceID and ReputationID are the same stored value, so writing one changes the other.
        /// </summary>
        public int SourceID
        {
            get
            {
                return ReputationID;
            }
            set
            {
                ReputationID = value;
            }
        }


        /// <summary>
        /// This is a read-only mirror of Name; renaming goes through Name itself.
        /// </summary>
        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        #region ISource 成员
        public void Initialize() { }
        #endregion

        #region Description
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get
            {
                // The description text is fetched through TranslateHelper under the tag "D" and
                // saved back the same way. It has no ProtoMember of its own.
                return TranslateHelper.LoadText(this, "D");
            }
            set
            {
                TranslateHelper.SaveText(this, "D", value);
            }
        }
        #endregion

    }


    /// <summary>
    /// Ties one level number to the list of ItemReward entries for it. ReputationSource keeps these
    /// entries in ReputationRewardList.
    /// </summary>
    [ProtoContract]
    public class ReputationReward : ISourceEntity
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReputationReward()
        {
            // RewardList starts empty so that Serialize can enumerate it on a new object.
            RewardList = new List<ItemReward>();
        }
        #endregion

        #region [Property]Level
        /// <summary>
        /// 等级
        /// </summary>
        [ProtoMember(1)]
        public int Level { get; set; }
        #endregion

        #region [Property]RewardList
        /// <summary>
        /// 奖励列表
        /// </summary>
        [ProtoMember(2)]
        public List<ItemReward> RewardList { get; set; }
        #endregion

        #region 序列化
        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // Produces Level, then '$', then each reward's text followed by '*', then a closing
            // '$'. For Level 3 with rewards "101^5^0^0" and "102^1^0^0" the result is
            // "3$101^5^0^0*102^1^0^0*$". Each item's own '^' separators sit inside the '*' pieces,
            // so the three separator characters must stay distinct.
            StringBuilder sb = new StringBuilder();
            sb.Append(Level).Append("$");
            foreach (var d in RewardList)
            {
                sb.Append(d.Serialize()).Append("*");
            }
            sb.Append("$");
            return sb.ToString();
        }
        #endregion

        #region 反序列化
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="data"></param>
        public void Deserialize(string data)
        {
            // Splits on '$' first, so slot 0 is the level and slot 1 is the whole reward list.
            // That list is then split on '*', and SerializationHelper turns each piece into an
            // ItemReward. The result replaces RewardList instead of being appended to it.
            var values = data.SplitTrim("$");
            Level = values.GetInt(0, 0);
            RewardList = SerializationHelper
                .DeserializeEntityList<ItemReward>(
                values.Get(1).SplitTrim("*").ToList()
                );
        }
        #endregion
    }


    /// <summary>
    /// Holds the current Level and Exp for one reputation ID. The static configuration is reached
    /// only through Data, by that ID.
    /// </summary>
    [ProtoContract]
    public class Reputation : IExpUser
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Reputation() { }
        #endregion


        #region [Property]ReputationID
        /// <summary>
        /// 声望编号
        /// </summary>
        [ProtoMember(1)]
        public int ReputationID { get; set; }
        #endregion

        #region [Property]Level
        /// <summary>
        /// 等级
        /// </summary>
        [ProtoMember(2)]
        public int Level { get; set; }
        #endregion

        #region [Property]Exp
        /// <summary>
        /// 声望经验
        /// </summary>
        [ProtoMember(3)]
        public int Exp { get; set; }
        #endregion


        #region Data
        /// <summary>
        /// 存储数据
        /// </summary>
        public ReputationSource Data
        {
            get
            {
                // The source is looked up in SourceCache<ReputationSource> on every read, so this
                // is null whenever no source with this ReputationID is cached.
                return SourceCache<ReputationSource>.GetSource(ReputationID);
            }
        }
        #endregion

        #region [Property]MaxLevel
        /// <summary>
        /// 最大等级
        /// </summary>
        public int MaxLevel
        {
            get
            {
                // Returns -1 when the configuration cannot be found, so a negative result means
                // the configuration is missing, not a real cap. Data is looked up twice on the
                // success path.
                return Data != null ? Data.MaxLevel : -1;
            }
        }
        #endregion
    }


    /// <summary>
    /// Records, per reputation ID, a list of level numbers. LevelList starts empty, and duplicate
    /// levels are not filtered here.
    /// </summary>
    [ProtoContract]
    public class ReputationRewardHistory
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReputationRewardHistory()
        {
            LevelList = new List<int>();
        }

        /// <summary>
        /// 声望编号
        /// </summary>
        [ProtoMember(1)]
        public int ReputationID { get; set; }

        /// <summary>
        /// 领取记录
        /// </summary>
        [ProtoMember(2)]
        public List<int> LevelList { get; set; }
    }

}
