/*
 * Protobuf record of a learned ability with its level, order and learn type; Data looks up its
 * static definition by AbilityID on each read.
 */
namespace Destiny.Game
{
    using ProtoBuf;

    [ProtoContract]
    public class Ability
    {
        [ProtoMember(1)]
        public int AbilityID;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int Order;

        [ProtoMember(4)]
        public AbilityLearnType LearnType;

        public AbilitySource Data { get { return Destiny.Framework.SourceCache<AbilitySource>.GetSource(AbilityID); } }
    }
}
