/*
 * Global device status response in which "global_status" holds a count and a HeaderDeviceStatus
 * array, held in a dedicated wrapper rather than BaseResult.
 */
using ObraLix.DataServices.Base;
using ObraLix.DataServices.Counters;
using ObraLix.Models.Devices;
using Newtonsoft.Json;

namespace ObraLix.DataServices.Devices
{
    /// <summary>
    /// Response GetHeadersDeviceStatus
    /// </summary>
    public class GetHeadersDeviceStatusResponse : BaseResponse
    {

        #region Properties

        [JsonProperty(PropertyName = "global_status")]
        public HeadersDeviceStatus HeadersDeviceStatus { get; set; }

        #endregion
    }

    /// <summary>
    /// Has the same count and record layout as BaseResult&lt;HeaderDeviceStatus&gt;, but is a
    /// separate non-generic class.
    /// </summary>
    public class HeadersDeviceStatus
    {
        [JsonProperty(PropertyName = "count")]

        public int Count { get; set; }

        [JsonProperty(PropertyName = "record")]

        public HeaderDeviceStatus[] Record { get; set; }
    }
}
