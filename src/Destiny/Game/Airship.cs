namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// An airship the gamer owns, as the airship query sends it; the code reads none of its fields.
    /// </summary>
    [ProtoContract]
    public class Airship
    {
    }
}
