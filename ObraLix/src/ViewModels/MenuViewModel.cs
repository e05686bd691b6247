/*
 * Backs the side menu: a fixed list of pages, the signed-in user's merchants and a log out
 * command. InitializeAsync reads the merchant list and the current merchant from the
 * authentication service. It selects that merchant through the field directly, so no merchant
 * change is triggered. Later, picking a different merchant makes it current, loads its info and
 * opens Home. Picking a page navigates to it and clears the selection. Log out informs the server,
 * clears all settings and returns to the login page.
 */
using ObraLix.DataServices.Interfaces;
using ObraLix.Models;
using ObraLix.Models.Enums;
using ObraLix.Models.Merchants;
using ObraLix.Strings;
using ObraLix.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// The side menu: the user's merchants, the pages and log out.
    /// </summary>
    public class MenuViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IDevicesService _devicesService;
        private readonly ISettingsService _settingsService;

        public MenuViewModel(IAuthenticationService authenticationService, IDevicesService devicesService, ISettingsService settingsService)
        {
            _authenticationService = authenticationService;
            _devicesService = devicesService;
            _settingsService = settingsService;
            LogoutCommand = new Command(async () => await LogoutAsync());
        }

        public List<HomeMenuItem> MenuItems { get; } = new List<HomeMenuItem>
        {
            new HomeMenuItem { MenuItemType = MenuItemType.Home, Title = AppResources.Home, ViewModelType = typeof(HomeViewModel) },
            new HomeMenuItem { MenuItemType = MenuItemType.Monitors, Title = AppResources.Monitors, ViewModelType = typeof(MonitorsViewModel) },
            new HomeMenuItem { MenuItemType = MenuItemType.Events, Title = AppResources.Alarms, ViewModelType = typeof(AlarmsViewModel) },
            new HomeMenuItem { MenuItemType = MenuItemType.Transactions, Title = AppResources.Transactions, ViewModelType = typeof(TransactionsViewModel) },
            new HomeMenuItem { MenuItemType = MenuItemType.Settings, Title = AppResources.Settings, ViewModelType = typeof(SettingsViewModel) }
        };

        private List<Merchant> _merchants;
        public List<Merchant> Merchants
        {
            get => _merchants;
            set => SetAndRaisePropertyChanged(ref _merchants, value);
        }

        private Merchant _selectedMerchant;
        /// <summary>
        /// Choosing another merchant makes it current, loads its info and opens Home.
        /// </summary>
        public Merchant SelectedMerchant
        {
            get => _selectedMerchant;
            set
            {
                // changed is computed before the field is overwritten. It is false for null and
                // for any merchant with the same Id, so re-selecting the current merchant does
                // nothing.
                var changed = value != null && value.Id != _selectedMerchant?.Id;
                if (SetAndRaisePropertyChanged(ref _selectedMerchant, value) && changed)
                    ChangeMerchantAsync(value);
            }
        }

        private HomeMenuItem _selectedMenuItem;
        /// <summary>
        /// Opens the item's page and clears the selection, so the same item can be chosen again.
        /// </summary>
        public HomeMenuItem SelectedMenuItem
        {
            get => _selectedMenuItem;
            set
            {
                SetAndRaisePropertyChanged(ref _selectedMenuItem, value);
                if (value == null)
                    return;
                // Navigation is not awaited, so the selection is cleared right away.
                NavigationService.NavigateToAsync(value.ViewModelType);
                // This nested set raises PropertyChanged for null and then returns at the null
                // check above.
                SelectedMenuItem = null;
            }
        }

        public ICommand LogoutCommand { get; }

        public override Task InitializeAsync(params object[] parameters)
        {
            Merchants = _authenticationService.MerchantList;
            var currentId = _authenticationService.CurrentMerchant?.Id;
            // Matching is by Id; with no current merchant or no match, the selection is null.
            // Assigning the field skips the setter's change logic, and the explicit notification
            // on the next line still updates the binding.
            _selectedMerchant = Merchants?.FirstOrDefault(m => m.Id == currentId);
            RaisePropertyChanged(nameof(SelectedMerchant));
            return Task.CompletedTask;
        }

        private async void ChangeMerchantAsync(Merchant merchant)
        {
            try
            {
                // The merchant is made current before its info is requested. If that request
                // fails, the merchant stays current and an alert is shown instead of navigating.
                _authenticationService.SetCurrentMerchant(merchant);
                merchant.MerchantInfo = await _devicesService.GetMerchantInfo(merchant);
                await NavigationService.NavigateToAsync<HomeViewModel>();
            }
            catch (Exception)
            {
                await DialogService.ShowAlertAsync(AppResources.ErrorGettingData, AppResources.Merchant, AppResources.Ok);
            }
        }

        private async Task LogoutAsync()
        {
            try
            {
                await _authenticationService.LogoutAsync();
            }
            catch (Exception)
            {
                // The session is dropped locally even when the server can't be told.
            }
            // Settings are cleared after the server call, whether that call succeeded or failed.
            _settingsService.RemoveAll();
            await NavigationService.NavigateToAsync<LoginViewModel>();
        }
    }
}
