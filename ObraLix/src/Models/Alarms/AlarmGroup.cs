/*
 * Groups an alarm can belong to, with explicit values 0 to 5.
 */
namespace ObraLix.Models.Alarms
{
    public enum AlarmGroup
    {
        None = 0,
        Fault = 1,
        Notification = 2,
        Unknown = 3,
        Alert = 4,
        Other = 5
    }
}
