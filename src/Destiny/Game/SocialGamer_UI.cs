/*
 * Wraps a social gamer with a status; applying is enabled unless the caller passes false.
 */
namespace Destiny.Game
{
    public class SocialGamer_UI
    {
        public SocialGamer_UI(SocialGamer gamer, SocialGamerStatus status, bool enableApply = true)
        {
            Gamer = gamer;
            Status = status;
            EnableApply = enableApply;
        }

        public SocialGamer Gamer { get; set; }

        public SocialGamerStatus Status { get; set; }

        public bool EnableApply { get; set; }
    }
}
