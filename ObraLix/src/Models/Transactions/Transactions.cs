/*
 * Json.NET shapes for transaction statistics: cash, cashless and recharge totals and counts per
 * time point, plus per-date and per-hour count and sum records for a device.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace ObraLix.Models.Transactions
{
    public class TransactionsPerDateTime
    {
        [JsonProperty(PropertyName = "datetime")]
        public DateTime DateTime { get; set; }

        [JsonProperty(PropertyName = "v_sales_cash")]
        public int SalesCashValue { get; set; }

        [JsonProperty(PropertyName = "c_sales_cash")]
        public int SalesCashCount { get; set; }

        [JsonProperty(PropertyName = "v_sales_cashless")]
        public int SalesCashlessValue { get; set; }

        [JsonProperty(PropertyName = "c_sales_cashless")]
        public int SalesCashlessCount { get; set; }

        /// <summary>
        /// These use v_recharges and c_recharges, unlike DeviceInfo, which reads v_charges and
        /// c_charges.
        /// </summary>
        [JsonProperty(PropertyName = "v_recharges")]
        public int RechargesValue { get; set; }

        [JsonProperty(PropertyName = "c_recharges")]
        public int RechargesCount { get; set; }

        /// <summary>
        /// The three decimal properties have no JsonProperty, so they are not filled from the v_
        /// keys; Json.NET binds them only under their own names, and nothing here derives them from
        /// the int values.
        /// </summary>
        public decimal SalesCashlessValueWithDecimals { get; set; }
        public decimal SalesCashValueWithDecimals { get; set; }
        public decimal RechargesValueWithDecimals { get; set; }
    }

    public class TransactionsPerDate
    {
        [JsonProperty(PropertyName = "id_device")]
        public string DeviceId { get; set; }

        [JsonProperty(PropertyName = "date")]
        public DateTime Date { get; set; }

        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }

        [JsonProperty(PropertyName = "sum")]
        public int Sum { get; set; }        
    }

    public class TransactionsPerHour
    {
        [JsonProperty(PropertyName = "id_device")]
        public string DeviceId { get; set; }

        /// <summary>
        /// The hour arrives as a string, not as a number or time.
        /// </summary>
        [JsonProperty(PropertyName = "hour")]
        public string Hour { get; set; }

        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }

        [JsonProperty(PropertyName = "sum")]
        public int Sum { get; set; }
    }
}
