using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The battle the server starts: its type, sides, drops and settings.
    /// </summary>
    [ProtoContract]
    public class BattleInfo
    {
    }
}
