/*
 * Protobuf contract recording, for one looping activity, its ID, the time the next reward may be
 * claimed, and how many claims were made.
 */
using System;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 循环活动记录
    /// </summary>
    [ProtoContract]
    public class LoopRewardHistory
    {
        [ProtoMember(1)]
        public int ActivityID;//活动ID

        [ProtoMember(2)]
        public DateTime NextDrawTime;//下次领奖时间

        [ProtoMember(3)]
        public int Times;//领取次数

        public LoopRewardHistory()
        {
            
        }

    }
}
