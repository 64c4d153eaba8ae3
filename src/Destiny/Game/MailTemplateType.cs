/*
 * None is 0; GuildKick is 1 and GuildDissove is 2.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public enum MailTemplateType
    {
        None,
        GuildKick,
        GuildDissove
    }
}
