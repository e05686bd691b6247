/*
 * Date steps used by Period. Every method except EndOfDay returns midnight, dropping the time of
 * day.
 */
using System;

namespace ObraLix.Helpers
{
    /// <summary>
    /// Date steps used by Period. Weeks run from Monday to Sunday.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static DateTime PreviousDay(this DateTime date) => date.Date.AddDays(-1);

        public static DateTime WeekEarlier(this DateTime date) => date.Date.AddDays(-7);

        /// <summary>
        /// Sunday is 0 in DayOfWeek, so (0 + 6) % 7 = 6 steps back to Monday; Wednesday (3) steps
        /// back 2, and Monday (1) steps back 0.
        /// </summary>
        public static DateTime FirstDayOfWeek(this DateTime date) => date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));

        public static DateTime LastDayOfWeek(this DateTime date) => date.FirstDayOfWeek().AddDays(6);

        public static DateTime PreviousWeek(this DateTime date) => date.FirstDayOfWeek().AddDays(-7);

        public static DateTime FirstDayOfMonth(this DateTime date) => new DateTime(date.Year, date.Month, 1);

        /// <summary>
        /// The first of the next month minus one day, so a day in February gives the 28th or 29th
        /// as the year has it.
        /// </summary>
        public static DateTime LastDayOfMonth(this DateTime date) => date.FirstDayOfMonth().AddMonths(1).AddDays(-1);

        /// <summary>
        /// AddMonths clamps the day, so the 31st of a month whose previous month has 30 days lands
        /// on the 30th.
        /// </summary>
        public static DateTime PreviousMonth(this DateTime date) => date.Date.AddMonths(-1);

        /// <summary>
        /// The last tick of the day.
        /// </summary>
        public static DateTime EndOfDay(this DateTime date) => date.Date.AddDays(1).AddTicks(-1);
    }
}
