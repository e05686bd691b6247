/*
 * Connects the app to OneSignal push notifications. Init registers two callbacks. One stores the
 * OneSignal user id, which GetApplicationId returns, giving null until that callback has run. The
 * other handles a tapped notification. A tapped alarm is written to the settings service as the
 * pending alarm, and navigation is then restarted on the main thread.
 */
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using ObraLix.DataServices.Interfaces;
using ObraLix.Models.Push;
using ObraLix.Services.Interfaces;
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObraLix.DataServices.Notifications
{
    public class OneSignalService : IPushNotificationService
    {
        string _userIdOneSignal;

        private readonly ISettingsService _settingsService;
        private readonly INavigationService _navigationService;

        public OneSignalService(ISettingsService settingsService, INavigationService navigationService)
        {
            _settingsService = settingsService;
            _navigationService = navigationService;
        }

        public string GetApplicationId()
        {
            return _userIdOneSignal;
        }

        public void Init()
        {
            OneSignal.Current.IdsAvailable(new IdsAvailableCallback(IdsAvailable));
            OneSignal.Current.HandleNotificationOpened(NotificationOpened);
        }

        void IdsAvailable(string userID, string pushToken)
        {
            // The push token is discarded; only the user id is kept.
            _userIdOneSignal = userID;
        }

        /// <summary>
        /// An opened alarm notification ("id_merchant" names the merchant's id) is kept as the
        /// pending alarm, which the navigation opens under its merchant once the user is signed in.
        /// </summary>
        void NotificationOpened(IDictionary<string, string> data)
        {
            var pushInfo = PushInfo.ToPushInfo(data);
            // Returns early for notifications that are not alarms, have no alarm id, or carry no
            // id_merchant entry, so nothing is saved and no navigation happens.
            if (pushInfo.Action != "Alarm" || string.IsNullOrEmpty(pushInfo.AlarmId) || !data.TryGetValue("id_merchant", out var merchantId))
                return;

            _settingsService.SavePendingAlarms(merchantId, pushInfo.AlarmId);
            // Queued on the main thread because navigation touches the UI. The callback returns
            // without waiting for it.
            Device.BeginInvokeOnMainThread(async () => await _navigationService.InitializeAsync());
        }
    }
}
