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
        /// None is last, with value 7, so an unset field reads as GodWindow.
        /// </summary>
        None
    }
}
