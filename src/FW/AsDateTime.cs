using System;

namespace Lorvolin.Bus.Asx.FW.DateLib
{
    /// <summary>
    /// A moment with the local time zone and summer time it was taken in.
    /// </summary>
    public class AsDateTime
    {
        /// <summary>Now.</summary>
        public static AsDateTime FromNow()
        {
            DateTime now = DateTime.Now;
            return new AsDateTime
            {
                Gmt = now.ToUniversalTime(),
                Summertime = TimeZoneInfo.Local.IsDaylightSavingTime(now),
                TimeZone = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes,
            };
        }

        /// <summary>The local standard offset from GMT, in minutes.</summary>
        public int TimeZone { get; private set; }

        public bool Summertime { get; private set; }

        public DateTime Gmt { get; private set; }
    }
}
