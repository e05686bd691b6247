// Stands in for the merchant's cloud API: the answers of POST api/data, one per pTipAction, computed from
// the data file's records of the merchant whose DAAUTH came with the request, after the pJSonFilters filter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace CloudApi
{
    /// <summary>
    /// Records are served as they are in the data file, less their "merchant" key.
    /// </summary>
    static class DataApi
    {
        /// <summary>
        /// The reply to one action: {"result":{"status":"OK"}, key:{"count":n,"record":[...]}}. Throws
        /// BadHttpRequestException for an unknown action or a bad filter.
        /// </summary>
        public static JsonObject Answer(JsonObject data, JsonObject merchant, string action, string filterText)
        {
            var filter = Filter.Parse(filterText);
            var merchantId = Str(merchant["id"]);
            var events = Records(data, "events", merchantId);
            var devices = Records(data, "devices", merchantId);
            foreach (var e in events)
            {
                var device = devices.FirstOrDefault(d => Str(d["id_device"]) == Str(e["id_device"]));
                e["alias"] ??= device?["alias"]?.DeepClone();
                e["model"] ??= device?["model"]?.DeepClone();
            }
            var active = events.Where(e => Int(e["group"]) == 1 && Bool(e["active"])).ToList();
            foreach (var d in devices)
            {
                var own = active.Where(a => Str(a["id_device"]) == Str(d["id_device"])).ToList();
                d["alarms_error"] = own.Count(a => Int(a["criticity"]) == 9);
                d["alarms_warning"] = own.Count(a => Int(a["criticity"]) == 4);
                d["alarms_low"] = own.Count(a => Int(a["criticity"]) == 0);
            }
            IEnumerable<JsonObject> Filtered(IEnumerable<JsonObject> records) => records.Where(filter.Matches);

            switch (action)
            {
                case "appGetDevicesGlobalStatus":
                    var counted = Filtered(devices).ToList();
                    return Reply("global_status", new[] { 0, 4, 9 }.Select(state =>
                    {
                        var inState = counted.Where(d => Int(d["criticity"]) == state).ToList();
                        return new JsonObject
                        {
                            ["criticity"] = state,
                            ["count"] = inState.Count,
                            ["online"] = inState.Count(d => Bool(d["online"])),
                            ["signal"] = inState.Count(d => Int(d["signal_criticity"]) != 0),
                            ["stock"] = inState.Count(d => Int(d["stock_criticity"]) != 0),
                            ["alarms"] = inState.Sum(d => Int(d["alarms_error"]) + Int(d["alarms_warning"]) + Int(d["alarms_low"]))
                        };
                    }));
                case "appGetHealthyDevices":
                    // HealthyDeviceStatus reads the stock percentage from "stock".
                    return Reply("device_info", Filtered(devices).Where(d => Int(d["criticity"]) == 0).Select(d =>
                    {
                        d["stock"] ??= d["p_stock"]?.DeepClone();
                        return d;
                    }));
                case "appGetNotHealthyDeviceInfo":
                    return Reply("device_info", Filtered(devices).Where(d => Int(d["criticity"]) != 0));
                case "appGetDeviceInfo":
                    return Reply("device_info", Filtered(devices));
                case "appGetActiveAlarms":
                    return Reply("alarms", Newest(Filtered(active)));
                case "appGetAlarmDetail":
                    return Reply("alarms", Filtered(events));
                case "appGetAlarmsPerHours":
                case "appGetAlarmsPerDays":
                    var perHour = action == "appGetAlarmsPerHours";
                    return Reply("alarms", Filtered(events.Where(e => Int(e["group"]) == 1))
                        .GroupBy(e => (Start: Slot(e["read_datetime"], perHour), Criticity: Int(e["criticity"])))
                        .OrderBy(g => g.Key.Start).ThenBy(g => g.Key.Criticity)
                        .Select(g => new JsonObject { ["datetime"] = Text(g.Key.Start), ["criticity"] = g.Key.Criticity, ["count"] = g.Count() }));
                case "appGetLastEvents":
                    return Reply("events", Newest(Filtered(events)));
                case "appGetDeviceCounters":
                    return Reply("counters", Filtered(Records(data, "counters", merchantId)));
                case "appGetTransactionsPerHours":
                case "appGetTransactionsPerDays":
                    var hourly = action == "appGetTransactionsPerHours";
                    return Reply("transactions", Filtered(Records(data, "transactions", merchantId))
                        .GroupBy(t => Slot(t["datetime"], hourly)).OrderBy(g => g.Key)
                        .Select(g =>
                        {
                            var slot = new JsonObject { ["datetime"] = Text(g.Key) };
                            foreach (var (type, value, count) in new[] { ("cash", "v_sales_cash", "c_sales_cash"), ("cashless", "v_sales_cashless", "c_sales_cashless"), ("recharge", "v_recharges", "c_recharges") })
                            {
                                var ofType = g.Where(t => Str(t["type"]) == type).ToList();
                                slot[value] = ofType.Sum(t => Int(t["value"]));
                                slot[count] = ofType.Count;
                            }
                            return slot;
                        }));
                case "appGetMerchantInfo":
                    return Reply("merchant_info", new[] { merchant }.Where(filter.Matches).Select(m => m["info"]?.DeepClone() as JsonObject ?? new JsonObject()));
                default:
                    throw new BadHttpRequestException($"unknown pTipAction '{action}'");
            }
        }

        static JsonObject Reply(string key, IEnumerable<JsonObject> records)
        {
            var array = new JsonArray(records.ToArray<JsonNode>());
            return new JsonObject
            {
                ["result"] = new JsonObject { ["status"] = "OK" },
                [key] = new JsonObject { ["count"] = array.Count, ["record"] = array }
            };
        }

        static IEnumerable<JsonObject> Newest(IEnumerable<JsonObject> events) => events.OrderByDescending(e => Date(e["read_datetime"]) ?? DateTime.MinValue);

        /// <summary>
        /// The start of the hour or the day the date falls in.
        /// </summary>
        static DateTime Slot(JsonNode date, bool hour)
        {
            var d = Date(date) ?? DateTime.MinValue;
            return hour ? d.Date.AddHours(d.Hour) : d.Date;
        }

        static string Text(DateTime date) => date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>
        /// Copies of the section's records whose "merchant" is the given merchant id, without that key.
        /// </summary>
        static List<JsonObject> Records(JsonObject data, string section, string merchantId) =>
            List(data, section).Where(r => Str(r["merchant"]) == merchantId).Select(r =>
            {
                var copy = (JsonObject)r.DeepClone();
                copy.Remove("merchant");
                return copy;
            }).ToList();

        internal static IEnumerable<JsonObject> List(JsonObject data, string section) =>
            (data[section] as JsonArray ?? new JsonArray()).OfType<JsonObject>();

        internal static string Str(JsonNode node) =>
            node is JsonValue value && value.TryGetValue<string>(out var text) ? text : node?.ToJsonString();

        internal static int Int(JsonNode node) =>
            node is JsonValue value && value.TryGetValue<int>(out var number) ? number : 0;

        static bool Bool(JsonNode node) => node is JsonValue value && value.TryGetValue<bool>(out var flag) && flag;

        internal static DateTime? Date(JsonNode node) =>
            DateTime.TryParse(Str(node), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;
    }
}
