/*
 * Device information response: the "device_info" block deserializes into a count plus DeviceInfo
 * records, alongside the inherited result and timing fields.
 */
using ObraLix.DataServices.Base;
using ObraLix.Models.Devices;
using Newtonsoft.Json;

namespace ObraLix.DataServices.Devices
{
    /// <summary>
    /// Response GetDeviceInfo
    /// </summary>
    public class GetDeviceInfoResponse : BaseResponse
    {
        #region Properties

        [JsonProperty(PropertyName = "device_info")]
        public BaseResult<DeviceInfo> DeviceInfo { get; set; }

        #endregion
    }
}
