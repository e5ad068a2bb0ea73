using System.Text.Encodings.Web;
using System.Text.Json;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AiBridge.Contract;

public static class BridgeJson {
    // Non-indented, so the serialized form can never contain '\n' inside a string value.
    // UnsafeRelaxedJsonEscaping: non-ASCII text such as element names arrives readable, not escaped.
    public static JsonSerializerOptions Options { get; } = new(JsonSerializerDefaults.Web) {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    public static string Serialize<T>(T value) => JsonSerializer.Serialize(value, Options);

    public static T Deserialize<T>(string json) {
        ThrowIf.Argument.IsNull(json, nameof(json));
        T value = JsonSerializer.Deserialize<T>(json, Options);
        // A literal "null" line deserializes to null; it is turned into a JsonException so callers
        // handle one kind of failure.
        return value ?? throw new JsonException("The JSON holds no " + typeof(T).Name);
    }

    public static JsonElement ToElement<T>(T value) =>
        JsonSerializer.SerializeToElement(value, Options);

    public static T Read<T>(JsonElement element) {
        T value = JsonSerializer.Deserialize<T>(element, Options);
        return value ?? throw new JsonException("The JSON holds no " + typeof(T).Name);
    }
}
