using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DorreNex.priroto.rest.Helper
{
    /// <summary>
    /// The JSON api serializer substitutes the type property with the currently set object type name (C#).
    /// If a value different to the actual module/type in the CRM (or the API, but because the names can be
    /// equal boths values are sent to the CRM) is set, the CRM will return an error (API couldn't resolve the model).
    /// That's why the value is modified with an own serializer.
    /// </summary>
    public class TypeConverter : JsonConverter
    {
        /// <summary>
        /// Maps own class name (key) to the camelized CRM module name; WriteJson throws
        /// KeyNotFoundException for any type name not present here.
        /// </summary>
        private Dictionary<string, string> Module { get; set; }

        /// <summary>
        /// Create new converter object and pass list of module names.
        /// </summary>
        /// <param name="module">Names of CRM module (camelized) connected to own module name (key)</param>
        public TypeConverter(Dictionary<string, string> module)
        {
            Module = module;
        }

        /// <inheritdoc />
        public override bool CanConvert(System.Type objectType)
        {
            // Accepts every type, so the serializer decides where the converter is attached;
            // WriteJson then only rewrites values under a data or included type path.
            return true;
        }

        /// <inheritdoc />
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            // only for serialization
            throw new System.NotImplementedException();
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Matches on substrings of the JSON path, so any path containing both words is
            // rewritten, not only the exact type property.
            if (writer.Path.Contains("data") && writer.Path.Contains("type") ||
                writer.Path.Contains("included") && writer.Path.Contains("type"))
            {
                // replace own class name with camelized module name
                writer.WriteValue(Module[value.ToString()]);
            }
            else
            {
                // All other values pass through unchanged.
                writer.WriteValue(value);
            }
        }
    }
}
