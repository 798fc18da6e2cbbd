// Stand-in for the JsonApiSerializer package's contract resolver: camelCase names, and JSON:API
// documents for objects that have an "id" property and for lists of them.
using System;
using JsonApiSerializer.JsonConverters;
using Newtonsoft.Json.Serialization;

namespace JsonApiSerializer.ContractResolvers
{
    public class JsonApiContractResolver : DefaultContractResolver
    {
        public JsonApiContractResolver()
        {
            NamingStrategy = new CamelCaseNamingStrategy();
        }

        /// <summary>
        /// An object whose properties, as renamed, hold "id" is a resource.
        /// </summary>
        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            if (contract.Properties.Contains("id"))
            {
                contract.Converter = new ResourceConverter();
            }
            return contract;
        }

        protected override JsonArrayContract CreateArrayContract(Type objectType)
        {
            var contract = base.CreateArrayContract(objectType);
            if (contract.CollectionItemType != null && ResolveContract(contract.CollectionItemType) is JsonObjectContract item && item.Converter is ResourceConverter)
            {
                contract.Converter = new ResourceListConverter();
            }
            return contract;
        }
    }
}
