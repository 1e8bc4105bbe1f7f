using System;

namespace Framework.Extensions
{
    public static class DateTimeExtensions
    {
        public enum TimeUnit
        {
            Second, Minute, Hour, Day, Month, Year
        }


        public struct RelativeTime
        {
            public int Amount;
            public TimeUnit Unit;


            /// <summary>
            /// English text: "just now" under a minute, else for example "5 minutes ago".
            /// </summary>
            public string Translate()
            {
                if (Unit == TimeUnit.Second)
                    return "just now";
                return $"{Amount} {Unit.ToString().ToLowerInvariant()}{(Amount == 1 ? "" : "s")} ago";
            }
        }


        /// <summary>
        /// The time since the date (in the same clock as DateTime.Now) in its largest whole unit;
        /// months count 30 days and years 365. A future date is "just now".
        /// </summary>
        public static RelativeTime RelativePast(this DateTime date)
        {
            var span = DateTime.Now - date;
            if (span.TotalMinutes < 1)
                return new RelativeTime { Amount = Math.Max(0, (int)span.TotalSeconds), Unit = TimeUnit.Second };
            if (span.TotalHours < 1)
                return new RelativeTime { Amount = (int)span.TotalMinutes, Unit = TimeUnit.Minute };
            if (span.TotalDays < 1)
                return new RelativeTime { Amount = (int)span.TotalHours, Unit = TimeUnit.Hour };
            var days = (int)span.TotalDays;
            if (days < 30)
                return new RelativeTime { Amount = days, Unit = TimeUnit.Day };
            if (days < 365)
                return new RelativeTime { Amount = days / 30, Unit = TimeUnit.Month };
            return new RelativeTime { Amount = days / 365, Unit = TimeUnit.Year };
        }
    }
}
