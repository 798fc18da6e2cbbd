/*
 * Writes property names in camel case but leaves dictionary keys exactly as given.
 */
using Newtonsoft.Json.Serialization;


namespace DorreNex.priroto.rest.Helper
{
	public class CamelCaseExceptDictionaryResolver : CamelCasePropertyNamesContractResolver
	{
		protected override string ResolveDictionaryKey(string dictionaryKey)
		{
			return dictionaryKey;
		}
	}
}
