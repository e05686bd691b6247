/*
 * Response whose whole "result" field is a plain true/false flag.
 */
using Newtonsoft.Json;

namespace ObraLix.DataServices.Base
{
    public class BoolResponse
    {
        [JsonProperty(PropertyName = "result")]

        public bool Result { get; set; }
    }
}
