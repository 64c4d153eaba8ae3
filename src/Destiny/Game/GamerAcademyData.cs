namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's academy training queues.
    /// </summary>
    [ProtoContract]
    public class GamerAcademyData
    {
        [ProtoMember(1)]
        public List<AcademyQueueData> QueueList = new List<AcademyQueueData>();
    }
}
