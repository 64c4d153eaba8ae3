using System;
using Destiny.Framework;
namespace Destiny.Core
{
    /// <summary>
    /// The server's clock (TimeHelper.Now) in UTC and as Unix seconds.
    /// </summary>
    public static class ServerTime
    {
        public static DateTime UTCTime
        {
            get { return TimeHelper.Now.ToUniversalTime(); }
        }

        public static long UnixTimestamp
        {
            get { return (long)(UTCTime - DateTimeHelper.epoch).TotalSeconds; }
        }
    }
}
