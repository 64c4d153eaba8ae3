namespace Destiny.Game
{
    /// <summary>
    /// What a battle modifier changes; ModifierStatusAttribute makes the Status kind (2).
    /// </summary>
    public enum BattleModifierType
    {
        Status = 2
    }
}
