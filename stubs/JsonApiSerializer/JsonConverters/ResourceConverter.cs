// Stand-in for the JsonApiSerializer package's converters: they write a resource, or a list of
// resources, as a JSON:API document and read one back, related resources taken from "included".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonApiSerializer.JsonConverters
{
    /// <summary>
    /// Set on the contract of one resource type: {"data":{"type","id","attributes","relationships"}}.
    /// </summary>
    public class ResourceConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Attached to contracts only, never matched by type.
            return false;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("data");
            WriteData(writer, value, serializer);
            writer.WriteEndObject();
        }

        protected virtual void WriteData(JsonWriter writer, object value, JsonSerializer serializer)
        {
            WriteResource(writer, value, serializer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var document = JObject.Load(reader);
            return ReadResource(document["data"] as JObject, objectType, serializer, document["included"] as JArray, new HashSet<string>());
        }

        internal static void WriteResource(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(value.GetType());
            var relationships = new List<JsonProperty>();
            writer.WriteStartObject();
            WriteIdentifierMembers(writer, value, contract, serializer);
            writer.WritePropertyName("attributes");
            writer.WriteStartObject();
            foreach (var property in contract.Properties.Where(p => !p.Ignored && p.Readable && p.PropertyName != "id" && p.PropertyName != "type"))
            {
                if (IsResource(serializer.ContractResolver.ResolveContract(property.PropertyType)))
                {
                    relationships.Add(property);
                    continue;
                }
                var attribute = property.ValueProvider.GetValue(value);
                if (attribute == null && (property.NullValueHandling ?? serializer.NullValueHandling) == NullValueHandling.Ignore)
                {
                    continue;
                }
                writer.WritePropertyName(property.PropertyName);
                if (attribute != null && property.Converter != null)
                {
                    property.Converter.WriteJson(writer, attribute, serializer);
                }
                else
                {
                    serializer.Serialize(writer, attribute);
                }
            }
            writer.WriteEndObject();
            // Related objects are written only as type and id identifiers, and no "included"
            // member is written, unlike the JsonApiSerializer package, which also places each
            // related object's full resource in "included".
            if (relationships.Any())
            {
                writer.WritePropertyName("relationships");
                writer.WriteStartObject();
                foreach (var property in relationships)
                {
                    writer.WritePropertyName(property.PropertyName);
                    writer.WriteStartObject();
                    writer.WritePropertyName("data");
                    var related = property.ValueProvider.GetValue(value);
                    var items = related as IEnumerable;
                    if (items != null)
                    {
                        writer.WriteStartArray();
                    }
                    foreach (var item in items?.Cast<object>() ?? new[] { related })
                    {
                        if (item == null)
                        {
                            writer.WriteNull();
                            continue;
                        }
                        writer.WriteStartObject();
                        WriteIdentifierMembers(writer, item, (JsonObjectContract)serializer.ContractResolver.ResolveContract(item.GetType()), serializer);
                        writer.WriteEndObject();
                    }
                    if (items != null)
                    {
                        writer.WriteEndArray();
                    }
                    writer.WriteEndObject();
                }
                writer.WriteEndObject();
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// The type goes through the serializer, so that a converter in its settings may rename it.
        /// </summary>
        private static void WriteIdentifierMembers(JsonWriter writer, object value, JsonObjectContract contract, JsonSerializer serializer)
        {
            writer.WritePropertyName("type");
            var type = contract.Properties.Contains("type") ? contract.Properties["type"].ValueProvider.GetValue(value) : null;
            serializer.Serialize(writer, type ?? value.GetType().Name);
            writer.WritePropertyName("id");
            writer.WriteValue(contract.Properties["id"].ValueProvider.GetValue(value)?.ToString());
        }

        internal static bool IsResource(JsonContract contract)
        {
            return contract.Converter is ResourceConverter;
        }

        /// <summary>
        /// Builds an object of type from a resource, or from a bare identifier. Each related
        /// resource is built from its match in included, where one is there and not already being
        /// built further up.
        /// </summary>
        internal static object ReadResource(JObject resource, Type type, JsonSerializer serializer, JArray included, HashSet<string> reading)
        {
            if (resource == null)
            {
                return null;
            }
            var contract = (JsonObjectContract)serializer.ContractResolver.ResolveContract(type);
            var target = contract.DefaultCreator();
            var key = resource["type"] + "/" + resource["id"];
            reading.Add(key);
            SetMember(contract, "id", resource["id"], target, serializer);
            SetMember(contract, "type", resource["type"], target, serializer);
            foreach (var attribute in (resource["attributes"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                SetMember(contract, attribute.Name, attribute.Value, target, serializer);
            }
            foreach (var relationship in (resource["relationships"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                if (!contract.Properties.Contains(relationship.Name))
                {
                    continue;
                }
                var property = contract.Properties[relationship.Name];
                var linked = relationship.Value["data"];
                object related = null;
                if (linked is JArray identifiers)
                {
                    var listContract = (JsonArrayContract)serializer.ContractResolver.ResolveContract(property.PropertyType);
                    var list = (IList)listContract.DefaultCreator();
                    foreach (var identifier in identifiers.Children<JObject>())
                    {
                        list.Add(ReadLinked(identifier, listContract.CollectionItemType, serializer, included, reading));
                    }
                    related = list;
                }
                else if (linked is JObject identifier)
                {
                    related = ReadLinked(identifier, property.PropertyType, serializer, included, reading);
                }
                property.ValueProvider.SetValue(target, related);
            }
            reading.Remove(key);
            return target;
        }

        private static object ReadLinked(JObject identifier, Type type, JsonSerializer serializer, JArray included, HashSet<string> reading)
        {
            var key = identifier["type"] + "/" + identifier["id"];
            var resource = reading.Contains(key) ? null : included?.Children<JObject>().FirstOrDefault(item => item["type"] + "/" + item["id"] == key);
            return ReadResource(resource ?? identifier, type, serializer, included, reading);
        }

        /// <summary>
        /// Sets the member of that JSON name, through the member's own converter where it has one.
        /// </summary>
        private static void SetMember(JsonObjectContract contract, string name, JToken token, object target, JsonSerializer serializer)
        {
            if (token == null || !contract.Properties.Contains(name) || !contract.Properties[name].Writable)
            {
                return;
            }
            var property = contract.Properties[name];
            object value;
            if (property.Converter != null)
            {
                var reader = token.CreateReader();
                reader.Read();
                value = property.Converter.ReadJson(reader, property.PropertyType, property.ValueProvider.GetValue(target), serializer);
            }
            else
            {
                value = token.ToObject(property.PropertyType, serializer);
            }
            property.ValueProvider.SetValue(target, value);
        }
    }

    /// <summary>
    /// Set on the contract of a list of resources: {"data":[…]}.
    /// </summary>
    public class ResourceListConverter : ResourceConverter
    {
        protected override void WriteData(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (var item in (IEnumerable)value)
            {
                WriteResource(writer, item, serializer);
            }
            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var document = JObject.Load(reader);
            var contract = (JsonArrayContract)serializer.ContractResolver.ResolveContract(objectType);
            var list = (IList)contract.DefaultCreator();
            foreach (var resource in (document["data"] as JArray)?.Children<JObject>() ?? Enumerable.Empty<JObject>())
            {
                list.Add(ReadResource(resource, contract.CollectionItemType, serializer, document["included"] as JArray, new HashSet<string>()));
            }
            return list;
        }
    }
}
