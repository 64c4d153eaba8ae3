namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// The gamer's state of one adventure guide: whether its reward was taken.
    /// </summary>
    [ProtoContract]
    public class AdventureGuideHistory
    {
        [ProtoMember(1)]
        public int GuideID;

        [ProtoMember(2)]
        public bool HasRewarded;
    }
}
