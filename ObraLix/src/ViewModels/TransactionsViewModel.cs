/*
 * Loads the merchant's sales for one period and publishes them twice: as banners and as the
 * per-date list for the chart. InitializeAsync and OnSelectPeriodSalesCommand both go through
 * LoadSalesAsync. That method has CommonMonitorDetaiViewModel pick the period, fetch the sales and
 * build the banners. ConnectedControlStatus reports whether the last load succeeded, had no
 * internet, or failed.
 */
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Interfaces;
using ObraLix.Models;
using ObraLix.Models.Transactions;
using ObraLix.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// The merchant's sales summary and chart for the chosen period.
    /// </summary>
    public class TransactionsViewModel : ViewModelBase
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IDevicesService _devicesService;

        public TransactionsViewModel(IAuthenticationService authenticationService, IDevicesService devicesService)
        {
            _authenticationService = authenticationService;
            _devicesService = devicesService;
            // The command parameter is passed untyped to SelectPeriod, which turns it into a
            // period.
            OnSelectPeriodSalesCommand = new Command<object>(async p => await LoadSalesAsync(p));
        }

        public ICommand OnSelectPeriodSalesCommand { get; }

        /// <summary>
        /// Each view model gets its own list from Period.CreateNewPeriods, and SelectPeriod chooses
        /// among these entries.
        /// </summary>
        public List<Period> PeriodsSales { get; } = Period.CreateNewPeriods();

        private Period _periodSalesSelected;
        public Period PeriodSalesSelected { get => _periodSalesSelected; set => SetAndRaisePropertyChanged(ref _periodSalesSelected, value); }

        private bool _isSalesLoading;
        public bool IsSalesLoading { get => _isSalesLoading; set => SetAndRaisePropertyChanged(ref _isSalesLoading, value); }

        private ObservableCollection<Banner> _bannersSales;
        public ObservableCollection<Banner> BannersSales { get => _bannersSales; set => SetAndRaisePropertyChanged(ref _bannersSales, value); }

        private List<TransactionsPerDateTime> _salesPerDateTime;
        public List<TransactionsPerDateTime> SalesPerDateTime { get => _salesPerDateTime; set => SetAndRaisePropertyChanged(ref _salesPerDateTime, value); }

        /// <summary>
        /// Passes no parameter, so the period comes from SelectPeriod given null and the current
        /// selection.
        /// </summary>
        public override Task InitializeAsync(params object[] parameters) => LoadSalesAsync(null);

        private async Task LoadSalesAsync(object parameter)
        {
            IsSalesLoading = true;
            try
            {
                var merchant = _authenticationService.CurrentMerchant;
                // The selection is stored before the fetch, so the chosen period stays shown even
                // when the fetch fails.
                var period = PeriodSalesSelected = CommonMonitorDetaiViewModel.SelectPeriod(PeriodsSales, parameter, PeriodSalesSelected);
                var sales = await CommonMonitorDetaiViewModel.GetSalesAsync(_devicesService, period, string.Empty, merchant);
                // The banners and the chart list are both built from the same sales result. If an
                // exception occurs, both keep their previous values.
                BannersSales = CommonMonitorDetaiViewModel.SalesBanners(sales, merchant);
                SalesPerDateTime = sales;
                ConnectedControlStatus = ConnectedControlStatus.Normal;
            }
            catch (NoInternetException)
            {
                ConnectedControlStatus = ConnectedControlStatus.NoInternet;
            }
            catch (Exception)
            {
                ConnectedControlStatus = ConnectedControlStatus.Error;
            }
            finally
            {
                // Runs on success and on every caught error, so the loading indicator is always
                // cleared.
                IsSalesLoading = false;
            }
        }
    }
}
