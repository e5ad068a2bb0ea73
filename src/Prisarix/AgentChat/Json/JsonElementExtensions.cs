/*
 * Readers for JSON elements that tell a required string apart from an optional one.
 */
using System.IO;
using System.Text.Json;

namespace Prisarix.AgentChat.Json;

internal static class JsonElementExtensions
{
	public static string GetRequiredString(this JsonElement element, string propertyName)
	{
		Guard.ThrowIf.Argument.IsNull(propertyName);

		// A missing property throws KeyNotFoundException from GetProperty, and JSON null throws
		// InvalidDataException.
		return element.GetProperty(propertyName).GetString() ?? throw new InvalidDataException($"Property '{propertyName}' is null.");
	}

	public static string? GetOptionalString(this JsonElement element, string propertyName)
	{
		Guard.ThrowIf.Argument.IsNull(propertyName);

		// An absent property and JSON null both yield null; a non-string value still throws from
		// GetString.
		return element.TryGetProperty(propertyName, out JsonElement property) ? property.GetString() : null;
	}
}
