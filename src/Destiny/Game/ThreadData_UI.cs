/*
 * Pairs a thread ID with whether the player has it.
 */
namespace Destiny.Game
{
    public class ThreadData_UI
    {
        public ThreadData_UI(int threadID, bool isHave)
        {
            ThreadID = threadID;
            IsHave = isHave;
        }
        /// <summary>
        /// 任务ID
        /// </summary>
        public int ThreadID { get; set; }
        
        /// <summary>
        /// 是否拥有
        /// </summary>
        public bool IsHave { get; set; }

        public ThreadSource Data
        {
            get
            {
                // Config is fetched from the source cache by ThreadID on every access, so a
                // changed ThreadID is reflected at once.
                return Destiny.Framework.SourceCache<ThreadSource>.GetSource(ThreadID);
            }
        }
    }
}
