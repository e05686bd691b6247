/*
 * Typed list payload holding the JSON "count" value and the "record" array, each read
 * independently of the other.
 */
using Newtonsoft.Json;

namespace ObraLix.DataServices.Base
{
    public class BaseResult<T>
    {
        [JsonProperty(PropertyName ="count")]

        public int Count { get; set; }

        [JsonProperty(PropertyName = "record")]

        public T [] Record  { get; set; }
    }
}
