/*
 * Combines a secret land's state, definition and history for display; Town looks up the town named
 * by Source.TownID on each read.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class SecretLand_UI
    {
        public SecretLand SecretLand;
        public SecretLandSource Source;
        public TownSource Town
        {
            get
            {
                return SourceCache<TownSource>.GetSource(this.Source.TownID);
            }
        }
        public SecretLandHistory History;
        public bool IsActive;
        public bool EnableChallenge;
        public int Status;
    }
}
