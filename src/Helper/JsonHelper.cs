/*
 * Wraps Newtonsoft with JSON:API settings for CRM objects. Deserializing uses CustomResolver,
 * parses ISO dates to DateTime and keeps their round-trip kind. Serializing keeps nulls and uses
 * the camel-case resolver only for CrmObjectJson, with CustomResolver for any other type.
 */
using DorreNex.priroto.rest.DataObjects;
using JsonApiSerializer;
using Newtonsoft.Json;
using JsonApiSerializer.ContractResolvers;

namespace DorreNex.priroto.rest.Helper
{
	public static class JsonHelper
	{
		public static T JsonApiDeserialize<T>(string content) where T : class
		{
			var jsonSettings = new JsonApiSerializerSettings { DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.RoundtripKind, DateParseHandling = DateParseHandling.DateTime, DateFormatHandling = DateFormatHandling.IsoDateFormat, Formatting = Formatting.Indented, ContractResolver = new CustomResolver(), NullValueHandling = NullValueHandling.Include };
			return JsonConvert.DeserializeObject<T>(content, jsonSettings);
		}

		public static string JsonApiSerialize<T>(T crmObject, CrmObjectInfo module = null)
		{
			var jsonSettings = new JsonApiSerializerSettings { NullValueHandling = NullValueHandling.Include };
			// Tests the static type T rather than the runtime type, so a CrmObjectJson passed as
			// object goes through CustomResolver.
			if (typeof(T) == typeof(CrmObjectJson))
			{
				jsonSettings.ContractResolver = new CamelCaseExceptDictionaryResolver();
			}
			else
			{
				jsonSettings.ContractResolver = new CustomResolver();
			}	
			return JsonConvert.SerializeObject(crmObject, jsonSettings) ;

		}
	}
}
