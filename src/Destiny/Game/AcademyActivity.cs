namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// An academy activity the cache lists; the code reads none of its fields.
    /// </summary>
    [ProtoContract]
    public class AcademyActivity
    {
    }
}
