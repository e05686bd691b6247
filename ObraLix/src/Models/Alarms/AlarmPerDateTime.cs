using Newtonsoft.Json;
using System;

namespace ObraLix.Models.Alarms
{
    /// <summary>
    /// Number of alarms of one criticity in one hour or one day.
    /// </summary>
    public class AlarmPerDateTime
    {
        [JsonProperty(PropertyName = "datetime")]
        public DateTime DateTime { get; set; }

        [JsonProperty(PropertyName = "criticity")]
        public Criticity Criticity { get; set; }

        [JsonProperty(PropertyName = "count")]
        public int Count { get; set; }
    }
}
