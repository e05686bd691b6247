/*
 * Server timing metrics from the response's "performances" block; server_time stays a raw string
 * and is not parsed into a date.
 */
using Newtonsoft.Json;

namespace ObraLix.DataServices.Base
{
    public class Performances
    {
        [JsonProperty(PropertyName = "index")]

        public double Index { get; set; }

        [JsonProperty(PropertyName = "processing_time")]

        public int ProcessingTime { get; set; }

        [JsonProperty(PropertyName = "server_time")]

        public string ServerTime { get; set; }
    }
}
