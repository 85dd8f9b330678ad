/*
 * Lookup tables that let the formatters write dates without culture formatting: zero-padded
 * strings indexed by the number they stand for, English month and weekday names (months from
 * January at index 0, weekdays from Sunday at index 0, as DayOfWeek counts), and the local zone's
 * UTC offsets as "+hh:mm" for standard and for daylight saving time.
 */
using System;
using System.Globalization;

namespace GALVETIX.Common.Logger.Logging.Common {

    internal static class Constants {
        public static readonly string ISO_8601_TIME_ZONE = FormatOffset(TimeZoneInfo.Local.BaseUtcOffset);
        /// <summary>
        /// The larger of the offsets in January and July, which is the daylight saving offset in
        /// either hemisphere (or the standard one where the zone keeps no daylight saving time).
        /// </summary>
        public static readonly string ISO_8601_DAYLIGHT_SAVINGS_TIME_ZONE = FormatOffset(new TimeSpan(Math.Max(
            TimeZoneInfo.Local.GetUtcOffset(new DateTime(DateTime.Now.Year, 1, 1)).Ticks,
            TimeZoneInfo.Local.GetUtcOffset(new DateTime(DateTime.Now.Year, 7, 1)).Ticks)));

        public static readonly string[] MonthNames = Copy(CultureInfo.InvariantCulture.DateTimeFormat.MonthNames, 12);
        public static readonly string[] MonthShortNames = Copy(CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedMonthNames, 12);
        public static readonly string[] WeekdayNames = CultureInfo.InvariantCulture.DateTimeFormat.DayNames;
        public static readonly string[] WeekdayShortNames = CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedDayNames;

        /// <summary>
        /// "0000" to "2999".
        /// </summary>
        public static readonly string[] YearStrings = Numbers(3000, "0000");
        /// <summary>
        /// "00" to "59", for months, days, hours, minutes and seconds.
        /// </summary>
        public static readonly string[] DateStrings = Numbers(60, "00");
        public static readonly string[] MillisecondStrings = Numbers(1000, "000");

        private static string[] Numbers(int count, string format) {
            string[] strings = new string[count];
            for (int i = 0; i < count; i++) {
                strings[i] = i.ToString(format, CultureInfo.InvariantCulture);
            }
            return strings;
        }

        private static string[] Copy(string[] names, int count) {
            string[] copy = new string[count];
            Array.Copy(names, copy, count);
            return copy;
        }

        private static string FormatOffset(TimeSpan offset) {
            return (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString("hh\\:mm");
        }
    }
}
