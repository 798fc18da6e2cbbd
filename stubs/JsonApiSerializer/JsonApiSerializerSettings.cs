// Stand-in for the JsonApiSerializer package, which the registry does not serve: settings that
// make Newtonsoft.Json write and read JSON:API documents.
using JsonApiSerializer.ContractResolvers;
using Newtonsoft.Json;

namespace JsonApiSerializer
{
    public class JsonApiSerializerSettings : JsonSerializerSettings
    {
        public JsonApiSerializerSettings()
        {
            ContractResolver = new JsonApiContractResolver();
        }
    }
}
