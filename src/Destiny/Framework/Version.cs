/*
 * Holds the static integer VERSION_CODE, initialised to 1.
 */
namespace Destiny.Framework
{
    /// <summary>
    /// 大版本
    /// </summary>
    public class Version
    {
        public static int VERSION_CODE = 1;
    }
}
