/*
 * Holds a calculation record whose body is a list of KeyValueInt items, which SourceField marks as
 * a list of ISourceEntity items for serialization, while SourceID and SourceName map to
 * CalculationID and Name.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// 计算源数据
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class CalculationSource : ISource
    {
        [ProtoBuf.ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }	

        [ProtoBuf.ProtoMember(2)]
        [SourceField(Title = "任务编号")]
        public int CalculationID { get; set; }	

        [ProtoBuf.ProtoMember(3)]
        [SourceField(Title = "任务名称")]
        public string Name { get; set; }	

        [ProtoBuf.ProtoMember(4)]
        [SourceField(Title = "计算项", SerializeType = SerializeType.ISourceEntityList, Type = typeof(KeyValueInt))]
        public List<KeyValueInt> KeyValueList { get; set; }

        public CalculationSource()
        {
            // Starts the list empty so a new instance never exposes a null list.
            KeyValueList = new List<KeyValueInt>();
        }

        public int SourceID { get { return CalculationID; } set { CalculationID = value; } }
        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
