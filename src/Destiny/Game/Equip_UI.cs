namespace Destiny.Game
{
    /// <summary>
    /// An equipment slot of a hero as the equip items show it.
    /// </summary>
    public class Equip_UI
    {
        /// <summary>
        /// equip may be null for an empty slot; hero may be null where no hero is shown.
        /// </summary>
        public Equip_UI(Equip equip, EquipPosition position, EquipStatus status, Hero hero)
        {
            Equip = equip;
            Position = position;
            Status = status;
            Hero = hero;
        }

        public Equip Equip { get; set; }

        public EquipPosition Position { get; set; }

        public EquipStatus Status { get; set; }

        public Hero Hero { get; set; }

        /// <summary>
        /// The hero's level meets the equipment's requirement.
        /// </summary>
        public bool CanEquip
        {
            get
            {
                return Equip != null && Hero != null && Equip.Data != null && Hero.Level >= Equip.Data.RequireLevel;
            }
        }
    }
}
