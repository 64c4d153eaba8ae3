/*
 * Message type, DateTime and expiry flag, all settable.
 */
using System;
using UnityEngine;

namespace Destiny.Game
{
    public interface IGuildMessage
    {
        GuildMessageType Type { get; set; }
        DateTime Date { get; set; }
        bool HasExpired { get; set; }
    }
}
