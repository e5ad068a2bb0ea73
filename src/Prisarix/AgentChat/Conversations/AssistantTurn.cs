/*
 * Holds one assistant reply (model, text, requested tool uses and optional provider data) as an
 * immutable value and round-trips it through JSON. WriteTo emits an object that ReadFrom parses
 * back, and providerData appears only when it is set. WithToolTitles returns a copy whose tool
 * uses carry titles looked up by name.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;

namespace Prisarix.AgentChat.Conversations;

using Guard;
using Json;

internal sealed record AssistantTurn
{
	public AssistantTurn(ModelId model, string text, ImmutableArray<ToolUse> toolUses, ProviderData? providerData = null)
	{
		ThrowIf.Argument.IsNull(model);
		ThrowIf.Argument.IsNull(text);

		Model = model;
		Text = text;
		ToolUses = toolUses;
		ProviderData = providerData;
	}

	public ModelId Model { get; }

	public string Text { get; }

	public ImmutableArray<ToolUse> ToolUses { get; }

	public ProviderData? ProviderData { get; }

	/// <summary>
	/// Compares ToolUses element by element, because ImmutableArray equality on its own compares
	/// only the underlying array reference. Text is compared ordinally, so case differences make
	/// turns unequal.
	/// </summary>
	public bool Equals(AssistantTurn? other) =>
		other is not null
		&& Model == other.Model
		&& string.Equals(Text, other.Text, StringComparison.Ordinal)
		&& ToolUses.SequenceEqual(other.ToolUses)
		&& ProviderData == other.ProviderData;

	/// <summary>
	/// Hashes only the tool-use count, which stays consistent with the element-wise Equals.
	/// </summary>
	public override int GetHashCode() => HashCode.Combine(Model, Text, ToolUses.Length, ProviderData);

	internal AssistantTurn WithToolTitles(ImmutableArray<Products.ToolDescription> tools)
	{
		ThrowIf.Argument.IsStructNotInitialized(!tools.IsDefault, nameof(tools));

		return new AssistantTurn(
			Model,
			Text,
			ToolUses.Select(toolUse => toolUse with { Title = TitleOf(toolUse.Name, tools) }).ToImmutableArray(),
			ProviderData);
	}

	/// <summary>
	/// The first tool whose name matches ordinally wins, and a name with no match gets an empty
	/// title rather than null.
	/// </summary>
	static string TitleOf(string name, ImmutableArray<Products.ToolDescription> tools) =>
		tools.FirstOrDefault(tool => string.Equals(tool.Name, name, StringComparison.Ordinal))?.Title ?? string.Empty;

	internal void WriteTo(Utf8JsonWriter writer)
	{
		ThrowIf.Argument.IsNull(writer, nameof(writer));

		writer.WriteStartObject();
		writer.WritePropertyName("model");
		Model.WriteTo(writer);
		writer.WriteString("text", Text);
		writer.WriteStartArray("toolUses");
		foreach (ToolUse toolUse in ToolUses)
		{
			toolUse.WriteTo(writer);
		}

		writer.WriteEndArray();
		if (ProviderData is not null)
		{
			writer.WritePropertyName("providerData");
			ProviderData.WriteTo(writer);
		}

		writer.WriteEndObject();
	}

	internal static AssistantTurn ReadFrom(JsonElement element) => new(
		ModelId.ReadFrom(element.GetProperty("model")),
		element.GetRequiredString("text"),
		element.GetProperty("toolUses").EnumerateArray().Select(ToolUse.ReadFrom).ToImmutableArray(),
		element.TryGetProperty("providerData", out JsonElement providerData) ? ProviderData.ReadFrom(providerData) : null);
}
