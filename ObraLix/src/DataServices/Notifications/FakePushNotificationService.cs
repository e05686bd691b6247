/*
 * Push service stub that reports a fixed application id and registers nothing on Init.
 */
namespace ObraLix.DataServices.Notifications
{
    public class FakePushNotificationService : IPushNotificationService
    {
        public string GetApplicationId()
        {
            return "12345";
        }

        public void Init()
        {
        }
    }
}
