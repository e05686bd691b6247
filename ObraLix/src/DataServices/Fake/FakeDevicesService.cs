/*
 * Serves fixed sample devices, alarms, daily transaction counts, status headers and merchant
 * settings through IDevicesService, with no storage or network behind it. The sample lists are
 * static, so every instance reads the same objects, and the methods return them whole, filter
 * them, or pick from them by index. Several methods first await a short Task.Delay so they finish
 * asynchronously, as a remote call would. Every method that takes a device id ignores it, and the
 * remaining queries return empty sequences, a fresh object or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ObraLix.DataServices.Interfaces;
using ObraLix.Models;
using ObraLix.Models.Alarms;
using ObraLix.Models.Counters;
using ObraLix.Models.Devices;
using ObraLix.Models.Merchants;
using ObraLix.Models.Transactions;

namespace ObraLix.DataServices.Fake
{
    /// <summary>
    /// Sample data for testing. The lists are static, so they are built once when the type
    /// initializes and shared by every instance.
    /// </summary>
    public class FakeDevicesService : IDevicesService
    {
        /// <summary>
        /// Must stay declared above the lists, because static fields initialize in text order and
        /// an earlier list would see 0. It links the healthy sample device to alarm 12345.
        /// </summary>
        static int DeviceId1 = 7005708;
        /// <summary>
        /// Holds one device, whose id text "7005708" comes from DeviceId1 at type initialization.
        /// GetHealthyDeviceStatus returns this same list object on every call.
        /// </summary>
        readonly static List<HealthyDeviceStatus> _healtyDevicesStatus = new List<HealthyDeviceStatus>
            {
                new HealthyDeviceStatus
                {
                    // PartialSalesString is set by hand and not formatted from PartialSales, so
                    // changing one leaves the other as it was.
                    Alias = "test 1",
                    Criticity = Criticity.Ok,
                    DeviceId = DeviceId1.ToString(),
                    DeviceModel = "Unica",
                    DeviceSerial = "999999",
                    PercentStock = 76,
                    IsOnline = true,
                    PartialSales = 1200,
                    PartialSalesString="1200€",
                    Temperature=4.0f,
                     DeviceType="Vendtech Engine",
                      Group="",
                       LastAuditTimestamp=new DateTime(2018, 6,3, 12, 39, 36) ,
                        LastCollect=new DateTime(2018,6,2, 11, 12, 13) ,
                         Version="1.0"
                        
                  }
          };

        /// <summary>
        /// Holds one device, which GetNotHealthyDeviceStatus returns as this same list object. No
        /// sample alarm carries its id "avhwstfzvp".
        /// </summary>
        readonly static List<DeviceInfo> _notHealthyDeviceStatus = new List<DeviceInfo>
            {
                new DeviceInfo
                {
                    // The sales figures are independent literals: 0 cash sales worth 0 and 215
                    // cashless sales worth 4309. Criticity is Blocking although NumberAlarmsError
                    // is 0, because no field here is computed from another.
                    SalesCashValue=0,
                    DeviceModel="Unica change giver",
                    PercentSignal=77,
                    SalesCashlessCount=215,
                    Alias="MISTO 10",
                    Latitude=45.715624899999995,
                    SalesCashCount=0,
                    RechargesCount=0,
                    Group="",
                    SalesCashlessValue=4309,
                    SignalCriticity=Criticity.Ok,
                    NumberAlarmsWarning=4,
                    IsOnline=true,
                    Longitude=11.390391099999999,
                    Manufacturer="Vendtech",
                    RechargesValue=0,
                    DeviceId="avhwstfzvp",
                    NumberAlarmsError=0,
                    PercentStock=100,
                    LastAuditTimestamp=new DateTime(2018,6, 4, 9, 38,46),
                    Criticity=Criticity.Blocking,
                    StockCriticity=Criticity.Ok,
                    DeviceSerial="91617219"
                }
            };

        /// <summary>
        /// The times are fixed relative to type initialization, not to each call. Windows based on
        /// the current time drift away from them while the app runs.
        /// </summary>
        readonly static List<Alarm> alarms = new List<Alarm>
        {
            new Alarm
            {
                // Eight entries. Only 12345 and 12347 are active. The last five share id 12349 and
                // identical fields, so anything keyed by alarm id sees repeats. Each DateTime.Now
                // is read separately, so the offsets (-15, -45, -52 and -55 minutes) also differ
                // by the tiny gaps between the reads.
                AlarmId="12345",
                DeviceId=DeviceId1.ToString(),
                ReadDateTime=DateTime.Now.AddMinutes(-15),
                IsActive=true,
                Message="Snack: General non-specific Food & Snack System fault",
                AlarmGroup=AlarmGroup.Fault,
                AlarmCriticity=Criticity.NonBlocking
            },
            new Alarm
            {
                AlarmId="12347",
                DeviceId="33333",
                ReadDateTime=DateTime.Now.AddMinutes(-45),
                IsActive=true,
                Message="Coin mechanism: A jam has occurred in the coin entry chute of the machine",
                AlarmGroup=AlarmGroup.Fault,
                AlarmCriticity=Criticity.Blocking
            },
            new Alarm
            {
                AlarmId="12348",
                DeviceId="33333",
                ReadDateTime=DateTime.Now.AddMinutes(-52),
                RepairDateTime=DateTime.Now.AddMinutes(-50),
                IsActive=false,
                Message="Control System: Selection PCB (a malfunction has been detected in the selection board)",
                AlarmGroup=AlarmGroup.Fault,
                AlarmCriticity=Criticity.NonBlocking
            },
            new Alarm
            {
                AlarmId="12349",
                DeviceId="33333",
                ReadDateTime=DateTime.Now.AddMinutes(-55),
                RepairDateTime=DateTime.Now.AddMinutes(-53),
                IsActive=false,
                Message="Hot beverages: Modifications made to Hot Drinks System",
                AlarmGroup=AlarmGroup.Notification
            },
            new Alarm
            {
                AlarmId="12349",
                DeviceId="33333",
                ReadDateTime=DateTime.Now.AddMinutes(-55),
                RepairDateTime=DateTime.Now.AddMinutes(-53),
                IsActive=false,
                Message="Hot beverages: Modifications made to Hot Drinks System",
                AlarmGroup=AlarmGroup.Notification
            },
            new Alarm
            {
                AlarmId="12349",
                DeviceId="33333",
                ReadDateTime=DateTime.Now.AddMinutes(-55),
                RepairDateTime=DateTime.Now.AddMinutes(-53),
                IsActive=false,
                Message="Hot beverages: Modifications made to Hot Drinks System",
                AlarmGroup=AlarmGroup.Notification
            },
            new Alarm
            {
                AlarmId="12349",
                DeviceId="33333",
                ReadDateTime=DateTime.Now.AddMinutes(-55),
                RepairDateTime=DateTime.Now.AddMinutes(-53),
                IsActive=false,
                Message="Hot beverages: Modifications made to Hot Drinks System",
                AlarmGroup=AlarmGroup.Notification
            },
            new Alarm
            {
                AlarmId="12349",
                DeviceId="33333",
                ReadDateTime=DateTime.Now.AddMinutes(-55),
                RepairDateTime=DateTime.Now.AddMinutes(-53),
                IsActive=false,
                Message="Hot beverages: Modifications made to Hot Drinks System",
                AlarmGroup=AlarmGroup.Notification
            }
        };

        /// <summary>
        /// Both entries carry alarm id 12345. Only the first is ever returned.
        /// </summary>
        readonly static List<Alarm> alarmsDetails = new List<Alarm>
        {
            new Alarm
            {
                // Only AlarmId and Subcode are set, so every other property keeps its default
                // value.
                AlarmId="12345",
                Subcode = "extractor"
            },
            new Alarm
            {
                 AlarmId="12345",
                 Subcode = "channel"
            }
        };

        /// <summary>
        /// Eight days, from seven days before type initialization through that day.
        /// </summary>
        readonly static List<TransactionsPerDate> transactionsPerDay = new List<TransactionsPerDate>
        {
            new TransactionsPerDate
            {
                // Each date keeps the time of day at type initialization, not midnight. The eight
                // counts sum to 130.
                Date = DateTime.Now.AddDays(-7),
                Count = 10
            },
            new TransactionsPerDate
            {
                Date = DateTime.Now.AddDays(-6),
                Count = 13
            },
            new TransactionsPerDate
            {
                Date = DateTime.Now.AddDays(-5),
                Count = 20
            },
            new TransactionsPerDate
            {
                Date = DateTime.Now.AddDays(-4),
                Count = 15
            },
            new TransactionsPerDate
            {
                Date = DateTime.Now.AddDays(-3),
                Count = 17
            },
            new TransactionsPerDate
            {
                Date = DateTime.Now.AddDays(-2),
                Count = 25
            },
            new TransactionsPerDate
            {
                Date = DateTime.Now.AddDays(-1),
                Count = 20
            },
            new TransactionsPerDate
            {
                Date = DateTime.Now.AddDays(0),
                Count = 10
            },
        };

        readonly static List<Models.Counters.Counters> currentCounterStatus = new List<Models.Counters.Counters> { };

        public Task<IEnumerable<Alarm>> GetActiveAlarms()
        {
            // Yields alarms 12345 and 12347. The filter is deferred and runs when the caller
            // enumerates.
            return Task.FromResult(alarms.Where(a => a.IsActive));
        }

        public Task<IEnumerable<Alarm>> GetActiveAlarms(string deviceId)
        {
            // The deviceId argument is not used, so the result matches the parameterless overload.
            // For example, asking for "7005708" still yields alarm 12347, which belongs to
            // "33333".
            return Task.FromResult(alarms.Where(a => a.IsActive));
        }

        public Task<Event> GetAlarmsDetails(string alarmId)
        {
            // Always yields the first detail entry, with subcode "extractor".
            return Task.FromResult((Event)alarmsDetails.FirstOrDefault());
        }

        public async Task<IEnumerable<TransactionsPerDate>> GetSalesPerPeriod(string deviceId, Period period)
        {
            // Indexes 0 to 5 pick the first six days, from seven to two days back. The modulo
            // would wrap only past eight; for example, index 8 would map to 0.
            var data = Enumerable.Range(0, 6).Select(index => transactionsPerDay[index % transactionsPerDay.Count]);
            // Forces asynchronous completion, as a network call would.
            await Task.Delay(1);
            // The query runs when the caller enumerates it and yields the counts 10, 13, 20, 15,
            // 17 and 25, which sum to 100. The deviceId and period arguments are not read.
            return data;
        }

        /// <summary>
        /// Only ReadDateTime is compared, and deviceId is ignored. For example, a period from 50
        /// minutes before type initialization until now keeps 12345 (read at -15) and 12347 (read
        /// at -45), and drops 12348 (-52) and the 12349 entries (-55).
        /// </summary>
        public async Task<IEnumerable<Event>> GetEventsPerPeriod(string deviceId, Period period)
        {
            // The filter is deferred, so it runs against the period's bounds only when the result
            // is enumerated.
            await Task.Delay(1);
            // Both bounds are inclusive. For example, a period spanning the hour before type
            // initialization returns every sample alarm.
            return alarms.Where(a => a.ReadDateTime >= period.StartDate && a.ReadDateTime <= period.EndDate);
        }

        public async Task<Models.Counters.Counters> GetCurrentCountersStatus(string deviceId)
        {
            await Task.Delay(1);
            // Builds a new Counters on every call, with all properties at their defaults, whatever
            // deviceId is passed.
            return new Models.Counters.Counters();
        }

        public async Task<IEnumerable<Event>> GetLastEvents(string deviceId)
        {
            // Returns every sample alarm, active or not, after about one second.
            await Task.Delay(1000);
            // Hands back the static list itself, not a copy, so the five repeated 12349 entries
            // are included.
            return alarms;
        }

        /// <summary>
        /// Builds a new list on every call, so callers may change it without touching the other
        /// sample data.
        /// </summary>
        public Task<IEnumerable<HeaderDeviceStatus>> GetHeadersDevicesStatus()
        {
            // Sample totals across the three groups: 27 devices, 24 online and 9 alarms.
            return Task.FromResult<IEnumerable<HeaderDeviceStatus>>(new List<HeaderDeviceStatus>
            {
                new HeaderDeviceStatus
                {
                    // These counts are literals and are not derived from the sample device lists,
                    // which hold one device each. In every group CountOnline equals
                    // CountConnection.
                    Criticity=StatusDevice.Healthy,
                    CountDevices=20,
                    CountOnline=20,
                    CountConnection=20,
                    CountStock=20,
                    SumAlarms=0
                },
                new HeaderDeviceStatus
                {
                    Criticity=StatusDevice.Warning,
                    CountDevices=5,
                    CountOnline=3,
                    CountConnection=3,
                    CountStock=4,
                    SumAlarms=6
                },
                new HeaderDeviceStatus
                {
                    Criticity=StatusDevice.Error,
                    CountDevices=2,
                    CountOnline=1,
                    CountConnection=1,
                    CountStock=1,
                    SumAlarms=3
                }
            });
        }

        public async Task<IEnumerable<HealthyDeviceStatus>> GetHealthyDeviceStatus()
        {
            // Returns after about one second.
            await Task.Delay(1000);
            // Returns the static list object itself, so every call yields the same single device.
            return _healtyDevicesStatus;
        }

        public async Task<IEnumerable<DeviceInfo>> GetNotHealthyDeviceStatus()
        {
            // Returns after about one second.
            await Task.Delay(1000);
            // Returns the static list object itself, so every call yields the same single device.
            return _notHealthyDeviceStatus;
        }

        /// <summary>
        /// This and the following queries yield empty sequences, so callers must handle no data.
        /// </summary>
        public Task<IEnumerable<AlarmPerDateTime>> GetAlarmsPerDate(string deviceId, Period period)
        {
            return Task.FromResult(Enumerable.Empty<AlarmPerDateTime>());
        }

        /// <summary>
        /// The deviceId and period arguments are not read, and the sequence is always empty.
        /// </summary>
        public Task<IEnumerable<AlarmPerDateTime>> GetAlarmsPerHour(string deviceId, Period period)
        {
            return Task.FromResult(Enumerable.Empty<AlarmPerDateTime>());
        }

        public Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerDate(Period period, string deviceId = "")
        {
            // The deviceId default of "" makes no difference, because the argument is never read.
            return Task.FromResult(Enumerable.Empty<TransactionsPerDateTime>());
        }

        public Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerHour(Period period, string deviceId = "")
        {
            return Task.FromResult(Enumerable.Empty<TransactionsPerDateTime>());
        }

        public Task<DeviceInfo> GetDeviceInfo(string deviceId)
        {
            // No device info is available, so the result is null.
            return Task.FromResult<DeviceInfo>(null);
        }

        /// <summary>
        /// This overload takes the period first and returns an empty sequence. The overload that
        /// takes the device id first returns six days of counts instead.
        /// </summary>
        public Task<IEnumerable<TransactionsPerDateTime>> GetSalesPerPeriod(Period period, string deviceId = "")
        {
            return Task.FromResult(Enumerable.Empty<TransactionsPerDateTime>());
        }

        /// <summary>
        /// The merchant argument is never dereferenced, so any merchant, null included, gets the
        /// same "Test" merchant with id "12345" and language code "es".
        /// </summary>
        public Task<MerchantInfo> GetMerchantInfo(Merchant merchant)
        {
            // Builds a new instance on each call. The currency uses two decimals, "." as decimal
            // separator and the symbol after the amount.
            return Task.FromResult(new MerchantInfo
            {
                Name = "Test",
                MerchantId = "12345",
                Language = new MerchantLanguage { Code = "es", Culture = "es" },
                Currency = new MerchantCurrency
                {
                    Code = "eur",
                    Decimals = 2,
                    DecimalSeparator = ".",
                    Description = "Euro",
                    GlobalDecimals = 2,
                    Symbol = "€",
                    SymbolBefore = false,
                    ThousandSeparator = ",",
                }
            });
        }

    }
}
