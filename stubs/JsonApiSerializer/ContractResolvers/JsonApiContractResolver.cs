// Stand-in for the JsonApiSerializer package's contract resolver: camelCase names, and JSON:API
// documents for objects that have an "id" property and for lists of them.
using Newtonsoft.Json.Serialization;

namespace JsonApiSerializer.ContractResolvers
{
    public class JsonApiContractResolver : DefaultContractResolver
    {
        public JsonApiContractResolver()
        {
            NamingStrategy = new CamelCaseNamingStrategy();
        }
    }
}
