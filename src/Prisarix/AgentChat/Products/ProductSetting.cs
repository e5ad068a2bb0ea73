namespace Prisarix.AgentChat.Products;

/// <summary>A value the user may set inside a product.</summary>
public abstract record ProductSetting
{
	/// <summary>Initializes a new instance of the <see cref="ProductSetting" /> class.</summary>
	/// <param name="id">Identifier unique among a product's settings.</param>
	/// <param name="label">Short label shown with the setting.</param>
	/// <param name="hint">Longer hint about the setting; nothing when there is none.</param>
	private protected ProductSetting(string id, string label, string? hint)
	{
		// The constructor is private protected, so only kinds in this assembly can derive, and
		// visitors cover a closed set. Id and label are required, while hint alone may be null.
		Guard.ThrowIf.Argument.IsNull(id);
		Guard.ThrowIf.Argument.IsNull(label);

		Id = id;
		Label = label;
		Hint = hint;
	}

	/// <summary>Identifier unique among a product's settings.</summary>
	public string Id { get; }

	/// <summary>Short label shown with the setting.</summary>
	public string Label { get; }

	/// <summary>Longer hint about the setting; nothing when there is none.</summary>
	public string? Hint { get; }

	/// <summary>Hands the setting to the visitor matching its kind.</summary>
	/// <typeparam name="T">Result returned by the visitor.</typeparam>
	/// <param name="visitor">Visitor to hand the setting to.</param>
	/// <returns>Result returned by the visitor.</returns>
	internal abstract T Accept<T>(IProductSettingVisitor<T> visitor);
}
