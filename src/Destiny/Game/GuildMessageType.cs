/*
 * Guild message kinds, read through IGuildMessage.Type; System is 0, the default, and
 * GuildPointDefenceLose is 13.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum GuildMessageType
    {
        System,
        MemberJoin,
        MemberLeave,
        LeaderChange,
        AnnouncementChange,
        TitleChange,
        Want,
        Chat,
        ApplyStatusChange,
        LevelUp,
        TreasuremapDonate,
        GuildPointAutoChangeRenew,
        GuildPointAttackWin,
        GuildPointDefenceLose
    }
}
