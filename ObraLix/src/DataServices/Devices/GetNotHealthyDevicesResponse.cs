/*
 * Not-healthy devices response, read from "device_info" into full DeviceInfo records rather than
 * HealthyDeviceStatus records.
 */
using ObraLix.DataServices.Base;
using ObraLix.Models.Devices;
using Newtonsoft.Json;

namespace ObraLix.DataServices.Devices
{
    public class GetNotHealthyDevicesResponse : BaseResponse
    {

        [JsonProperty(PropertyName = "device_info")]
        public BaseResult<DeviceInfo> Devices { get; set; }
    }
}
