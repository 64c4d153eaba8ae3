/*
 * Checks user-entered text against a byte-length range and, optionally, a whitelist of allowed
 * characters, returning false at the first check that fails.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Destiny.Game
{
    public static class WordFilterHelper
    {
        public static bool ValidateInputString(string str, int maxLength, int minLength = 0, bool checkString = true)
        {
            if (string.IsNullOrEmpty(str) && minLength != 0)
            {
                return false;
            }

            str = str ?? string.Empty;
            // Length is counted in UTF-8 bytes, so a CJK character counts as 3: "你好" is 6 bytes
            // and fails with maxLength 4.
            var strlen = Encoding.UTF8.GetByteCount(str);
            if (strlen > maxLength || strlen < minLength)
            {
                return false;
            }

            if (checkString == true)
            {
                // The pattern needs at least one character, so empty input passes only when
                // checkString is false.
                if (!Regex.IsMatch(str, "^[A-Za-z0-9\\u4e00-\\u9fa5_\\s+\\\\\\^~∩O()*.…～!@#$%&-<>{}|\\[\\] \"。，“”！\\?？￥（￣▽）——=]+$"))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
