/*
 * Turns a view model type into its page and places that page by kind, with
 * Application.Current.MainPage as the state every method reads and changes. CreatePage builds the
 * page with a view model from the container, the placing branch decides where it goes, and
 * StartAsync runs the view model's loading only after the page is shown. InitializeAsync picks the
 * login or main route from the authentication state. The merchant-taking overload switches the
 * current merchant before any page is built. The back-stack helpers act on the navigation page
 * found by CurrentNavigation.
 */
using ObraLix.DataServices.Interfaces;
using ObraLix.Pages;
using ObraLix.Pages.Settings;
using ObraLix.Pages.CustomDevices;
using ObraLix.Services.Interfaces;
using ObraLix.ViewModels;
using ObraLix.ViewModels.Base;
using ObraLix.ViewModels.CustomDevices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObraLix.Services
{
    /// <summary>
    /// Opens the page of each view model. The login page and the main page replace the
    /// application's page; the menu's pages become the root of the main page's detail; any other
    /// page is pushed on the current navigation.
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Keys must be the exact view model type passed in. A base type or an unlisted type makes
        /// CreatePage throw, so each new page needs its pair here.
        /// </summary>
        private static readonly Dictionary<Type, Type> Mappings = new Dictionary<Type, Type>
        {
            { typeof(LoginViewModel), typeof(LoginPage) },
            { typeof(MainViewModel), typeof(MainPage) },
            { typeof(HomeViewModel), typeof(HomePage) },
            { typeof(MonitorsViewModel), typeof(MonitorsPage) },
            { typeof(AlarmsViewModel), typeof(AlarmsPage) },
            { typeof(AlarmsActivedViewModel), typeof(AlarmsActivedPage) },
            { typeof(AlarmDetailViewModel), typeof(AlarmDetailPage) },
            { typeof(EventsTimelineViewModel), typeof(EventTimeLinePage) },
            { typeof(CounterStatusViewModel), typeof(CountersStatusPage) },
            { typeof(TransactionsViewModel), typeof(TransactionsPage) },
            { typeof(MapViewModel), typeof(MapPage) },
            { typeof(SettingsViewModel), typeof(SettingsPage) },
            { typeof(NotificationsSettingsViewModel), typeof(NotificationsSettingsPage) },
            { typeof(AcknowledgementViewModel), typeof(AcknowledgementPage) },
            { typeof(AboutViewModel), typeof(AboutPage) },
            { typeof(TalronixMonitorDetailViewModel), typeof(TalronixMonitorDetailPage) },
            { typeof(CashlogyMonitorDetailViewModel), typeof(CashlogyMonitorDetailPage) }
        };

        /// <summary>
        /// When the main page is a master-detail, these page types become a new detail root instead
        /// of being pushed, which drops the previous detail's stack.
        /// </summary>
        private static readonly Type[] MenuPages = { typeof(HomePage), typeof(MonitorsPage), typeof(AlarmsPage), typeof(TransactionsPage), typeof(SettingsPage) };

        private readonly IAuthenticationService _authenticationService;
        private readonly ISettingsService _settingsService;
        private readonly IDevicesService _devicesService;

        public NavigationService(IAuthenticationService authenticationService, ISettingsService settingsService, IDevicesService devicesService)
        {
            _authenticationService = authenticationService;
            _settingsService = settingsService;
            _devicesService = devicesService;
        }

        /// <summary>
        /// The detail's navigation page when the main page is a master-detail, else the main page
        /// itself if it is a navigation page, else null. It is read anew on every use, so it
        /// follows changes to MainPage.
        /// </summary>
        private static NavigationPage CurrentNavigation =>
            (Application.Current.MainPage as MasterDetailPage)?.Detail as NavigationPage ?? Application.Current.MainPage as NavigationPage;

        public Task InitializeAsync()
        {
            if (_authenticationService.IsAuthenticated)
                return NavigateToAsync<MainViewModel>();

            return NavigateToAsync<LoginViewModel>();
        }

        public Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase
        {
            return NavigateToAsync(typeof(TViewModel));
        }

        public Task NavigateToAsync<TViewModel>(params object[] parameter) where TViewModel : ViewModelBase
        {
            return NavigateToAsync(typeof(TViewModel), parameter);
        }

        public async Task NavigateToAsync<TViewModel>(string MerchantId, params object[] parameter) where TViewModel : ViewModelBase
        {
            // The merchant is switched and its info loaded before the page is created, so the view
            // model's initialization already sees the chosen merchant.
            await ChangeMerchantAsync(MerchantId);
            await NavigateToAsync(typeof(TViewModel), parameter);
        }

        /// <summary>
        /// Makes the merchant current and, when it changes, reads its info as the menu does, so
        /// its money texts show its currency.
        /// </summary>
        private async Task ChangeMerchantAsync(string merchantId)
        {
            // The old id is taken before ChangeMerchant so a change can be detected. With no
            // merchant before, it is null, and any merchant afterwards counts as changed.
            var currentId = _authenticationService.CurrentMerchant?.Id;
            _authenticationService.ChangeMerchant(merchantId);
            var merchant = _authenticationService.CurrentMerchant;
            // Asking for the same merchant again skips the info request; when no current merchant
            // results, nothing is loaded.
            if (merchant != null && merchant.Id != currentId)
                merchant.MerchantInfo = await _devicesService.GetMerchantInfo(merchant);
        }

        public Task NavigateToAsync(Type viewModelType)
        {
            return NavigateToAsync(viewModelType, new object[0]);
        }

        public async Task NavigateToAsync(Type viewModelType, params object[] parameter)
        {
            var page = CreatePage(viewModelType, parameter);

            if (page is LoginPage)
            {
                // Login becomes a new navigation root, so Back cannot reach any page of the
                // previous tree.
                Application.Current.MainPage = new CustomNavigationPage(page);
            }
            else if (page is MainPage mainPage)
            {
                // A pending alarm (from a push notification) opens over Home, under its merchant.
                var pendingAlarm = await _settingsService.HasAlarmPending() ? await _settingsService.GetPendingAlarm() : null;
                if (pendingAlarm != null)
                {
                    // The pending alarm is cleared before it is opened, so a later return to the
                    // main page does not open it again.
                    _settingsService.EmptyPendingAlarm();
                    await ChangeMerchantAsync(pendingAlarm.MerchantId);
                }

                // The main page must be the application's page before Home is opened, because only
                // then does Home take the menu-page branch and become the detail root.
                var menuViewModel = ViewModelLocator.Instance.Resolve<MenuViewModel>();
                mainPage.Master.BindingContext = menuViewModel;
                Application.Current.MainPage = mainPage;
                // Started by hand because the StartAsync call at the end of this method targets
                // the main page's own view model, not the master's.
                await menuViewModel.StartAsync(new object[0]);
                await NavigateToAsync<HomeViewModel>();

                if (pendingAlarm != null)
                    await NavigateToAsync<AlarmDetailViewModel>(pendingAlarm.MerchantId, pendingAlarm.AlarmId);
            }
            else if (Application.Current.MainPage is MasterDetailPage masterDetail && MenuPages.Contains(page.GetType()))
            {
                // The menu page replaces the detail and the menu panel closes.
                masterDetail.Detail = new CustomNavigationPage(page);
                masterDetail.IsPresented = false;
            }
            else if (CurrentNavigation != null)
            {
                // Any other page goes on top of the current stack.
                await CurrentNavigation.PushAsync(page);
            }
            else
            {
                // With no navigation page to push onto, the page becomes the root of a new one.
                Application.Current.MainPage = new CustomNavigationPage(page);
            }

            // Runs after the page is placed; for the main page, this happens after Home and any
            // alarm detail have already been opened. The cast throws if the page's BindingContext
            // is not a ViewModelBase.
            await ((ViewModelBase)page.BindingContext).StartAsync(parameter);
        }

        public Task NavigateBackAsync()
        {
            // With no navigation page, nothing is popped and a completed task is returned.
            return CurrentNavigation?.PopAsync() ?? Task.CompletedTask;
        }

        public Task RemoveLastFromBackStackAsync()
        {
            var navigation = CurrentNavigation?.Navigation;
            if (navigation != null && navigation.NavigationStack.Count > 1)
            {
                // Removes the page just below the top. For example, on a stack A, B, C it removes
                // B, so Back from C goes to A. With one page or none, nothing happens.
                navigation.RemovePage(navigation.NavigationStack[navigation.NavigationStack.Count - 2]);
            }
            return Task.CompletedTask;
        }

        public void ClearStack()
        {
            var navigation = CurrentNavigation?.Navigation;
            if (navigation == null)
                return;

            // Every page but the top is removed: on A, B, C, Take(Count - 1) yields A and B.
            // ToList copies them first, so the stack is not enumerated while it changes.
            foreach (var page in navigation.NavigationStack.Take(navigation.NavigationStack.Count - 1).ToList())
            {
                navigation.RemovePage(page);
            }
        }

        /// <summary>
        /// Creates the page of the view model with the view model as its BindingContext, and hands
        /// the parameters to the page when it takes them.
        /// </summary>
        private static Page CreatePage(Type viewModelType, object[] parameter)
        {
            // An unmapped view model fails here with an exception instead of producing a null
            // page.
            if (!Mappings.TryGetValue(viewModelType, out var pageType))
                throw new KeyNotFoundException($"No page for {viewModelType.Name}");

            // Each mapped page type needs a public parameterless constructor for this call.
            var page = (Page)Activator.CreateInstance(pageType);
            // View models are registered as transient in the container, so each new page gets a
            // fresh instance.
            page.BindingContext = ViewModelLocator.Instance.Resolve(viewModelType);
            (page as IPageWithParameters)?.InitializeWith(parameter);
            return page;
        }
    }
}
