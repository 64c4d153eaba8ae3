/*
 * Protobuf contract for one objective's progress. Code is a colon-separated string: its first part
 * is a trigger type number and the rest are parameters. Status counts up toward MaxStatus.
 */
using System.Linq;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class ProgressObjective
    {
        [ProtoMember(1)]
        public string Code;

        [ProtoMember(2)]
        public int Status;

        [ProtoMember(3)]
        public int MaxStatus;

        public bool IsComplete
        {
            get
            {
                // A negative Status also counts as complete. Status 3 with MaxStatus 3 is
                // complete, and so is -1 whatever the max.
                return this.Status < 0 || this.Status >= this.MaxStatus;
            }
        }

        public ObjectiveTriggerType TriggerType
        {
            get
            {
                var array = StringHelper.SplitTrim(this.Code, ":");
                // An empty or non-numeric first part gives trigger value 0.
                return (ObjectiveTriggerType)LinqHelper.GetInt(array, 0, 0);
            }
        }

        public string CodeValue
        {
            get
            {
                var array = StringHelper.SplitTrim(this.Code, ":");
                var list = array.ToList();
                if (list.Count > 0)
                {
                    // Dropping the first part leaves the parameters, so "151:12:3" gives "12:3".
                    list.RemoveAt(0);
                }
                return string.Join(":", list.ToArray());
            }
        }

        /// <summary>
        /// The target the code names after the trigger ("151:npcID" gives the NPC), 0 when missing.
        /// </summary>
        public int TargetID
        {
            get { return LinqHelper.GetInt(StringHelper.SplitTrim(this.Code, ":"), 1, 0); }
        }
    }
}
