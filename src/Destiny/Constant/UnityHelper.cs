namespace Destiny.Constant
{
    /// <summary>
    /// The scene names as the town's wz content asks them; the global UnityHelper does the work.
    /// </summary>
    public static class UnityHelper
    {
        public static string EnumToString<T>(T type)
        {
            return global::UnityHelper.EnumToString(type);
        }
    }
}
