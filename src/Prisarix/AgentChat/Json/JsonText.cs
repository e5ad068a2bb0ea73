/*
 * Turns writer callbacks into strings using UTF-8 and relaxed escaping, compact or indented, and
 * checks whether text parses as a JSON object.
 */
using System;
using System.Buffers;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Prisarix.AgentChat.Json;

internal static class JsonText
{
	/// <summary>
	/// Relaxed escaping leaves HTML-sensitive and non-ASCII characters unescaped, so the text reads
	/// as written.
	/// </summary>
	private static JsonWriterOptions WriterOptions { get; } = new()
	{
		Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
	};

	private static JsonWriterOptions IndentedWriterOptions { get; } = new()
	{
		Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		Indented = true,
	};

	public static string Write(Action<Utf8JsonWriter> write)
	{
		Guard.ThrowIf.Argument.IsNull(write);

		return Write(write, WriterOptions);
	}

	public static string WriteIndented(Action<Utf8JsonWriter> write)
	{
		Guard.ThrowIf.Argument.IsNull(write);

		return Write(write, IndentedWriterOptions);
	}

	public static bool IsObject(string text)
	{
		Guard.ThrowIf.Argument.IsNull(text);

		try
		{
			using JsonDocument document = JsonDocument.Parse(text);
			// Example: "{}" gives true, while "[1]" and "not json" give false.
			return document.RootElement.ValueKind is JsonValueKind.Object;
		}
		catch (JsonException)
		{
			return false;
		}
	}

	private static string Write(Action<Utf8JsonWriter> write, JsonWriterOptions options)
	{
		var buffer = new ArrayBufferWriter<byte>();
		// Disposing the writer flushes it, so the buffer is read only after the using block ends.
		using (var writer = new Utf8JsonWriter(buffer, options))
		{
			write(writer);
		}
		return Encoding.UTF8.GetString(buffer.WrittenSpan);
	}
}
