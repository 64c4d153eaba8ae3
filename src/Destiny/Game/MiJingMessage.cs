namespace Destiny.Game
{
    using Destiny.Framework;

    /// <summary>
    /// A server message of the secret realm queued to be played in turn, with the event its observers get.
    /// </summary>
    public class MiJingMessage
    {
        public Message msg;

        public GameEvent evt;
    }
}
