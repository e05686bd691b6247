/*
 * Turns the string key/value data of a push notification into a PushInfo, copying each known key
 * only when present and leaving the others null. The criticity text is mapped onto the Criticity
 * enum, and the alarm status is read only for alarm actions.
 */
using ObraLix.Models.Alarms;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;

namespace ObraLix.Models.Push
{
    public class PushInfo
    {        
        public Criticity Criticity { get; set; }
        public string DeviceId { get; set; }
        public string AlarmId { get; set; }
        public string AlarmMessage { get; set; }
        public string DeviceAlias { get; set; }
        public string DeviceSerial { get; set; }
        public string Action { get; set; }
        public string AlarmStatus { get; set; }

        public static PushInfo ToPushInfo(IDictionary<string,string> data)
        {
            var pushInfo = new PushInfo();

            // Null data yields an instance with every string null and Criticity at its enum
            // default.
            if (data is null)
                return pushInfo;

            if (data.ContainsKey("id_device"))
                pushInfo.DeviceId = data["id_device"];

            if (data.ContainsKey("id_alarm"))
                pushInfo.AlarmId = data["id_alarm"];

            if (data.ContainsKey("device_alias"))
                pushInfo.DeviceAlias = data["device_alias"];

            if (data.ContainsKey("criticity"))
            {
                try
                {
                    // Comparisons are ordinal and case-sensitive: "Critical" becomes Blocking,
                    // "Warning" becomes NonBlocking, and any other text, including "critical",
                    // becomes Ok.
                    if (data["criticity"] == "Critical")
                        pushInfo.Criticity = Criticity.Blocking;
                    else if (data["criticity"] == "Warning")
                        pushInfo.Criticity = Criticity.NonBlocking;
                    else
                        pushInfo.Criticity = Criticity.Ok;
                }
                catch(Exception e)
                {
                    // Any failure while mapping is reported to App Center and the value falls back
                    // to Ok instead of propagating.
                    Crashes.TrackError(e);
                    pushInfo.Criticity = Criticity.Ok;
                }
            }

            if (data.ContainsKey("alarm_message"))
                pushInfo.AlarmMessage = data["alarm_message"];

            if (data.ContainsKey("action"))
                pushInfo.Action = data["action"];

            if (data.ContainsKey("device_serial"))
                pushInfo.DeviceSerial = data["device_serial"];

            // Relies on Action having been copied above; the match is exact, so "alarm" skips
            // alarm_status.
            if (pushInfo.Action == "Alarm")
            {
                if (data.ContainsKey("alarm_status"))
                    pushInfo.AlarmStatus = data["alarm_status"];
            }

            return pushInfo;
        }
    }
}
