/*
 * Common response envelope with a result block and server timing metrics; endpoint subclasses add
 * their own payload property.
 */
using Newtonsoft.Json;

namespace ObraLix.DataServices.Base
{
    public class BaseResponse
    {
        [JsonProperty(PropertyName = "result")]

        public Result Result { get; set; }

        [JsonProperty(PropertyName = "performances")]

        public Performances Performances { get; set; }
    }
}
