// Stand-in for MiniJSON: jsonEncode writes Hashtables, dictionaries, lists, strings, numbers and booleans as JSON
// text; jsonDecode reads JSON text into Hashtable, ArrayList, string, double, bool or null (null on bad text).
using System.Collections;
using System.Globalization;
using System.Text.Json;

/// <summary>
/// Encoding rebuilds nested dictionaries and lists as generic ones, with keys turned into
/// invariant-culture strings, before System.Text.Json writes them; decoding converts the parsed
/// elements recursively.
/// </summary>
public class MiniJSON
{
	public static string jsonEncode(object value)
	{
		return JsonSerializer.Serialize(ToPlain(value));
	}

	static object ToPlain(object value)
	{
		if (value is IDictionary)
		{
			System.Collections.Generic.Dictionary<string, object> d = new System.Collections.Generic.Dictionary<string, object>();
			foreach (DictionaryEntry e in (IDictionary)value) d[System.Convert.ToString(e.Key, CultureInfo.InvariantCulture)] = ToPlain(e.Value);
			return d;
		}
		if (value is IList && !(value is string))
		{
			System.Collections.Generic.List<object> l = new System.Collections.Generic.List<object>();
			foreach (object o in (IList)value) l.Add(ToPlain(o));
			return l;
		}
		return value;
	}

	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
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
				Hashtable h = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Convert(p.Value);
				return h;
			case JsonValueKind.Array:
				ArrayList a = new ArrayList();
				foreach (JsonElement x in e.EnumerateArray()) a.Add(Convert(x));
				return a;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
