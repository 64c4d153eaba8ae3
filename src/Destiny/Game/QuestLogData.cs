namespace Destiny.Game
{
    /// <summary>
    /// When a repeatable quest may be taken again (a Unix time).
    /// </summary>
    public class QuestLogData
    {
        public int QuestID;
        public long ExpireTime;
    }
}
