/*
 * Healthy devices response: its list is read from the same "device_info" key as the device info
 * response, but into HealthyDeviceStatus records.
 */
using ObraLix.DataServices.Base;
using ObraLix.Models.Devices;
using Newtonsoft.Json;

namespace ObraLix.DataServices.Devices
{
    public class GetHealthyDevicesResponse : BaseResponse
    {
        #region Properties

        [JsonProperty(PropertyName = "device_info")]
        public BaseResult<HealthyDeviceStatus> Devices { get; set; }

        #endregion
    }
}
