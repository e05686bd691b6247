/*
 * Json.NET data shapes for devices, mapped from the API's snake_case keys. DeviceBase holds
 * identity, criticity, online state and last connection time. DeviceInfo adds sales and recharge
 * totals, signal and stock levels, alarm counts and GPS position. DeviceStatus adds type and
 * version and is split into healthy and not-healthy variants. HeaderDeviceStatus is a summary of
 * device counts tagged with a criticity.
 */
using ObraLix.Models.Alarms;
using Newtonsoft.Json;
using System;

namespace ObraLix.Models.Devices
{
    /// <summary>
    /// Its LastAuditTimestamp is read from update_date and hides the DeviceBase property of the
    /// same name read from last_con, so code holding a DeviceBase reference reads the base value
    /// instead.
    /// </summary>
    public class DeviceInfo : DeviceBase
    {
        [JsonProperty(PropertyName = "manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty(PropertyName = "v_sales_cash")]
        public int SalesCashValue { get; set; }

        [JsonProperty(PropertyName = "c_sales_cash")]
        public int SalesCashCount { get; set; }

        [JsonProperty(PropertyName = "v_sales_cashless")]
        public int SalesCashlessValue { get; set; }

        [JsonProperty(PropertyName = "c_sales_cashless")]
        public int SalesCashlessCount { get; set; }

        [JsonProperty(PropertyName = "v_charges")]
        public int RechargesValue { get; set; }

        [JsonProperty(PropertyName = "c_charges")]
        public int RechargesCount { get; set; }

        [JsonProperty(PropertyName = "p_signal")]
        public int PercentSignal { get; set; }

        [JsonProperty(PropertyName = "signal_criticity")]
        public Criticity SignalCriticity { get; set; }

        [JsonProperty(PropertyName = "p_stock")]
        public int PercentStock { get; set; }

        [JsonProperty(PropertyName = "stock_criticity")]
        public Criticity StockCriticity { get; set; }

        [JsonProperty(PropertyName = "alarms_error")]
        public int NumberAlarmsError { get; set; }

        [JsonProperty(PropertyName = "alarms_warning")]
        public int NumberAlarmsWarning { get; set; }

        [JsonProperty(PropertyName = "alarms_low")]
        public int NumberAlarmsOk { get; set; }

        [JsonProperty(PropertyName = "update_date")]
        public DateTime LastAuditTimestamp { get; set; }

        [JsonProperty(PropertyName = "gps_lat")]
        public double Latitude { get; set; }

        [JsonProperty(PropertyName = "gps_lon")]
        public double Longitude { get; set; }
    }

    public class DeviceBase
    {
        [JsonProperty(PropertyName = "id_device")]
        public string DeviceId { get; set; }

        [JsonProperty(PropertyName = "serial")]
        public string DeviceSerial { get; set; }

        [JsonProperty(PropertyName = "model")]
        public string DeviceModel { get; set; }

        [JsonProperty(PropertyName = "criticity")]
        public Criticity Criticity { get; set; }

        [JsonProperty(PropertyName = "online")]
        public bool IsOnline { get; set; }

        [JsonProperty(PropertyName = "alias")]
        public string Alias { get; set; }

        [JsonProperty(PropertyName = "tag_group")]
        public string Group { get; set; }        

        [JsonProperty(PropertyName = "last_con")]
        public DateTime LastAuditTimestamp { get; set; }
    }

    public class DeviceStatus : DeviceBase
    {
        [JsonProperty(PropertyName = "type")]
        public string DeviceType { get; set; }
        
        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }
    }

    public class HealthyDeviceStatus : DeviceStatus
    {
        /// <summary>
        /// Json.NET calls this constructor before applying the payload, so Criticity stays Ok only
        /// when the JSON has no criticity key.
        /// </summary>
        public HealthyDeviceStatus() : base()
        {
            Criticity = Criticity.Ok;
        }

        [JsonProperty(PropertyName = "partial_sales")]
        public int PartialSales { get; set; }
        /// <summary>
        /// Has no JsonProperty, so Json.NET binds it under its own name PartialSalesString rather
        /// than from partial_sales.
        /// </summary>
        public string PartialSalesString { get; set; }        

        [JsonProperty(PropertyName = "last_collect")]
        public DateTime LastCollect { get; set; }

        [JsonProperty(PropertyName = "temperature")]
        public float Temperature { get; set; }

        /// <summary>
        /// Here the stock key is a percentage; NotHealthyDeviceStatus reads the same key as a bool
        /// and takes its percentage from stock_p.
        /// </summary>
        [JsonProperty(PropertyName = "stock")]
        public int PercentStock { get; set; }
    }

    public class NotHealthyDeviceStatus : DeviceStatus
    {
        [JsonProperty(PropertyName = "stock")]
        public bool IsLowOutStock { get; set; }

        [JsonProperty(PropertyName = "stock_p")]
        public int PercentStock { get; set; }

        [JsonProperty(PropertyName = "signal")]
        public bool IsLowOutSignal { get; set; }

        [JsonProperty(PropertyName = "signal_p")]
        public int PercentSignal { get; set; }

        [JsonProperty(PropertyName = "alarms")]
        public int ActiveAlarms { get; set; }
    }

    public class HeaderDeviceStatus
    {
        /// <summary>
        /// Typed as StatusDevice rather than the Criticity enum used by the device classes.
        /// </summary>
        [JsonProperty(PropertyName = "criticity")]
        public StatusDevice Criticity { get; set; }

        [JsonProperty(PropertyName = "count")]
        public int CountDevices { get; set; }
        
        [JsonProperty(PropertyName = "online")]
        public int CountOnline { get; set; }

        /// <summary>
        /// Derived, not read from JSON: with count 10 and online 7 it gives 3 offline; Json.NET
        /// writes this get-only value when serialising but never sets it.
        /// </summary>
        public int CountOffline => CountDevices - CountOnline;

        /// <summary>
        /// The signal key here is an int count, while NotHealthyDeviceStatus binds its own signal
        /// key as a bool.
        /// </summary>
        [JsonProperty(PropertyName = "signal")]
        public int CountConnection { get; set; }

        [JsonProperty(PropertyName = "stock")]
        public int CountStock { get; set; }

        [JsonProperty(PropertyName = "alarms")]
        public int SumAlarms { get; set; }
    }
}
