namespace Prisarix.AgentChat.Products;

/// <summary>Text shown in the settings view that the user cannot change.</summary>
public sealed record ReadOnlyTextSetting : ProductSetting
{
	/// <summary>Validates the arguments.</summary>
	/// <param name="id">Identifier unique among a product's settings.</param>
	/// <param name="label">Short label shown with the setting.</param>
	/// <param name="hint">Longer hint about the setting; nothing when there is none.</param>
	/// <param name="text">Text to show.</param>
	public ReadOnlyTextSetting(string id, string label, string? hint, string text)
		: base(id, label, hint)
	{
		Guard.ThrowIf.Argument.IsNull(id);
		Guard.ThrowIf.Argument.IsNull(label);
		// Text is the only field this kind adds. Empty text is allowed, but null is not.
		Guard.ThrowIf.Argument.IsNull(text);

		Text = text;
	}

	/// <summary>Text to show.</summary>
	public string Text { get; }

	/// <inheritdoc />
	internal override T Accept<T>(IProductSettingVisitor<T> visitor)
	{
		// Dispatches to the visitor overload for ReadOnlyTextSetting, just as the other kinds do
		// for their own types.
		Guard.ThrowIf.Argument.IsNull(visitor);

		return visitor.Visit(this);
	}
}
