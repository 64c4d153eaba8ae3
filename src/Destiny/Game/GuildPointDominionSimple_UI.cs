/*
 * Pairs guild point data with a guild display entry.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class GuildPointDominionSimple_UI
    {
        public GuildPointDisplay pointData;
        public GuildPointGuildDisplay display;
    }
}
