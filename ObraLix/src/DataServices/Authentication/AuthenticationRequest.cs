/*
 * Small payload and result shapes for authentication calls. They cover a result string read from
 * JSON, a settings request that adds nothing to UserSettings, and placeholder bodies whose only
 * property is an empty string.
 */
using ObraLix.DataServices.Base;
using ObraLix.Models.Users;
using Newtonsoft.Json;

namespace ObraLix.DataServices.Authentication
{
    public class BaseResultResponse
    {
        [JsonProperty(PropertyName = "result")]
        public string Result { get; set; }
    }

    public class UserSettingsRequest : UserSettings
    {
        public UserSettingsRequest()
        {
        }
    }

    /// <summary>
    /// The single empty property gives a form-encoded post a body with one field.
    /// </summary>
    public class EmptyRequest
    {
        public string Empty { get; set; } = "";
    }

    public class MerchantFollowDeviceRequest
    {
        public string empty { get; set; } = "";
    }
}
