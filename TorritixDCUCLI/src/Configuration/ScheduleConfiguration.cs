/*
 * Supplies fixed schedule lookups: every quarter-hour time of day as text, and a case-insensitive
 * map from three-letter day names to DayOfWeek.
 */
using System;
using System.Collections.Generic;

namespace Torritix.DCU.CLI.Configuration
{
   internal static class ScheduleConfiguration
    {
       /// <summary>
       /// Builds a new list on each read: 24 hours times 4 quarter hours gives 96 entries, "00:00",
       /// "00:15" through "23:45".
       /// </summary>
       internal static List<String> TimeOptions
       {
           get
           {
               var timeRange = new List<string>();
               for (int hour = 0; hour < 24; hour ++)
               {
                   for (int minute = 0; minute < 60; minute += 15)
                   {
                       timeRange.Add(DateTime.Today.Add(new TimeSpan(hour, minute, 0)).ToString("HH:mm"));
                   }
               }
               return timeRange;
           }
       }

       /// <summary>
       /// Keys match ignoring case, so "mon" and "MON" both give Monday.
       /// </summary>
       internal static Dictionary<string, DayOfWeek> weekDaysDict = new Dictionary<string, DayOfWeek>(StringComparer.OrdinalIgnoreCase)
       {
           {"Mon", DayOfWeek.Monday},
           {"Tue", DayOfWeek.Tuesday},
           {"Wed", DayOfWeek.Wednesday},
           {"Thu", DayOfWeek.Thursday},
           {"Fri", DayOfWeek.Friday},
           {"Sat", DayOfWeek.Saturday},
           {"Sun", DayOfWeek.Sunday}
       };
    }
}
