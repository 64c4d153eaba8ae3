/*
 * Tag and RoomID are settable; Type is read-only.
 */
using System;
using UnityEngine;

namespace Destiny.Game
{
    public interface IMiJingEvent
    {
        string Tag { get; set; }

        MiJingEventType Type { get; }

        int RoomID { get; set; }
    }
}
