/*
 * Describes a shop as a protobuf contract: what it sells, who may open it, and how and when its
 * stock refreshes. Initialize fills each dialog entry's text from TranslateHelper under the keys
 * "D0", "D1" and so on by list position, and SaveDialogList writes them back under the same keys,
 * so both depend on DialogList order. EnableRefresh combines RefreshType with the matching
 * schedule field to decide whether refreshing applies.
 */
namespace Destiny.Game
{
    // begin ProtoBuf

    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Destiny.Framework;
    using ProtoBuf;

    [ProtoContract]
    public class ShopSource : ILanguage, ISource
    {
        public ShopSource()
        {
            // Every list starts empty, so Initialize and EnableRefresh can read Count right after
            // construction.
            TextList = new List<TagText>();
            SaleList = new List<ShopItem>();
            RefreshTimeList = new List<int>();
            DialogList = new List<ShopDialog>();
            RefreshCostValueList = new List<Int32>();
        }

        [ProtoMember(1), SourceField(Title = "版本号")]
        public Int32 SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "商店编号")]
        public Int32 ShopID { get; set; }

        [ProtoMember(3), SourceField(Title = "商店名称")]
        public String Name { get; set; }

        [ProtoMember(4), SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5), SourceField(Title = "需要玩家等级")]
        public Int32 RequireLevel { get; set; }

        [ProtoMember(6), SourceField(Title = "需要VIP等级")]
        public Int32 RequireVIPLevel { get; set; }

        [ProtoMember(7), SourceField(Title = "商品列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ShopItem))]
        public List<ShopItem> SaleList { get; set; }

        [ProtoMember(8), SourceField(Title = "显示类型")]
        public ShopDisplayType DisplayType { get; set; }

        [ProtoMember(9), SourceField(Title = "刷新系数")]
        public Double RefreshFactor { get; set; }

        [ProtoMember(10), SourceField(Title = "刷新类型")]
        public ShopRefreshType RefreshType { get; set; }

        [ProtoMember(11), SourceField(Title = "刷新货币类型")]
        public GameValueType RefreshCostType { get; set; }

        [ProtoMember(12), SourceField(Title = "刷新价格")]
        public List<Int32> RefreshCostValueList { get; set; }

        [ProtoMember(13), SourceField(Title = "刷新间隔", Note = "单位：分")]
        public Int32 RefreshInterval { get; set; }

        [ProtoMember(14), SourceField(Title = "起始时间")]
        public Int32 StartTime { get; set; }

        [ProtoMember(15), SourceField(Title = "结束时间")]
        public Int32 EndTime { get; set; }

        [ProtoMember(16), SourceField(Title = "持续时间")]
        public Int32 Duration { get; set; }

        [ProtoMember(17), SourceField(Title = "刷新时间点")]
        public List<int> RefreshTimeList { get; set; }

        [ProtoMember(18), SourceField(Title = "图标")]
        public String Icon { get; set; }

        [ProtoMember(19), SourceField(Title = "对话列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ShopDialog))]
        public List<ShopDialog> DialogList { get; set; }

        [ProtoMember(20), SourceField(Title = "商品数量")]
        public int SaleNumber { get; set; }

        [ProtoMember(21), SourceField(Title = "商店类型")]
        public ShopType Type { get; set; }

        [ProtoMember(22), SourceField(Title = "解锁任务")]
        public int UnlockQuestID { get; set; }

        [ProtoMember(23), SourceField(Title = "刷新次数")]
        public int RefreshTimes { get; set; }

        #region ISource Members
        public Int32 SourceID { get { return ShopID; } set { ShopID = value; } }
        public String SourceName { get { return Name; } }
        #endregion

        #region ILanguage Methods
        public void Initialize()
        {
            // Needs DialogList to be filled first, as after deserialization; on a freshly
            // constructed object the list is empty and nothing is loaded.
            LoadDialogList();
        }
        #endregion

        public bool EnableRefresh
        {
            // && binds before ||, so this is true for Exactly with at least one refresh time, or
            // for Interval with RefreshInterval above 0; Interval with RefreshInterval 0, or any
            // other RefreshType, gives false.
            get { return RefreshType == ShopRefreshType.Exactly && RefreshTimeList.Count > 0 || RefreshType == ShopRefreshType.Interval && RefreshInterval > 0; }
        }

        public string Description
        {
            get
            {
                // Uses the bare key "D"; the dialog keys always carry an index after it, as in
                // "D0", so they are different keys.
                return TranslateHelper.LoadText(this, "D");
            }
            set
            {
                TranslateHelper.SaveText(this, "D", value);
            }
        }

        public void LoadDialogList()
        {
            for (int i = 0; i < this.DialogList.Count; ++i)
            {
                // The key is "D" plus the list index: the entry at index 2 reads "D2", so
                // inserting or removing an entry shifts which text every later entry receives.
                DialogList[i].Dialog = TranslateHelper.LoadText(this, "D" + i);
            }
        }

        public void SaveDialogList()
        {
            for (int i = 0; i < this.DialogList.Count; ++i)
            {
                // Writes under the same index keys LoadDialogList reads, so saving and then
                // loading with the list in the same order returns the same texts.
                TranslateHelper.SaveText(this, "D" + i, DialogList[i].Dialog);
            }
        }
    }
    // end ProtoBuf
}
