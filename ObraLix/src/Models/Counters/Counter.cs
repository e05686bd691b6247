/*
 * Flattens a device's counter status into a display model. The scalar totals are copied across as
 * they are, and the eight numbered tube fields become a list of eight Tube entries. Each entry
 * keeps the raw count and the per-item amount, and derives the tube total by multiplying them. It
 * also carries both amounts as strings formatted for the given merchant, so a view can bind to the
 * list without its own arithmetic or currency formatting.
 */
using ObraLix.Helpers;
using ObraLix.Models.Merchants;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ObraLix.Models.Counters
{
    /// <summary>
    /// Display model built by ToCounters; none of its scalar values are derived here, they are
    /// copied from the status as received.
    /// </summary>
    public class Counters
    {
        public string DeviceId { get; set; }
        public string DeviceSerial { get; set; }
        public DateTime Date { get; set; }
        public int BillCount { get; set; }
        public int BillValue { get; set; }
        public int CoinBoxValue { get; set; }
        /// <summary>
        /// Copied from the status, not summed from Tubes, so it need not equal the sum of the
        /// Tube.Value entries.
        /// </summary>
        public int AllTubesValue { get; set; }
        
        /// <summary>
        /// Holds eight entries in tube order when built by ToCounters.
        /// </summary>
        public List<Tube> Tubes { get; set; }
    }

    /// <summary>
    /// One tube's contents: CashItem is the amount of one item in the tube and Value is Count times
    /// CashItem, so Count 12 and CashItem 50 give Value 600.
    /// </summary>
    public class Tube
    {
        public string Name { get; set; }
        public int Count { get; set; }
        public int CashItem { get; set; }
        public int Value { get; set; }
        public string CashItemString { get; set; }
        public string ValueString { get; set; }
    }

    public static class CounterStatusExtensions
    {
        public static Counters ToCounters(this CounterStatus status, Merchant merchant)
        {
            // Prefix for the generated names, giving "Tube 1" through "Tube 8".
            string tube = "Tube";
            // The products are int arithmetic, so in the default unchecked context a count times
            // amount past int.MaxValue wraps around instead of throwing; the merchant is only
            // passed on to the formatting calls.
            return new Counters { Date = status.Date,
                DeviceId = status.DeviceId,
                DeviceSerial = status.DeviceSerial,
                BillCount = status.Bill_Count,
                BillValue = status.Bill_Value,
                CoinBoxValue = status.CoinBox_Value,
                AllTubesValue = status.AllTubes_Value,
                Tubes = new List<Tube>
                { 
                    new Tube { Name = $"{tube} 1", Count = status.Tube1_Count, CashItem = status.Tube1_Value, Value = status.Tube1_Count*status.Tube1_Value,
                         CashItemString = status.Tube1_Value.ToMerchantCurrencyString(merchant), ValueString = (status.Tube1_Count*status.Tube1_Value).ToMerchantCurrencyString(merchant)},
                    new Tube { Name = $"{tube} 2", Count = status.Tube2_Count, CashItem = status.Tube2_Value, Value = status.Tube2_Count*status.Tube2_Value,
                        CashItemString = status.Tube2_Value.ToMerchantCurrencyString(merchant), ValueString = (status.Tube2_Count*status.Tube2_Value).ToMerchantCurrencyString(merchant)},
                    new Tube { Name = $"{tube} 3", Count = status.Tube3_Count, CashItem = status.Tube3_Value, Value = status.Tube3_Count*status.Tube3_Value,
                        CashItemString = status.Tube3_Value.ToMerchantCurrencyString(merchant), ValueString = (status.Tube3_Count*status.Tube3_Value).ToMerchantCurrencyString(merchant)},
                    new Tube { Name = $"{tube} 4", Count = status.Tube4_Count, CashItem = status.Tube4_Value, Value = status.Tube4_Count*status.Tube4_Value,
                        CashItemString = status.Tube4_Value.ToMerchantCurrencyString(merchant), ValueString = (status.Tube4_Count*status.Tube4_Value).ToMerchantCurrencyString(merchant)},
                    new Tube { Name = $"{tube} 5", Count = status.Tube5_Count, CashItem = status.Tube5_Value, Value = status.Tube5_Count*status.Tube5_Value,
                        CashItemString = status.Tube5_Value.ToMerchantCurrencyString(merchant), ValueString = (status.Tube5_Count*status.Tube5_Value).ToMerchantCurrencyString(merchant)},
                    new Tube { Name = $"{tube} 6", Count = status.Tube6_Count, CashItem = status.Tube6_Value, Value = status.Tube6_Count*status.Tube6_Value,
                        CashItemString = status.Tube6_Value.ToMerchantCurrencyString(merchant), ValueString = (status.Tube6_Count*status.Tube6_Value).ToMerchantCurrencyString(merchant)},
                    new Tube { Name = $"{tube} 7", Count = status.Tube7_Count, CashItem = status.Tube7_Value, Value = status.Tube7_Count*status.Tube7_Value,
                        CashItemString = status.Tube7_Value.ToMerchantCurrencyString(merchant), ValueString = (status.Tube7_Count*status.Tube7_Value).ToMerchantCurrencyString(merchant)},
                    new Tube { Name = $"{tube} 8", Count = status.Tube8_Count, CashItem = status.Tube8_Value, Value = status.Tube8_Count*status.Tube8_Value,
                        CashItemString = status.Tube8_Value.ToMerchantCurrencyString(merchant), ValueString = (status.Tube8_Count*status.Tube8_Value).ToMerchantCurrencyString(merchant)}

                }
            };
        }
    }
}
