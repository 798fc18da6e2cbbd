/*
 * Reads JSON dates into DateTime. Null, values starting with "0000" and values starting with "-"
 * become null, and anything else goes through Convert.ToDateTime. Values are written back
 * unchanged.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorreNex.priroto.rest.Helper
{
	public class InvalidDateTimeConverter : DateTimeConverterBase
	{
		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.Value == null)
			{
				return null;
			}

			if (reader.Value.ToString().StartsWith("0000") || reader.Value.ToString().StartsWith("-"))
			{
				return null;
			}

			return Convert.ToDateTime(reader.Value);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteValue(value);
		}
	}
}
