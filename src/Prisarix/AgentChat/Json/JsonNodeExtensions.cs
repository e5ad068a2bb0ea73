/*
 * Required-property readers over JsonNode. A null node, an absent property and JSON null all raise
 * the same JsonException naming the property.
 */
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Prisarix.AgentChat.Json;

internal static class JsonNodeExtensions
{
	public static string GetRequiredString(this JsonNode? node, string propertyName)
	{
		Guard.ThrowIf.Argument.IsNull(propertyName);

		return node?[propertyName]?.GetValue<string>() ?? throw Missing(propertyName);
	}

	public static int GetRequiredInt32(this JsonNode? node, string propertyName)
	{
		Guard.ThrowIf.Argument.IsNull(propertyName);

		// Values are not converted: a string such as "5" makes GetValue throw rather than report a
		// missing property.
		return node?[propertyName]?.GetValue<int>() ?? throw Missing(propertyName);
	}

	public static JsonObject GetRequiredObject(this JsonNode? node, string propertyName)
	{
		Guard.ThrowIf.Argument.IsNull(propertyName);

		// A present value that is not an object, such as an array, is reported as missing too.
		return node?[propertyName] as JsonObject ?? throw Missing(propertyName);
	}

	private static JsonException Missing(string propertyName) => new($"Property '{propertyName}' is missing.");
}
