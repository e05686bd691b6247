/*
 * Named reporting periods, and whether results are grouped by hour or by day.
 */
namespace ObraLix.Models
{
    public enum PeriodType
    {
        Today,
        Yesterday,
        Last7Days,
        ThisWeek, // from monday to sunday
        PreviousWeek,
        ThisMonth,
        PreviousMonth
    }
    public enum PeriodGroup
    {
        Hour,
        Day
    }
}
