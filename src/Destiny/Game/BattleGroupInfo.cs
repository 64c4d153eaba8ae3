using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// One side of a battle: a gamer with the heroes he brings.
    /// </summary>
    [ProtoContract]
    public class BattleGroupInfo
    {
    }
}
