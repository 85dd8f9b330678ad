/*
 * Lists the event fields a pattern can print, from level and identity to calendar and clock parts.
 */
using System;

namespace GALVETIX.Common.Logger.Logging.Common.Pattern 
{ 
    internal enum EventPropertyType
    {
        /// <summary>
        /// None of the members has an explicit value, so they are numbered from zero in declared
        /// order.
        /// </summary>
        LevelID,
        LevelName,
        LevelPriority,
        ID,
        Category,
        Code,
        Year,
        Month,
        Day,
        Hour,
        Minute,
        Second,
        Millisecond,
        Date,
        Time,
        Timestamp,
        TimeZone,
        MonthName,
        MonthShortName,
        Weekday,
        WeekdayName,
        WeekdayShortName,
        DayOfYear,
        WeekOfMonth,
        WeekOfYear
        
    }

}
