using System;

namespace Framework.Extensions
{
    public static class TimeSpanExtensions
    {
        public enum RangeDisplay
        {
            SHORT
        }


        /// <summary>
        /// SHORT shows the largest non-zero unit and the next one (at least minutes and seconds):
        /// lexical "1h 05m", otherwise "01:05". A negative span shows as zero.
        /// </summary>
        public static string FormatTime(this TimeSpan timeSpan, RangeDisplay range, bool lexical)
        {
            if (timeSpan < TimeSpan.Zero)
                timeSpan = TimeSpan.Zero;
            var values = new[] { (int)timeSpan.TotalDays, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds };
            var units = new[] { "d", "h", "m", "s" };
            var i = 0;
            while (i < 2 && values[i] == 0)
                i++;
            return lexical
                ? $"{values[i]}{units[i]} {values[i + 1]:00}{units[i + 1]}"
                : $"{values[i]:00}:{values[i + 1]:00}";
        }
    }
}
