using Newtonsoft.Json;
using System;

namespace ObraLix.Models.Alarms
{
    /// <summary>
    /// Something that happened on a device. The "group" field picks the subtype (see
    /// EventConverter): 1 is an Alarm, 2 a Notification.
    /// </summary>
    public class Event
    {
        [JsonProperty(PropertyName = "id_alarm")]
        public string AlarmId { get; set; }

        [JsonProperty(PropertyName = "id_device")]
        public string DeviceId { get; set; }

        [JsonProperty(PropertyName = "alias")]
        public string DeviceAlias { get; set; }

        [JsonProperty(PropertyName = "model")]
        public string DeviceModel { get; set; }

        [JsonProperty(PropertyName = "group")]
        public AlarmGroup AlarmGroup { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "subcode")]
        public string Subcode { get; set; }

        [JsonProperty(PropertyName = "read_datetime")]
        public DateTime ReadDateTime { get; set; }
    }

    public class Alarm : Event
    {
        [JsonProperty(PropertyName = "criticity")]
        public Criticity AlarmCriticity { get; set; }

        [JsonProperty(PropertyName = "active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Null while the alarm is still open.
        /// </summary>
        [JsonProperty(PropertyName = "repair_datetime")]
        public DateTime? RepairDateTime { get; set; }
    }

    public class Notification : Event
    {
    }
}
