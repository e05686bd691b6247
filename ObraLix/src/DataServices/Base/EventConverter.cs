/*
 * Chooses which Event subclass to create from the integer "group" field; the base converter then
 * fills in that instance's properties.
 */
using ObraLix.Models.Alarms;
using Newtonsoft.Json.Linq;
using System;

namespace ObraLix.DataServices.Base
{
    public class EventConverter : JsonCreationConverter<Event>
    {
        protected override Event Create(Type objectType, JObject jObject)
        {
            // Objects without "group" fall back to a plain Event; a group equal to
            // AlarmGroup.Fault gives an Alarm, and any unmatched number gives an Event.
            if(FieldExists("group", jObject))
            {
                var group = jObject["group"].ToObject<int>();

                if (group == (int)AlarmGroup.Fault)
                    return new Alarm();
                else if (group == (int)AlarmGroup.Notification)
                    return new Notification();
                else
                    return new Event();
            }
            else
            {
                return new Event();
            }
           
        }

        private bool FieldExists(string fieldName, JObject jObject)
        {
            return jObject[fieldName] != null;
        }
    }
}
