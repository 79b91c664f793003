// Stand-in for the fastJSON parser: JsonDecode hands the parsing to System.Text.Json and returns objects as
// Dictionary<string, object>, arrays as List<object>, numbers as double; success is false on bad or missing text.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace fastJSON
{
	public class JsonParser
	{
		public static object JsonDecode(string json, ref bool success)
		{
			success = false;
			if (json == null) return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					object value = Convert(doc.RootElement);
					success = true;
					return value;
				}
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
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
