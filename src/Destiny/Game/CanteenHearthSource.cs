/*
 * Holds a hearth record with a list of SystemQueueConfig entries, tagged for protobuf-net and
 * marked for the data tooling as a list of ISourceEntity items; SourceID and SourceName map to
 * CanteenHearthID and Name.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
	/// 食堂源数据
	/// </summary>
    [ProtoBuf.ProtoContract]
    public class CanteenHearthSource : ISource
    {

        [SourceField(Title = "版本号")]
        [ProtoBuf.ProtoMember(1)]
        public int SourceVersion { get; set; }

        [SourceField(Title = "灶台ID")]
        [ProtoBuf.ProtoMember(2)]
        public int CanteenHearthID { get; set; }

        [SourceField(Title = "灶台名称")]
        [ProtoBuf.ProtoMember(3)]
        public string Name { get; set; }


        [SourceField(Title = "灶台名称", SerializeType = SerializeType.ISourceEntityList, Type = typeof(SystemQueueConfig))]
        [ProtoBuf.ProtoMember(4)]
        public List<SystemQueueConfig> QueueList { get; set; }

        /// <summary>
        /// 初始化值
        /// </summary>
        public CanteenHearthSource()
        {
            // Starts QueueList empty so a new record never has a null list.
            this.QueueList = new List<SystemQueueConfig>();
        }

        /// <summary>
        /// Writing SourceID overwrites CanteenHearthID, so the two always hold the same value.
        /// </summary>
        public int SourceID { get { return CanteenHearthID; } set { CanteenHearthID = value; } }
        public string SourceName { get { return Name; } }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {

        }
    }
}
