/*
 * Maps CRM attributes on model properties onto JSON names and converters for JSON:API
 * serialization. CustomResolver takes the base resolver's property list and, for each property,
 * renames it from CrmFieldName, renames it to the lowercased CrmRelation method, or attaches a
 * ListConverter for CrmSplitConvert. ListConverter joins a string list into one delimited value on
 * write and splits it back into a list on read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DorreNex.priroto.rest.Core;
using JsonApiSerializer.ContractResolvers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DorreNex.priroto.rest.Helper
{
    public class CustomResolver : JsonApiContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
        {
            IList<JsonProperty> properties = base.CreateProperties(type, memberSerialization);
            foreach (JsonProperty property in properties)
            {
                // Looks up a public property by its CLR name; a field gives null and is left
                // unchanged.
                var memberInfo = type.GetProperty(property.UnderlyingName);
                var attributes = memberInfo?.GetCustomAttributes();
                if (attributes != null)
                {
                    // Attributes are applied in turn, so if a property carries both CrmFieldName
                    // and CrmRelation, the later one's name is kept.
                    foreach (var att in attributes)
                    {
                        if (att.GetType() == typeof(CrmFieldName))
                        {
                            property.PropertyName = ((CrmFieldName)att).Name;
                        }
                        else if (att.GetType() == typeof(CrmRelation))
                        {
                            property.PropertyName = ((CrmRelation)att).Method.ToLower();
                        }
                        else if (att.GetType() == typeof(CrmSplitConvert))
                        {
                            // Setting both Converter and MemberConverter makes this member use the
                            // list converter on reading and on writing.
                            property.Converter = property.MemberConverter = new ListConverter((att as CrmSplitConvert).Convert);

                        }
                    }
                }
            }

            return properties;
        }
    }

    public class ListConverter : JsonConverter
    {
        public string Converter;
        public ListConverter(string converter)
        {
            Converter = converter;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var listConvert = (value as List<string>);
            // Example: delimiter "," and ["a","b"] give "a,b"; an empty list joins to "", which is
            // written as JSON null.
            var newValue = string.Join(Converter, listConvert);
            serializer.Serialize(writer, string.IsNullOrEmpty(newValue) ? null : newValue);
        }

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            var response = new List<string>();
            if (string.IsNullOrEmpty(reader.Value?.ToString()))
            {
                return response;
            }

            // RemoveEmptyEntries drops blanks, so with delimiter "," the text "a,,b" reads back as
            // ["a","b"].
            response = new List<string>(reader.Value?.ToString().Split(new string[] { Converter }, System.StringSplitOptions.RemoveEmptyEntries));
            return response;
        }

        public override bool CanConvert(System.Type objectType)
        {
            throw new System.AccessViolationException();
        }
    }
}
