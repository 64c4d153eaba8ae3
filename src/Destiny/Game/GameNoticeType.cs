/*
 * Unknown is 0; SystemTop, Text and PushMessage take 1 to 3.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum GameNoticeType
    {
        Unknown,
        SystemTop,
        Text,
        PushMessage
    }
}
