namespace Destiny.Game
{
    /// <summary>
    /// Named game value types: Default is the unset one, which a reward of an item carries.
    /// </summary>
    public static class GameValueTypeEnum
    {
        public const GameValueType Default = GameValueType.Unknown;
    }
}
