using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A status a battle unit starts with.
    /// </summary>
    [ProtoContract]
    public class BattleStatus
    {
    }
}
