/*
 * Request and response shapes for the alarm endpoints. Each request constructor sets an action
 * name, the application code and an optional filter expression in fields inherited from
 * BaseRequest. Each response maps one JSON property onto a BaseResult of model items. Filters
 * embed caller values inside single-quoted literals and double every apostrophe, so ab'c becomes
 * ab''c and stays inside the literal.
 */
using ObraLix.DataServices.Base;
using ObraLix.Models.Alarms;
using Newtonsoft.Json;
using System;

namespace ObraLix.DataServices.Alarms
{
    public class GetActiveAlarmsRequest : BaseRequest
    {
        public GetActiveAlarmsRequest(string codApp, string deviceId = "")
        {
            pTipAction = "appGetActiveAlarms";
            pCodApp = codApp;

            // A null or empty device id leaves pJSonFilters unassigned, so no device condition is
            // sent.
            if (!string.IsNullOrEmpty(deviceId))
            {
                pJSonFilters = string.Format("ALID_DEVICE = '{0}'", deviceId.Replace("'", "''"));
            }
        }
    }

    public class GetActiveAlarmsResponse : BaseResponse
    {
        [JsonProperty("alarms")]
        public BaseResult<Alarm> ActiveAlarms { get; set; }
    }

    public class GetAlarmsDetailsRequest : BaseRequest
    {
        public GetAlarmsDetailsRequest(string codApp, string alarmId)
        {
            pTipAction = "appGetAlarmDetail";
            pCodApp = codApp;
            // Because of the null-conditional Replace, a null alarmId formats as the empty literal
            // ALID_ALARM = ''.
            pJSonFilters = string.Format("ALID_ALARM = '{0}'", alarmId?.Replace("'", "''"));
        }
    }

    public class GetAlarmsDetailsResponse : BaseResponse
    {
        /// <summary>
        /// The items are deserialized as Event, even though the JSON key is "alarms".
        /// </summary>
        [JsonProperty(PropertyName = "alarms")]
        public BaseResult<Event> Details { get; set; }
    }

    public class GetAlarmsPerHoursRequest : BaseRequest
    {
        public GetAlarmsPerHoursRequest(string codApp, string deviceId, DateTime start, DateTime end)
        {
            pTipAction = "appGetAlarmsPerHours";
            pCodApp = codApp;
            // Both bounds use the sortable "s" pattern yyyy-MM-ddTHH:mm:ss with no zone, and both
            // comparisons are strict, so readings exactly at start or end are excluded.
            pJSonFilters = string.Format("ALID_DEVICE = '{0}' and ALREAD_DATETIME > CONVERT(datetime,'{1}') AND ALREAD_DATETIME < CONVERT(datetime,'{2}')", deviceId?.Replace("'", "''"), start.ToString("s"), end.ToString("s"));
        }
    }

    public class GetAlarmsPerHoursResponse : BaseResponse
    {
        [JsonProperty(PropertyName = "alarms")]
        public BaseResult<AlarmPerDateTime> Alarms { get; set; }
    }

    public class GetAlarmsPerDaysRequest : BaseRequest
    {
        public GetAlarmsPerDaysRequest(string codApp, string deviceId, DateTime start, DateTime end)
        {
            pTipAction = "appGetAlarmsPerDays";
            pCodApp = codApp;
            // The filter matches the per-hour request exactly; only the action name differs.
            pJSonFilters = string.Format("ALID_DEVICE = '{0}' and ALREAD_DATETIME > CONVERT(datetime,'{1}') AND ALREAD_DATETIME < CONVERT(datetime,'{2}')", deviceId?.Replace("'", "''"), start.ToString("s"), end.ToString("s"));
        }
    }

    public class GetAlarmsPerDaysResponse : BaseResponse
    {
        [JsonProperty(PropertyName = "alarms")]
        public BaseResult<AlarmPerDateTime> Alarms { get; set; }
    }

    public class GetLastEventsRequest : BaseRequest
    {
        public GetLastEventsRequest(string codApp, string deviceId = "")
        {
            pTipAction = "appGetLastEvents";
            pCodApp = codApp;

            if (!string.IsNullOrEmpty(deviceId))
            {
                pJSonFilters = string.Format("ALID_DEVICE = '{0}'", deviceId.Replace("'", "''"));
            }
        }
    }

    public class GetLastEventsResponse : BaseResponse
    {
        [JsonProperty("events")]
        public BaseResult<Event> Events { get; set; }
    }
}
