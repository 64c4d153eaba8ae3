using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An ability a battle unit has, with its level.
    /// </summary>
    [ProtoContract]
    public class BattleAbility
    {
    }
}
