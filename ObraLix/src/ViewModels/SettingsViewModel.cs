/*
 * Provides commands that open the notifications, acknowledgement and about pages through the
 * navigation service, and one that opens the privacy policy address with Device.OpenUri.
 * InitializeAsync fills Version from the platform's IAppVersion service and completes
 * synchronously.
 */
using ObraLix.Services;
using ObraLix.ViewModels.Base;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// The settings entries and the app version.
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// There is no privacy page or setting; the policy is a web page.
        /// </summary>
        public const string PrivacyUrl = "https://www.obralix.example/privacy";

        public SettingsViewModel()
        {
            NavigateToNotificationsCommand = new Command(async () => await NavigationService.NavigateToAsync<NotificationsSettingsViewModel>());
            NavigateToAcknowledgmentCommand = new Command(async () => await NavigationService.NavigateToAsync<AcknowledgementViewModel>());
            NavigateToAboutUsCommand = new Command(async () => await NavigationService.NavigateToAsync<AboutViewModel>());
            // Opens the address outside the app rather than navigating to a page.
            NavigateToPrivacyCommand = new Command(() => Device.OpenUri(new Uri(PrivacyUrl)));
        }

        public ICommand NavigateToNotificationsCommand { get; }
        public ICommand NavigateToAcknowledgmentCommand { get; }
        public ICommand NavigateToAboutUsCommand { get; }
        public ICommand NavigateToPrivacyCommand { get; }

        private string _version;
        /// <summary>
        /// "version (build)", for example "1.2 (34)".
        /// </summary>
        public string Version { get => _version; set => SetAndRaisePropertyChanged(ref _version, value); }

        public override Task InitializeAsync(params object[] parameters)
        {
            // If no IAppVersion implementation is registered, Get returns null and the
            // null-conditional leaves info null. Version then becomes empty instead of the call
            // throwing.
            var info = DependencyService.Get<IAppVersion>()?.GetVersionInfo();
            Version = info == null ? string.Empty : $"{info.Version} ({info.Build})";
            // Nothing here is awaited, so an already completed task is returned.
            return Task.CompletedTask;
        }
    }
}
