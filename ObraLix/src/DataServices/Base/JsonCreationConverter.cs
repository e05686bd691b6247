/*
 * Base for Json.NET converters that pick a concrete subtype for each object: ReadJson loads the
 * object, asks Create for an instance, then lets the serializer populate it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace ObraLix.DataServices.Base
{
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        protected abstract T Create(Type objectType, JObject jObject);

        public override bool CanConvert(Type objectType)
        {
            // Matches T itself and any type derived from it.
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override bool CanWrite
        {
            // Returning false makes Json.NET serialize these types with its normal handling, so
            // WriteJson is never called for output.
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType,
          object existingValue, JsonSerializer serializer)
        {
            // Load JObject from stream
            JObject jObject = JObject.Load(reader);

            // Create target object based on JObject
            T target = Create(objectType, jObject);

            // Populate the object properties
            serializer.Populate(jObject.CreateReader(), target);

            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
