/*
 * Extension methods for calendar boundaries, with weeks starting on Monday, and for formatting a
 * date as day.month.year. Day and month are zero-padded to two digits, and the year can be two or
 * four digits.
 */
using System;

namespace Calvavik.Tiltak.Mobile.Helpers
{
    public static class DateTimeExtensions
    {
        public static DateTime FirstDayOfWeek(this DateTime dt)
        {
            // DayOfWeek counts Sunday as 0, so it is shifted by one and 7 is added before the
            // modulo to keep the result non-negative. Sunday gives (7 + -1) % 7 = 6 days back, and
            // Monday gives 0.
            int positiveDayBasedOnMondayAsFirst = (7 + ((int)dt.DayOfWeek - 1)) % 7;
            // .Date drops the time of day, so the result is Monday at midnight.
            return dt.AddDays(-1 * positiveDayBasedOnMondayAsFirst).Date;
        }

        public static DateTime LastDayOfWeek(this DateTime dt)
        {
            // Returns Sunday at midnight, not at the end of that day.
            return FirstDayOfWeek(dt).AddDays(6);
        }

        public static DateTime FirstDayOfMonth(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, 1);
        }

        public static DateTime LastDayOfMonth(this DateTime dt)
        {
            // Stepping to the first of the next month and back one day handles every month length,
            // so a leap-year February gives the 29th.
            DateTime month = new DateTime(dt.Year, dt.Month, 1);
            month = month.AddMonths(1);
            return month.AddDays(-1);
        }

        public static DateTime FirstDayOfNextMonth(this DateTime dt)
        {
            return FirstDayOfMonth(dt).AddMonths(1);
        }

        public static string ParseDateString(this DateTime date, bool fullYear = false)
        {
            return ParseDateString((DateTime?)date, fullYear);
        }

        public static string ParseDateString(this DateTime? date, bool fullYear = false)
        {
            if (!date.HasValue)
            {
                // A missing date gives "n/a" whatever fullYear is.
                return "n/a";
            }

            DateTime d = date.Value;
            string day = d.Day < 10 ? "0" + d.Day : d.Day.ToString();
            string month = d.Month < 10 ? "0" + d.Month : d.Month.ToString();
            // The short form keeps only the last two digits of the year.
            string year = fullYear ? d.Year.ToString() : d.ToString("yy");
            return day + "." + month + "." + year;
        }
    }
}
