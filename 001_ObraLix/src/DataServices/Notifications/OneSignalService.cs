using Com.OneSignal;
using Com.OneSignal.Abstractions;

namespace ObraLix.DataServices.Notifications
{
    public class OneSignalService : IPushNotificationService
    {
        string _userIdOneSignal;

        /// <summary>
        /// Stays null until Init has been called and the callback below has run, so callers must
        /// accept null.
        /// </summary>
        public string GetApplicationId()
        {
            return _userIdOneSignal;
        }

        public void Init()
        {
            OneSignal.Current.IdsAvailable(new IdsAvailableCallback(IdsAvailable));
        }

        void IdsAvailable(string userID, string pushToken)
        {
            // Only the user id is kept; the push token is not stored.
            _userIdOneSignal = userID;
        }
    }
}
