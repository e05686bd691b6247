/*
 * Alarm severity levels; their values 0, 4 and 9 match StatusDevice.
 */
using ObraLix.Resources;

namespace ObraLix.Models.Alarms
{
    public enum Criticity
    {
        Ok = 0 ,
        NonBlocking = 4 ,
        Blocking = 9
    }
}
