/*
 * Writes a JSON element back as compact text while dropping, at every depth, object properties
 * that carry nothing. Array items are never dropped, so [null, ""] stays as it is.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Contract;

internal static class LeanJson
{
	/// <summary>
	/// Relaxed escaping leaves non-ASCII and HTML-sensitive characters unescaped, so the text stays
	/// readable.
	/// </summary>
	private static readonly JsonWriterOptions Options = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	/// <summary>
	///   The compact JSON text of <paramref name="value" /> with the empty properties (null, empty string, empty list, empty
	///   object) dropped, whole tree.
	/// </summary>
	public static string Of(JsonElement value)
	{
		using MemoryStream stream = new();
		// The writer is disposed before ToArray, which flushes its buffered bytes into the stream.
		using (Utf8JsonWriter writer = new(stream, Options))
		{
			Write(writer, value);
		}

		return Encoding.UTF8.GetString(stream.ToArray());
	}

	private static void Write(Utf8JsonWriter writer, JsonElement value)
	{
		switch (value.ValueKind)
		{
			case JsonValueKind.Object:
				writer.WriteStartObject();
				// For example, {"a":null,"b":{"c":""},"d":0} becomes {"d":0}.
				foreach (JsonProperty property in value.EnumerateObject().Where(property => !SaysNothing(property.Value)))
				{
					writer.WritePropertyName(property.Name);
					Write(writer, property.Value);
				}

				writer.WriteEndObject();
				break;
			case JsonValueKind.Array:
				writer.WriteStartArray();
				foreach (JsonElement item in value.EnumerateArray())
				{
					Write(writer, item);
				}

				writer.WriteEndArray();
				break;
			case JsonValueKind.Undefined:
			case JsonValueKind.String:
			case JsonValueKind.Number:
			case JsonValueKind.True:
			case JsonValueKind.False:
			case JsonValueKind.Null:
				value.WriteTo(writer);
				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(value), value.ValueKind, null);
		}
	}

	/// <summary>
	/// An object counts as empty when every property is empty, checked recursively. This includes
	/// {}. Zero and false are kept.
	/// </summary>
	private static bool SaysNothing(JsonElement value) =>
		value.ValueKind switch
		{
			JsonValueKind.Null => true,
			JsonValueKind.String => value.GetString()?.Length == 0,
			JsonValueKind.Array => value.GetArrayLength() == 0,
			JsonValueKind.Object => value.EnumerateObject().All(property => SaysNothing(property.Value)),
			_ => false
		};
}
