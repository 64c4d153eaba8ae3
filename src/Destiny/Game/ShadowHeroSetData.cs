namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A shadow hero the gamer has set out for hire; the code reads none of its fields.
    /// </summary>
    [ProtoContract]
    public class ShadowHeroSetData
    {
    }
}
