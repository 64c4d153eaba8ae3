namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// The upgrade level of one equipment position of a hero.
    /// </summary>
    [ProtoContract]
    public class HeroEquipPosition
    {
        [ProtoMember(1)]
        public EquipPosition Position;

        [ProtoMember(2)]
        public int Level;
    }
}
