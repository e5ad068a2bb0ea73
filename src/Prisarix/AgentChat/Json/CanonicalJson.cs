/*
 * Normalize parses the text and rewrites it compactly, with object keys sorted ordinally at every
 * depth and array order kept.
 */
using System;
using System.Linq;
using System.Text.Json;

namespace Prisarix.AgentChat.Json;

// Matches equal JSON despite key order. A payload that is not JSON is left whole and matches only itself.
internal static class CanonicalJson
{
	public static string Normalize(string json)
	{
		Guard.ThrowIf.Argument.IsNull(json);

		try
		{
			using JsonDocument document = JsonDocument.Parse(json);
			JsonElement root = document.RootElement;
			// Output is compact, so whitespace differences between equal inputs vanish.
			return JsonText.Write(writer => Write(writer, root));
		}
		catch (JsonException)
		{
			return json;
		}
	}

	private static void Write(Utf8JsonWriter writer, JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				writer.WriteStartObject();
				// Example: {"b":1,"a":[2,1]} becomes {"a":[2,1],"b":1}. The ordinal order puts "B"
				// before "a", and a repeated key keeps both copies in their original order.
				foreach (JsonProperty property in element.EnumerateObject().OrderBy(property => property.Name, StringComparer.Ordinal))
				{
					writer.WritePropertyName(property.Name);
					Write(writer, property.Value);
				}
				writer.WriteEndObject();
				break;
			case JsonValueKind.Array:
				writer.WriteStartArray();
				foreach (JsonElement item in element.EnumerateArray())
				{
					Write(writer, item);
				}
				writer.WriteEndArray();
				break;
			default:
				// Leaf values are copied as parsed, so 1 and 1.0 stay different.
				element.WriteTo(writer);
				break;
		}
	}
}
