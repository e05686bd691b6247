/*
 * Loads the user's data from the authentication service, shows its three notification settings,
 * and sends them back with SetUserData whenever one changes. The _loaded flag gates Save. It is
 * false while InitializeAsync copies the stored values into the properties, whose setters would
 * otherwise save each value. It is also false while ChangeModeAsync sets several values together,
 * so that call ends in a single save. Save writes into the same _userData object that was loaded
 * and sends the whole object.
 */
using ObraLix.DataServices.Interfaces;
using ObraLix.Models.Users;
using ObraLix.Strings;
using ObraLix.ViewModels.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// The user's notification settings; every change is saved with SetUserData.
    /// </summary>
    public class NotificationsSettingsViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Save changes this object's UserSettings in place, so it must be loaded before any save.
        /// The _loaded flag ensures this.
        /// </summary>
        private UserData _userData;
        private bool _loaded;

        public NotificationsSettingsViewModel(IAuthenticationService authenticationService)
        {
            _authenticationService = authenticationService;
            ChangeModeReceiveNotificationsCommand = new Command(async () => await ChangeModeAsync());
        }

        public ICommand ChangeModeReceiveNotificationsCommand { get; }

        private ReceiveNotificationsMode _notificationsMode;
        public ReceiveNotificationsMode NotificationsMode { get => _notificationsMode; set => SetAndRaisePropertyChanged(ref _notificationsMode, value); }

        private bool _notificationsPush, _notificationsEmail;
        public bool NotificationsPush
        {
            get => _notificationsPush;
            set { if (SetAndRaisePropertyChanged(ref _notificationsPush, value)) Save(); }
        }
        public bool NotificationsEmail
        {
            get => _notificationsEmail;
            set { if (SetAndRaisePropertyChanged(ref _notificationsEmail, value)) Save(); }
        }

        public override async Task InitializeAsync(params object[] parameters)
        {
            // Turned off first so the setters below do not save the values that were just read.
            _loaded = false;
            ConnectedControlStatus = ConnectedControlStatus.Loading;
            try
            {
                // A null user or null settings object is replaced by a new empty one, so Save
                // later has an object to write into.
                _userData = await _authenticationService.GetUserData() ?? new UserData();
                _userData.UserSettings = _userData.UserSettings ?? new UserSettings();
                NotificationsMode = (ReceiveNotificationsMode)_userData.UserSettings.ReceiveNotificationsMode;
                // Any nonzero stored value counts as on.
                NotificationsPush = _userData.UserSettings.ReceiveNotificationsByPush != 0;
                NotificationsEmail = _userData.UserSettings.ReceiveNotificationsByEmail != 0;
                ConnectedControlStatus = ConnectedControlStatus.Normal;
                _loaded = true;
            }
            catch (Exception)
            {
                // After a failure _loaded stays false, so later toggles only change the screen and
                // are never saved.
                ConnectedControlStatus = ConnectedControlStatus.Error;
            }
        }

        private async Task ChangeModeAsync()
        {
            // modes and texts are parallel arrays: the index of the chosen text selects the mode
            // at the same index. For example, picking AppResources.Favorites gives index 2, which
            // is Favorites.
            var modes = new[] { ReceiveNotificationsMode.Disabled, ReceiveNotificationsMode.AllDevices, ReceiveNotificationsMode.Favorites };
            var texts = new[] { AppResources.Disabled, AppResources.AllDevices, AppResources.Favorites };
            var chosen = Array.IndexOf(texts, await DialogService.ShowActionSheet(AppResources.ReceiveNotifications, AppResources.Cancel, null, texts));
            // An answer that is not one of the texts, such as the cancel button, gives -1 and
            // nothing changes. Nothing changes either until a load has succeeded.
            if (chosen < 0 || !_loaded)
                return;

            // With _loaded off, setting the mode and clearing both switches does not trigger three
            // separate saves. The single Save below then sends all three values.
            _loaded = false;
            NotificationsMode = modes[chosen];
            if (NotificationsMode == ReceiveNotificationsMode.Disabled)
                NotificationsPush = NotificationsEmail = false;
            _loaded = true;
            Save();
        }

        /// <summary>
        /// Saves the current values; skipped while they are being loaded or changed together.
        /// </summary>
        private async void Save()
        {
            if (!_loaded)
                return;
            try
            {
                _userData.UserSettings.ReceiveNotificationsMode = (int)NotificationsMode;
                _userData.UserSettings.ReceiveNotificationsByPush = NotificationsPush ? 1 : 0;
                _userData.UserSettings.ReceiveNotificationsByEmail = NotificationsEmail ? 1 : 0;
                // Save is async void, so its callers cannot observe failures; both a false result
                // and an exception end here in the same alert. The values on screen are not rolled
                // back.
                if (!await _authenticationService.SetUserData(_userData))
                    await DialogService.ShowAlertAsync(AppResources.ErrorSavingData, AppResources.Notifications, AppResources.Ok);
            }
            catch (Exception)
            {
                await DialogService.ShowAlertAsync(AppResources.ErrorSavingData, AppResources.Notifications, AppResources.Ok);
            }
        }
    }
}
