// Stand-in for MiniJSON: decodes with System.Text.Json; objects Hashtable, arrays ArrayList, numbers double; bad JSON null.
using System.Collections;
using System.Text.Json;

public static class MiniJSON {
	public static Hashtable jsonDecodeAsTable (string json) {
		try {
			using (JsonDocument d = JsonDocument.Parse(json)) return Decode(d.RootElement) as Hashtable;
		} catch (JsonException) {
			return null;
		}
	}

	static object Decode (JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable h = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Decode(p.Value);
			return h;
		case JsonValueKind.Array:
			ArrayList a = new ArrayList();
			foreach (JsonElement x in e.EnumerateArray()) a.Add(Decode(x));
			return a;
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.Number: return e.GetDouble();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}
}
