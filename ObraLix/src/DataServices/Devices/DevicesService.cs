/*
 * Every public read builds a request object carrying the app code plus its own fields (device,
 * alarm, period or merchant), posts it through Post to the single data path, and unwraps the
 * returned record array with Records. The current merchant is read from the authentication service
 * on each call, and its auth code authorizes the post. Some results are changed before they are
 * returned: sales and partial-sales amounts are converted with the merchant's currency, and
 * counters are turned into the Counters model. GetMerchantInfo also writes its answer back onto
 * the merchant and, for the current one, through the authentication service.
 */
using ObraLix.DataServices.Alarms;
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Counters;
using ObraLix.DataServices.Interfaces;
using ObraLix.DataServices.Merchants;
using ObraLix.DataServices.Transactions;
using ObraLix.Helpers;
using ObraLix.Models;
using ObraLix.Models.Alarms;
using ObraLix.Models.Counters;
using ObraLix.Models.Devices;
using ObraLix.Models.Merchants;
using ObraLix.Models.Transactions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObraLix.DataServices.Devices
{
    /// <summary>
    /// Reads the current merchant's data from the cloud API: each call posts its request class
    /// with the merchant's auth code and returns the response's records. A refused or failed call
    /// gives no records (RequestProvider returns null).
    /// </summary>
    public class DevicesService : IDevicesService
    {
        /// <summary>
        /// All reads share this one path; the request class decides what is asked.
        /// </summary>
        private const string DataUri = "api/data";

        private readonly IRequestProvider _requestProvider;
        private readonly IAuthenticationService _authenticationService;

        public DevicesService(IRequestProvider requestProvider, IAuthenticationService authenticationService)
        {
            _requestProvider = requestProvider;
            _authenticationService = authenticationService;
        }

        /// <summary>
        /// Read on every use rather than cached, so a merchant change takes effect on the next
        /// call.
        /// </summary>
        private Merchant Merchant => _authenticationService.CurrentMerchant;

        private static string AppCode => AppSettings.AppCode;

        private Task<TResponse> Post<TResponse>(BaseRequest request)
        {
            // With no current merchant, the auth code sent is null.
            return _requestProvider.PostAsync<BaseRequest, TResponse>(DataUri, request, Merchant?.AuthCode);
        }

        /// <summary>
        /// A null result or a null Record gives a new empty array, so callers can enumerate the
        /// result without null checks.
        /// </summary>
        private static IEnumerable<T> Records<T>(BaseResult<T> result) => result?.Record ?? new T[0];

        public async Task<IEnumerable<HeaderDeviceStatus>> GetHeadersDevicesStatus()
        {
            var response = await Post<GetHeadersDeviceStatusResponse>(new GetHeadersDeviceStatusRequest(AppCode));
            // Same empty fallback as Records, written out for the header response.
            return response?.HeadersDeviceStatus?.Record ?? new HeaderDeviceStatus[0];
        }

        public async Task<IEnumerable<HealthyDeviceStatus>> GetHealthyDeviceStatus()
        {
            var response = await Post<GetHealthyDevicesResponse>(new GetHealthyDevicesRequest(AppCode));
            // Materialized into a list so the text set below stays on the objects that are
            // returned.
            var devices = Records(response?.Devices).ToList();
            // The text uses the current merchant at call time, so a merchant change made after
            // this call does not update it.
            devices.ForEach(d => d.PartialSalesString = d.PartialSales.ToMerchantCurrencyString(Merchant));
            return devices;
        }

        public async Task<IEnumerable<DeviceInfo>> GetNotHealthyDeviceStatus()
        {
            var response = await Post<GetNotHealthyDevicesResponse>(new GetNotHealthyDevicesRequest(AppCode));
            return Records(response?.Devices);
        }

        public async Task<DeviceInfo> GetDeviceInfo(string deviceId)
        {
            var response = await Post<GetDeviceInfoResponse>(new GetDeviceInfoRequest(AppCode, deviceId));
            // Only the first record is kept; no record gives null.
            return Records(response?.DeviceInfo).FirstOrDefault();
        }

        public Task<IEnumerable<Alarm>> GetActiveAlarms()
        {
            // Sends the same request as the overload, with an empty device id.
            return GetActiveAlarms("");
        }

        public async Task<IEnumerable<Alarm>> GetActiveAlarms(string deviceId)
        {
            var response = await Post<GetActiveAlarmsResponse>(new GetActiveAlarmsRequest(AppCode, deviceId));
            return Records(response?.ActiveAlarms);
        }

        public async Task<Event> GetAlarmsDetails(string alarmId)
        {
            var response = await Post<GetAlarmsDetailsResponse>(new GetAlarmsDetailsRequest(AppCode, alarmId));
            return Records(response?.Details).FirstOrDefault();
        }

        /// <summary>
        /// The device's last events that fall in the period.
        /// </summary>
        public async Task<IEnumerable<Event>> GetEventsPerPeriod(string deviceId, Period period)
        {
            // The period is applied here, not by the server: only events returned by the
            // last-events call can appear.
            var events = await GetLastEvents(deviceId);
            // Both ends are inclusive. With StartDate at midnight and EndDate at EndOfDay of the
            // same day, an event at exactly midnight or at 23:59:59 is kept.
            return events.Where(e => e.ReadDateTime >= period.StartDate && e.ReadDateTime <= period.EndDate).ToList();
        }

        public async Task<Models.Counters.Counters> GetCurrentCountersStatus(string deviceId)
        {
            var response = await Post<GetCurrentCounterStatusResponse>(new GetCounterStatusRequest(AppCode, deviceId));
            // The first record is converted with the current merchant; no record gives null.
            return Records(response?.CountersStatus).FirstOrDefault()?.ToCounters(Merchant);
        }

        public async Task<IEnumerable<Event>> GetLastEvents(string deviceId)
        {
            var response = await Post<GetLastEventsResponse>(new GetLastEventsRequest(AppCode, deviceId));
            return Records(response?.Events);
        }

        public async Task<IEnumerable<AlarmPerDateTime>> GetAlarmsPerDate(string deviceId, Period period)
        {
            // The period's start and end go in the request; the grouping by day comes from the
            // server's answer.
            var response = await Post<GetAlarmsPerDaysResponse>(new GetAlarmsPerDaysRequest(AppCode, deviceId, period.StartDate, period.EndDate));
            return Records(response?.Alarms);
        }

        public async Task<IEnumerable<AlarmPerDateTime>> GetAlarmsPerHour(string deviceId, Period period)
        {
            var response = await Post<GetAlarmsPerHoursResponse>(new GetAlarmsPerHoursRequest(AppCode, deviceId, period.StartDate, period.EndDate));
            return Records(response?.Alarms);
        }

        public async Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerDate(Period period, string deviceId = "")
        {
            var response = await Post<GetSalesPerDaysResponse>(new GetSalesPerDaysRequest(AppCode, period.StartDate, period.EndDate, deviceId));
            // The decimal amounts are added before returning.
            return WithDecimals(Records(response?.Sales));
        }

        public async Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerHour(Period period, string deviceId = "")
        {
            var response = await Post<GetSalesPerHoursResponse>(new GetSalesPerHoursRequest(AppCode, period.StartDate, period.EndDate, deviceId));
            return WithDecimals(Records(response?.Sales));
        }

        public Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerPeriod(Period period, string deviceId = "")
        {
            // PeriodGroup.Hour asks for hourly sales; every other group asks for daily sales.
            return period.PeriodGroup == PeriodGroup.Hour ? GetSalesPerHour(period, deviceId) : GetSalesPerDate(period, deviceId);
        }

        /// <summary>
        /// Asks with the current merchant's auth code, so the merchant must be current first. The
        /// info is set on the merchant given and kept with the current merchant, whose currency
        /// the money texts use.
        /// </summary>
        public async Task<MerchantInfo> GetMerchantInfo(Merchant merchant)
        {
            // The request carries merchant.MerchantId, while the check below compares Id.
            var response = await Post<GetMerchantInfoResponse>(new GetMerchantInfoRequest(AppCode, merchant.MerchantId));
            // Overwritten even when no record comes back, leaving MerchantInfo null.
            merchant.MerchantInfo = Records(response?.MerchantInfo).FirstOrDefault();
            // Compared by Id, so another instance of the current merchant replaces the stored one
            // and carries the new info.
            if (merchant.Id == Merchant?.Id)
                _authenticationService.SetCurrentMerchant(merchant);
            return merchant.MerchantInfo;
        }

        private IEnumerable<TransactionsPerDateTime> WithDecimals(IEnumerable<TransactionsPerDateTime> sales)
        {
            // Materialized once so the values set below are on the same objects the caller
            // receives.
            var list = sales.ToList();
            foreach (var sale in list)
            {
                // Each raw amount is kept and a converted copy is set next to it, using the
                // current merchant at call time.
                sale.SalesCashValueWithDecimals = sale.SalesCashValue.ToMerchantCurrency(Merchant);
                sale.SalesCashlessValueWithDecimals = sale.SalesCashlessValue.ToMerchantCurrency(Merchant);
                sale.RechargesValueWithDecimals = sale.RechargesValue.ToMerchantCurrency(Merchant);
            }
            return list;
        }
    }
}
