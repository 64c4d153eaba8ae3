using ProtoBuf;
using System;
using UnityEngine;

namespace Destiny.Game
{
    // 记录每个玩家进行操作的相关 Log
    [ProtoContract]
    public class ClientLogData
    {
        /// <summary>
        ///  日志唯一标识
        /// </summary>
        [ProtoMember(1)]
        public ClientLogKeyType Key { get; set; }

        /// <summary>
        ///  记录对象的名称
        /// </summary>
        [ProtoMember(2)]
        public string TargetName { get; set; }

        /// <summary>
        ///  针对 GameObject 的操作记录
        /// </summary>
        [ProtoMember(3)]
        public byte[] Log { get; set; }

    }

    /// <summary>
    /// 记录每个目标的操作
    /// </summary>
    [ProtoContract]
    public class OperatorLog
    {
        /// <summary>
        /// 操作次数记录
        /// </summary>
        [ProtoMember(1)]
        public int Index { get; set; }

        /// <summary>
        /// 记录操作对象名称 例如: SmithyInfoButton 
        /// </summary>
        [ProtoMember(2)]
        public string TargetName { get; set; }

        /// <summary>
        /// 操作的位置信息.
        /// </summary>
        [ProtoMember(3)]
        public Vector2 Point1 { get; set; }

        /// <summary>
        /// 点击 ： point2 为 0 .
        /// 滚动 ： point2 不为 0 
        /// </summary>
        [ProtoMember(4)]
        public Vector2 Point2 { get; set; }

        /// <summary>
        /// 点击 : OperatorType.Click
        /// 滚动 : OperatorType.Slider
        /// </summary>
        [ProtoMember(5)]
        public OperatorType Type { get; set; }
    }
}
