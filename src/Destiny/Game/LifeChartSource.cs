/*
 * Defines one life chart: its ID and name, the ordered stages it advances through, the fragment
 * item it consumes and the features granted at the start. It is plain data for protobuf and table
 * editing. Initialize does nothing and SourceID maps to LifeChartID.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract]
    public class LifeChartSource : ISource
    {
        public LifeChartSource()
        {
            this.RankLifeChartList = new List<RankLifeChart>();
        }

        [ProtoMember(1), SourceField(Title="版本号")]
        public int SourceVersion { get; set; }

        [SourceField(Title="命盘编号"), ProtoMember(2)]
        public int LifeChartID { get; set; }

        [SourceField(Title="命盘名称"), ProtoMember(3)]
        public string Name { get; set; }

        /// <summary>
        /// Each entry is one stage with its own order, fragment cost, attribute bonuses and
        /// feature.
        /// </summary>
        [ProtoMember(4), SourceField(Title="命盘阶段列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(Destiny.Game.RankLifeChart))]
        public List<Destiny.Game.RankLifeChart> RankLifeChartList { get; set; }

        [ProtoMember(5), SourceField(Title="消耗碎片ID")]
        public int FragmentID { get; set; }

        [ProtoMember(6), SourceField(Title="初始特性列表")]
        public List<int> InitFeatureIDList { get; set; }

        public int SourceID
        {
            get
            {
                return this.LifeChartID;
            }
            set
            {
                this.LifeChartID = value;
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
        }
    }
}
