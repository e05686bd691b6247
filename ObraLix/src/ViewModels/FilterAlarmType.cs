using ObraLix.Models.Alarms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// A choice of the alarms filter; a null Criticity shows every alarm.
    /// </summary>
    public class FilterAlarmType
    {
        public string Name { get; set; }
        public Criticity? Criticity { get; set; }
    }
}
