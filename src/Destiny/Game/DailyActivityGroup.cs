/*
 * Reward group of a daily activity with four integer fields. The fields can be written as a
 * "$"-separated string, read back from one, or exposed as an anonymous object for JSON. Serialize
 * and Deserialize use the same field order, so a string from one feeds the other.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Text;

namespace Destiny.Game
{
    /// <summary>
    /// A reward group of the daily activity.
    /// </summary>
    [ProtoContract]
    public class DailyActivityGroup : IJSON, ISourceEntity
    {
        [ProtoMember(1)]
        public int Group { get; set; }

        [ProtoMember(2)]
        public int RewardID { get; set; }

        [ProtoMember(3)]
        public int RequireLevel { get; set; }

        [ProtoMember(4)]
        public int RewardExp { get; set; }

        /// <summary>
        /// The layout is "Group$RewardID$RequireLevel$RewardExp$".
        /// </summary>
        public string Serialize()
        {
            // With Group 2, RewardID 10, RequireLevel 5 and RewardExp 30, this builds
            // "2$10$5$30$", including the trailing separator.
            StringBuilder builder = new StringBuilder();
            builder.Append(Group).Append("$");
            builder.Append(RewardID).Append("$");
            builder.Append(RequireLevel).Append("$");
            builder.Append(RewardExp).Append("$");
            return builder.ToString();
        }

        public void Deserialize(string data)
        {
            // Fields are read by position after splitting on "$". Each read passes 0 as its
            // fallback for a missing or unreadable piece.
            var array = StringHelper.SplitTrim(data, "$");
            Group = LinqHelper.GetInt(array, 0, 0);
            RewardID = LinqHelper.GetInt(array, 1, 0);
            RequireLevel = LinqHelper.GetInt(array, 2, 0);
            RewardExp = LinqHelper.GetInt(array, 3, 0);
        }

        public object ToJSON()
        {
            // Property names of the anonymous object come from the fields, so it carries Group,
            // RewardID, RequireLevel and RewardExp.
            return new
            {
                this.Group,
                this.RewardID,
                this.RequireLevel,
                this.RewardExp
            };
        }
    }
}
