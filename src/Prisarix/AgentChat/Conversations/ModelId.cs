using System.Text.Json;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// The provider key and model name selected for an agent.
/// </summary>
internal sealed record ModelId
{
    private readonly string _provider;
    private readonly string _model;

    /// <summary>
    /// Initializes a model identifier.
    /// </summary>
    public ModelId(string provider, string model)
    {
        // Empty strings are allowed; only null is rejected.
        Guard.ThrowIf.Argument.IsNull(provider, nameof(provider));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        _provider = provider;
        _model = model;
    }

    /// <summary>
    /// Gets the model's provider key.
    /// </summary>
    public string Provider => _provider;

    /// <summary>
    /// Gets the model's model name.
    /// </summary>
    public string Model => _model;

    internal void WriteTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer, nameof(writer));

        // Written as a nested object. The caller writes the property name before it, and ReadFrom
        // reads back the same two fields.
        writer.WriteStartObject();
        writer.WriteString("provider", Provider);
        writer.WriteString("model", Model);
        writer.WriteEndObject();
    }

    internal static ModelId ReadFrom(JsonElement element)
        => new(element.GetRequiredString("provider"), element.GetRequiredString("model"));
}
