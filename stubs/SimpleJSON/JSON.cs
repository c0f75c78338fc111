// Replacement for the SimpleJSON library's JSON.Parse: parses with System.Text.Json and returns
// the document as SimpleJSON nodes (JSONClass, JSONArray, value nodes).
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				return FromElement(doc.RootElement);
			}
		}

		private static JSONNode FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty property in element.EnumerateObject())
						obj.Set(property.Name, FromElement(property.Value));
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(FromElement(item));
					return array;
				case JsonValueKind.String:
					return new JSONValue(element.GetString());
				case JsonValueKind.Null:
					return new JSONNode();
				default:
					// numbers and true/false keep their JSON text, e.g. "3" or "true"
					return new JSONValue(element.GetRawText());
			}
		}
	}
}
