namespace Destiny.Game
{
    public enum InterfaceType
    {
        GodWindow,
        HeroEquipDetailContent,
        HeroDetailContent,
        HeroSkillsUpgrading,
        ReturnMap,
        CopyDetailContent,
        CopyWindow,
        /// <summary>
        /// None has value 7, so an unset field reads as GodWindow.
        /// </summary>
        None,
        PetInfoContent
    }
}
