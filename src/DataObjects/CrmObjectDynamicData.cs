using System;
using System.Collections.Generic;
using System.Linq;
using DorreNex.priroto.rest.Helper;
using Newtonsoft.Json.Linq;

namespace DorreNex.priroto.rest.DataObjects
{
    public partial class CrmObject
    {
        /// <summary>
        /// Builds one CrmObject of module per resource of a JSON:API document whose data is one
        /// object or an array. A resource without an id of its own takes id. Every object gets the
        /// document's included resources, their module parsed from their type.
        /// </summary>
        public static List<T> CreateDynamicData<T>(int? id, Core.Module module, string result, Core.Module? rootModule = null) where T : class
        {
            var document = JObject.Parse(result);
            var included = ResourcesOf(document["included"])
                .Select(item => FromResource(item, null, (Core.Module)Enum.Parse(typeof(Core.Module), (string)item["type"], true)))
                .ToList();
            return ResourcesOf(document["data"]).Select(item =>
            {
                var crmObject = FromResource(item, id, module);
                crmObject.Included = included;
                return crmObject as T;
            }).ToList();
        }

        /// <summary>
        /// The resources of a document member that holds one object, an array or null.
        /// </summary>
        private static IEnumerable<JObject> ResourcesOf(JToken data)
        {
            return data is JArray list ? list.Children<JObject>() : data is JObject single ? new[] { single } : Enumerable.Empty<JObject>();
        }

        private static CrmObject FromResource(JObject resource, int? id, Core.Module module)
        {
            var ownId = resource["id"];
            var crmObject = new CrmObject { Module = module, CrmId = ownId == null || ownId.Type == JTokenType.Null ? id : (int)ownId };
            foreach (var attribute in (resource["attributes"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                var value = attribute.Value is JValue plain ? plain.Value : attribute.Value;
                crmObject.Fields[attribute.Name] = Utility.ConvertToString(value, value?.GetType(), null);
            }
            foreach (var relationship in (resource["relationships"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            {
                crmObject.Relations[relationship.Name] = ResourcesOf(relationship.Value["data"]).Select(item => (string)item["id"]).ToList();
            }
            return crmObject;
        }
    }
}
