/*
 * Device health levels sharing the values 0, 4 and 9 with Criticity.
 */
namespace ObraLix.Models.Devices
{

    public enum StatusDevice
    {
        Healthy = 0,
        Warning = 4,
        Error = 9
    }
}
