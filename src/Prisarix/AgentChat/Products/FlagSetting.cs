namespace Prisarix.AgentChat.Products;

/// <summary>An on/off setting.</summary>
public sealed record FlagSetting : ProductSetting
{
	/// <summary>Validates the arguments.</summary>
	/// <param name="id">Identifier unique among a product's settings.</param>
	/// <param name="label">Short label shown with the setting.</param>
	/// <param name="hint">Longer hint about the setting; nothing when there is none.</param>
	/// <param name="value">Whether the setting is on.</param>
	public FlagSetting(string id, string label, string? hint, bool value)
		: base(id, label, hint)
	{
		Guard.ThrowIf.Argument.IsNull(id);
		Guard.ThrowIf.Argument.IsNull(label);

		Value = value;
	}

	/// <summary>Whether the setting is on.</summary>
	public bool Value { get; }

	/// <inheritdoc />
	internal override T Accept<T>(IProductSettingVisitor<T> visitor)
	{
		// Each sealed kind overrides Accept, so the visitor overload for its exact type is picked
		// at compile time.
		Guard.ThrowIf.Argument.IsNull(visitor);

		return visitor.Visit(this);
	}
}
