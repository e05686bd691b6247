/*
 * Four banner states with implicit values 0 to 3, in declared order.
 */
namespace ObraLix.Models
{
    public enum BannerStatus
    {
        Ok,
        Warning,
        Error,
        Information
    }
}
