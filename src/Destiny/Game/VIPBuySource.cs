/*
 * Describes one diamond purchase option as a config record with price and diamond amounts, a
 * charge number, a first-purchase doubling flag and localized text. Fields travel by protobuf
 * member number and carry SourceField titles for editing. The record exposes its key and name
 * through the SourceID and SourceName pair.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    [ProtoContract]
    public class VIPBuySource : ILanguage, ISource
    {
        public VIPBuySource()
        {
            TextList = new List<TagText>();
        }

        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [SourceField(Title = "购买钻石编号")]
        [ProtoMember(2)]
        public int VIPBuyID { get; set; }

        [SourceField(Title = "购买钻石名")]
        [ProtoMember(3)]
        public string Name { get; set; }

        [SourceField(Title = "花费现金")]
        [ProtoMember(5)]
        public float Cash { get; set; }

        [SourceField(Title = "获得钻石")]
        [ProtoMember(7)]
        public int GainRMB { get; set; }

        [SourceField(Title = "图标")]
        [ProtoMember(8)]
        public string Icon { get; set; }

        [SourceField(Title = "商品购买编号")]
        [ProtoMember(9)]
        public int ChargeID { get; set; }

        [SourceField(Title = "是否有首冲双倍")]
        [ProtoMember(10)]
        public bool IsFirstBuyDouble { get; set; }

        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        [ProtoMember(11)]
        public List<TagText> TextList { get; set; }

        [SourceField(Title = "重复购买附送")]
        [ProtoMember(12)]
        public int ExtraRMB { get; set; }

        #region 获取数据源方法

        /// <summary>
        /// SourceID is an alias over VIPBuyID, so setting either one changes the same stored value.
        /// </summary>
        public int SourceID
        {
            get { return VIPBuyID; }
            set { VIPBuyID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        public void Initialize()
        {

        }

        public string Description
        {
            // Description keeps no field of its own; it reads and writes the "D" entry for this
            // record through TranslateHelper.
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }
    }
}
