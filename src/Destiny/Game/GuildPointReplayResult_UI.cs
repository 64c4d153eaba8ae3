/*
 * Holds own and target guild displays with a rep value.
 */
namespace Destiny.Game
{
    public class GuildPointReplayResult_UI
    {
        public GuildPointGuildDisplay target;
        public GuildPointGuildDisplay self;
        public double rep;
    }
}
