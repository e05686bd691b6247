using ObraLix.Models;
using ObraLix.Models.Alarms;
using ObraLix.Models.Counters;
using ObraLix.Models.Devices;
using ObraLix.Models.Merchants;
using ObraLix.Models.Transactions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObraLix.DataServices.Interfaces
{
    /// <summary>
    /// Contract for reading device health, alarms, events, counters, sales and merchant data; every
    /// call is asynchronous and returns the whole result at once.
    /// </summary>
    public interface IDevicesService
    {
        /// <summary>
        /// Get the status counters of the devices on the merchant
        /// </summary>
        /// <returns>List of devices status</returns>
        Task<IEnumerable<HeaderDeviceStatus>> GetHeadersDevicesStatus();
        /// <summary>
        /// Get the list of healthy devices
        /// </summary>
        /// <returns>List of devices info</returns>
        Task<IEnumerable<HealthyDeviceStatus>> GetHealthyDeviceStatus();
        /// <summary>
        /// Get the list of warning and error devices
        /// </summary>
        /// <returns>List of devices info</returns>
        Task<IEnumerable<DeviceInfo>> GetNotHealthyDeviceStatus();
                /// <summary>
                /// Fetches the info of a single device identified by its id.
                /// </summary>
                Task<DeviceInfo> GetDeviceInfo(string deviceId);
        /// <summary>
        /// Get alarms that are active right now
        /// </summary>
        /// <returns>List of alarms</returns>
        Task<IEnumerable<Alarm>> GetActiveAlarms();
        /// <summary>
        /// Get alarms that are active right now
        /// </summary>
        /// <param name="deviceId">Id of the device</param>
        /// <returns>List of alarms</returns>
        Task<IEnumerable<Alarm>> GetActiveAlarms(string deviceId);
        /// <summary>
        /// Get the details of an alarm
        /// </summary>
        /// <param name="alarmId">The id of the alarm</param>
        /// <returns>The Alarm</returns>
        Task<Event> GetAlarmsDetails(string alarmId);
        /// <summary>
        /// Get the events that are happening on a device on the period of time selected
        /// </summary>
        /// <param name="deviceId">The id of the device</param>
        /// <param name="period">The period selected</param>
        /// <returns>List of events</returns>
        Task<IEnumerable<Event>> GetEventsPerPeriod(string deviceId, Period period);
        /// <summary>
        /// Get the current counters status for the device 
        /// </summary>
        /// <param name="deviceId">The id of the device</param>
        Task<Models.Counters.Counters> GetCurrentCountersStatus(string deviceId);
        /// <summary>
        /// Get the latest events of a device
        /// </summary>
        /// <param name="deviceId">The id of the device (can't be null)</param>
        /// <returns>List of events</returns>
        Task<IEnumerable<Event>> GetLastEvents(string deviceId);
        /// <summary>
        /// Get the number of alarms per date of certain period of time in a device
        /// </summary>
        /// <param name="deviceId">The id of a device (can't be null)</param>
        /// <param name="period">period of time</param>
        /// <returns>Alarms per Date</returns>
        Task<IEnumerable<AlarmPerDateTime>> GetAlarmsPerDate(string deviceId, Period period);
        /// <summary>
        /// Get the number of alarms per hour of a certain period of time in a device
        /// </summary>
        /// <param name="deviceId">The id of a device (can't be null)</param>
        /// <param name="period">period of time</param>
        /// <returns>Alarms Per Hour</returns>
        Task<IEnumerable<AlarmPerDateTime>> GetAlarmsPerHour(string deviceId, Period period);
        /// <summary>
        /// Get the total sales of a certain period of time, filtered by device if wanted
        /// </summary>
        /// <param name="deviceId">The id of a device (is optional)</param>
        /// <param name="period">period of time (it isn't optional)</param>
        /// <returns>sales per date</returns>
        Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerDate(Period period, string deviceId = "");
        /// <summary>
        /// Get the total sales per hour of a certain period of time, filtered by device if wanted
        /// </summary>
        /// <param name="deviceId">The id of a device (is optional)</param>
        /// <param name="period">period of time (it isn't optional)</param>
        /// <returns>sales per hour</returns>
        Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerHour(Period period, string deviceId = "");
        /// <summary>
        /// Get the total sales per period of a certain period of time, filtered by device if wanted
        /// </summary>
        /// <param name="deviceId">The id of a device (is optional)</param>
        /// <param name="period">period of time (it isn't optional)</param>
        /// <returns>sales per period</returns>
        Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerPeriod(Period period, string deviceId = "");
        /// <summary>
        /// Get the info about the merchant selected
        /// </summary>
        /// <param name="merchant">The merchant selected</param>
        /// <returns>The merchant info</returns>
        Task<MerchantInfo> GetMerchantInfo(Merchant merchant);

            }
}
