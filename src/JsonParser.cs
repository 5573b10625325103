/*
 * Turns JSON text into plain .NET values with System.Text.Json. JsonDecode parses the text and
 * reports through success whether it parsed, and toObject walks the parsed tree recursively.
 * Objects become dictionaries, arrays become ArrayLists and numbers become doubles.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Decodes JSON into Dictionary&lt;string,object&gt;, ArrayList, string, double, bool and null.
/// </summary>
public static class JsonParser
{
	public static object JsonDecode(string json, ref bool success)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				success = true;
				return toObject(doc.RootElement);
			}
		}
		catch (System.Exception)
		{
			// Any failure, including null text, gives null with success false; JSON null also
			// gives null but with success true, so callers must check success.
			success = false;
			return null;
		}
	}

	static object toObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
					dict[p.Name] = toObject(p.Value);
				return dict;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(toObject(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				// Every number comes back as a double, e.g. 7 as 7.0.
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
