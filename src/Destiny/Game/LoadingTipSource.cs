/*
 * Defines one loading-screen tip: its image, optional hero artwork and fashion, and the campaign
 * and quest that unlock it. It also holds conditions for showing the tip the first time a battle,
 * zone or newly opened system is entered. The tip text is translated content read and written
 * through TranslateHelper under key "TP". Hero and fashion records are fetched from SourceCache on
 * demand.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract]
    public class LoadingTipSource : ILanguage, ISource
    {
        public LoadingTipSource()
        {
            this.TextList = new List<TagText>();
        }

        [ProtoMember(1), SourceField(Title="版本号")]
        public int SourceVersion { get; set; }

        /// <summary>
        /// The SourceField title reads as a battle number, but the value is the tip's own ID and
        /// backs SourceID.
        /// </summary>
        [SourceField(Title="战斗编号"), ProtoMember(2)]
        public int LoadingTipID { get; set; }

        [SourceField(Title="名称"), ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4), SourceField(Title="文本", SerializeType=SerializeType.ISourceEntityList, Type=typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [SourceField(Title="解锁战役"), ProtoMember(5)]
        public int UnlockCampaign { get; set; }

        [ProtoMember(6), SourceField(Title="解锁任务")]
        public int UnlockQuest { get; set; }

        [ProtoMember(7), SourceField(Title="图片名")]
        public string ImgName { get; set; }

        [SourceField(Title="第一次进入某场战斗"), ProtoMember(8)]
        public int ShowFirstTimeBattleID { get; set; }

        [SourceField(Title="第一次进入某区域地图"), ProtoMember(9)]
        public int ShowFirstTimeZoneID { get; set; }

        /// <summary>
        /// Holds a SystemType value rather than an integer ID like the two fields above.
        /// </summary>
        [ProtoMember(10), SourceField(Title="第一次新功能开启后进去区域地图")]
        public Destiny.Game.SystemType ShowFirstTimeFuncionOpen { get; set; }

        [SourceField(Title="英雄原画"), ProtoMember(11)]
        public int HeroID { get; set; }

        [SourceField(Title="英雄时装"), ProtoMember(12)]
        public int FashionID { get; set; }

        public int SourceID
        {
            get
            {
                return this.LoadingTipID;
            }
            set
            {
                this.LoadingTipID = value;
            }
        }

        public string SourceName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Not a stored member; the text is kept under key "TP" by TranslateHelper.
        /// </summary>
        public string Tip
        {
            get
            {
                return TranslateHelper.LoadText(this, "TP");
            }
            set
            {
                TranslateHelper.SaveText(this, "TP", value);
            }
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Looked up from HeroID on every read; FashionData below does the same with FashionID.
        /// </summary>
        public Destiny.Game.HeroSource HeroData
        {
            get
            {
                return SourceCache<Destiny.Game.HeroSource>.GetSource(this.HeroID);
            }
        }

        public FashionSource FashionData
        {
            get
            {
                return SourceCache<FashionSource>.GetSource(this.FashionID);
            }
        }
    }
}
