/*
 * Gathers a MiJing activity, its source and history, its active and challenge flags, and a status.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class MiJingActivity_UI
    {
        public MiJingActivity MiJing;
        public MiJingSource Source;

        public MiJingHistory History;
        public bool IsActive;
        public bool EnableChallenge;
        public int Status;
    }
}
