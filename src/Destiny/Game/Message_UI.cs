/*
 * Pairs a game log type with its event and derives an ID from the event arguments according to the
 * type.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class Message_UI
    {
        public int ID
        {
            get {
                // ObjectiveRenew reads quest progress at argument 2, PetBagStoneRenew reads a
                // stone fragment at argument 0, and QuestAccept reads an int at argument 0. Any
                // other type, or a null progress or fragment, gives 0.
                if (this.type == GameLogType.ObjectiveRenew)
                {
                    QuestProgress progress = (QuestProgress)evt.getArgs().Get(2);
                    return progress == null ? 0 : progress.SourceID;
                }
                else if (this.type == GameLogType.PetBagStoneRenew)
                {
                    StoneFragment fragment = (StoneFragment)evt.getArgs().Get(0);
                    return fragment == null ? 0 : fragment.StoneID;
                }
                else if (this.type == GameLogType.QuestAccept)
                {
                    return (int)evt.getArgs().Get(0);
                }
                return 0;
            }
        }

        public GameLogType type;
        public GameEvent evt;
    }
}
