// Stand-in for the easy.JSON decoder. A stand-in, not its code: System.Text.Json parses, and the result
// is converted to objects as Hashtable, arrays as ArrayList, strings, numbers as double, bool and null.
using System;
using System.Collections;
using System.Text.Json;

namespace easy {
	public static class JSON {
		public static object JsonDecode(string json, ref bool success) {
			try {
				using (JsonDocument doc = JsonDocument.Parse(json)) {
					success = true;
					return Convert(doc.RootElement);
				}
			} catch (Exception e) when (e is JsonException || e is ArgumentNullException) {
				success = false;
				return null;
			}
		}

		static object Convert(JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object:
					Hashtable table = new Hashtable();
					foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
					return table;
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
