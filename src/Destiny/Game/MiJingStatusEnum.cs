namespace Destiny.Game
{
    /// <summary>
    /// The states a secret realm activity's int Status takes (SecretLandUIHelper.getMiJingActivityStatus):
    /// requirements not reached, outside its opening times, or open.
    /// </summary>
    public static class MiJingStatusEnum
    {
        public const int NotReach = 0;
        public const int NotOpen = 1;
        public const int Open = 2;
    }
}
