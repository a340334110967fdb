// Stand-in for Prime31's JSON helpers (Prime31.Json, JsonObject, JsonArray): text decoded into dictionaries and lists.
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
	public class JsonObject : Dictionary<string, object>
	{
	}

	public class JsonArray : List<object>
	{
	}

	public static class Json
	{
		// An object becomes a JsonObject, an array a JsonArray, a number a double, true/false a bool, null null;
		// text that is not JSON gives null.
		public static object jsonDecode(string json)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Convert(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JsonObject obj = new JsonObject();
					foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = Convert(p.Value);
					return obj;
				case JsonValueKind.Array:
					JsonArray arr = new JsonArray();
					foreach (JsonElement item in e.EnumerateArray()) arr.Add(Convert(item));
					return arr;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
