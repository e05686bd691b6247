/*
 * Contract for starting push notifications and returning an application id.
 */
namespace ObraLix.DataServices.Notifications
{
    public interface IPushNotificationService
    {
        void Init();
        string GetApplicationId();
    }
}
