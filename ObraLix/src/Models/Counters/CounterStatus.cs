/*
 * Maps one counters record from the server's JSON onto properties by explicit field name. It holds
 * the device id, serial and date, then bill count and value, coin-box value, the all-tubes value,
 * and a count and a value for each of eight tubes. Every count and amount is an int and is taken
 * as sent, with no conversion in this class.
 */
using Newtonsoft.Json;
using System;

namespace ObraLix.Models.Counters
{
    /// <summary>
    /// The counters of one device as the server sends them, one pair of fields per tube; values
    /// are in the smallest currency unit. ToCounters turns it into Counters.
    /// </summary>
    public class CounterStatus
    {
        [JsonProperty(PropertyName = "id_device")]
        public string DeviceId { get; set; }
        [JsonProperty(PropertyName = "serial")]
        public string DeviceSerial { get; set; }
        /// <summary>
        /// Newtonsoft parses the date text into a DateTime.
        /// </summary>
        [JsonProperty(PropertyName = "date")]
        public DateTime Date { get; set; }
        /// <summary>
        /// A number of bills, while Bill_Value below is an amount.
        /// </summary>
        [JsonProperty(PropertyName = "bill_count")]
        public int Bill_Count { get; set; }
        [JsonProperty(PropertyName = "bill_value")]
        public int Bill_Value { get; set; }
        /// <summary>
        /// Coin-box money is kept apart from the tube amounts below.
        /// </summary>
        [JsonProperty(PropertyName = "coinbox_value")]
        public int CoinBox_Value { get; set; }
        /// <summary>
        /// Read as sent; it is not summed here from the eight tube values.
        /// </summary>
        [JsonProperty(PropertyName = "alltubes_value")]
        public int AllTubes_Value { get; set; }
        /// <summary>
        /// Each tube has a count and a value named tubeN_count and tubeN_value for N from 1 to 8; a
        /// tube beyond eight has no property, so it would not be read.
        /// </summary>
        [JsonProperty(PropertyName = "tube1_count")]
        public int Tube1_Count { get; set; }
        [JsonProperty(PropertyName = "tube1_value")]
        public int Tube1_Value { get; set; }
        [JsonProperty(PropertyName = "tube2_count")]
        public int Tube2_Count { get; set; }
        [JsonProperty(PropertyName = "tube2_value")]
        public int Tube2_Value { get; set; }
        [JsonProperty(PropertyName = "tube3_count")]
        public int Tube3_Count { get; set; }
        [JsonProperty(PropertyName = "tube3_value")]
        public int Tube3_Value { get; set; }
        [JsonProperty(PropertyName = "tube4_count")]
        public int Tube4_Count { get; set; }
        [JsonProperty(PropertyName = "tube4_value")]
        public int Tube4_Value { get; set; }
        [JsonProperty(PropertyName = "tube5_count")]
        public int Tube5_Count { get; set; }
        [JsonProperty(PropertyName = "tube5_value")]
        public int Tube5_Value { get; set; }
        [JsonProperty(PropertyName = "tube6_count")]
        public int Tube6_Count { get; set; }
        [JsonProperty(PropertyName = "tube6_value")]
        public int Tube6_Value { get; set; }
        [JsonProperty(PropertyName = "tube7_count")]
        public int Tube7_Count { get; set; }
        [JsonProperty(PropertyName = "tube7_value")]
        public int Tube7_Value { get; set; }
        [JsonProperty(PropertyName = "tube8_count")]
        public int Tube8_Count { get; set; }
        [JsonProperty(PropertyName = "tube8_value")]
        public int Tube8_Value { get; set; }
    }
}
