/*
 * Defines the protobuf data for an RMB-buy-RMB activity: an activity ID with ordered reward steps,
 * plus records that pair a gamer name with a reward. The constructor that takes a table builds the
 * steps from text rows, splitting each row on "#" into fields that it reads by position.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    [ProtoBuf.ProtoContract]
    public class RMBBuyRMBActivity
    {
        [ProtoBuf.ProtoMember(1)]
        public System.Guid UniqueID;
        [ProtoBuf.ProtoMember(2)]
        public List<RMBBuyRMBStep> StepList = new List<RMBBuyRMBStep>();

        /// <summary>
        /// Declaring the second constructor removes the implicit parameterless one, so this one is
        /// kept explicitly to let instances still be created without arguments.
        /// </summary>
        public RMBBuyRMBActivity()
        {
        }

        public RMBBuyRMBActivity(System.Guid specialActivityID, List<string> varTable)
        {
            this.UniqueID = specialActivityID;
            int count = varTable.Count;
            for (int i = 0; i < count; i++)
            {
                string data = varTable[i];
                string[] ss = Destiny.Framework.StringHelper.SplitTrim(data, "#");
                // Example: row "10#50#100#1" at index 0 becomes Step 1 with RewardMin 10,
                // RewardMax 50, RequireValue 100 and RequireVIPCard 1. Step numbers follow row
                // order starting at 1, and RewardDisplay is not set by this constructor.
                int rewardMin = ss.GetInt(0, 0);
                int rewardMax = ss.GetInt(1, 0);
                int reqRMB = ss.GetInt(2, 0);
                int consumeVIPCard = ss.GetInt(3, 0);
                this.StepList.Add(new RMBBuyRMBStep
                {
                    Step = i + 1,
                    RequireValue = reqRMB,
                    RewardMax = rewardMax,
                    RewardMin = rewardMin,
                    RequireVIPCard = consumeVIPCard
                });
            }
        }
    }

    [ProtoBuf.ProtoContract]
    public class RMBBuyRMBStep
    {
        [ProtoBuf.ProtoMember(1)]
        public int Step;
        [ProtoBuf.ProtoMember(2)]
        public int RequireValue;
        [ProtoBuf.ProtoMember(3)]
        public int RewardMin;
        [ProtoBuf.ProtoMember(4)]
        public int RewardMax;
        [ProtoBuf.ProtoMember(5)]
        public int RequireVIPCard;
        [ProtoBuf.ProtoMember(6)]
        public int RewardDisplay;
    }

    [ProtoBuf.ProtoContract]
    public class RMBBuyRMBRecord
    {
        [ProtoBuf.ProtoMember(1)]
        public string GamerName;
        [ProtoBuf.ProtoMember(2)]
        public int Reward;
    }
}
