/*
 * Battle configuration row, serialized with ProtoBuf by member number. SourceID reads and writes
 * BattleConfigID, and SourceName returns Name. Initialize does nothing.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// Battle-wide settings (row 1): the level reduction of mob strength and the meal buff.
    /// </summary>
    [ProtoContract]
    public class BattleConfigSource : ISource
    {
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int BattleConfigID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public float ReductionPercent { get; set; }

        [ProtoMember(5)]
        public int ReductionLevel { get; set; }

        [ProtoMember(6)]
        public int MealBuffID { get; set; }

        /// <summary>
        /// Both the getter and the setter go to BattleConfigID, so the two names always hold one
        /// value.
        /// </summary>
        public int SourceID
        {
            get { return BattleConfigID; }
            set { BattleConfigID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
        }
    }
}
