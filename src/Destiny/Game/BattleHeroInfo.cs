using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A hero taking part in a battle, as the server sends it.
    /// </summary>
    [ProtoContract]
    public class BattleHeroInfo
    {
    }
}
