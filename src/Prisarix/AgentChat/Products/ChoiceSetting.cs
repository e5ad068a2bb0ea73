using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Prisarix.AgentChat.Products;

/// <summary>One of a fixed set of options.</summary>
public sealed record ChoiceSetting : ProductSetting
{
	/// <summary>Validates the arguments.</summary>
	/// <param name="id">Identifier unique among a product's settings.</param>
	/// <param name="label">Short label shown with the setting.</param>
	/// <param name="hint">Longer hint about the setting; nothing when there is none.</param>
	/// <param name="choices">Options the setting offers.</param>
	/// <param name="value">Id of the choice in effect.</param>
	public ChoiceSetting(
		string id,
		string label,
		string? hint,
		ImmutableArray<SettingChoice> choices,
		string value)
		: base(id, label, hint)
	{
		Guard.ThrowIf.Argument.IsNull(id);
		Guard.ThrowIf.Argument.IsNull(label);
		// Enumerating a default ImmutableArray throws, so it is rejected before ThrowIfInvalid
		// loops over it.
		Guard.ThrowIf.Argument.IsStructNotInitialized(!choices.IsDefault, nameof(choices));
		Guard.ThrowIf.Argument.IsNull(value);

		// Validation runs before any property is set, so no instance ever holds a value outside
		// its choices.
		ThrowIfInvalid(id, choices, value);

		Choices = choices;
		Value = value;
	}

	/// <summary>Options the setting offers.</summary>
	public ImmutableArray<SettingChoice> Choices { get; }

	/// <summary>Id of the choice in effect.</summary>
	public string Value { get; }

	/// <inheritdoc />
	internal override T Accept<T>(IProductSettingVisitor<T> visitor)
	{
		Guard.ThrowIf.Argument.IsNull(visitor);

		return visitor.Visit(this);
	}

	/// <summary>Validates the arguments.</summary>
	/// <param name="id">Identifier unique among a product's settings.</param>
	/// <param name="choices">Options the setting offers.</param>
	/// <param name="value">Id of the choice in effect.</param>
	/// <exception cref="ArgumentException">A choice id repeats or is not one of the choices.</exception>
	private static void ThrowIfInvalid(string id, ImmutableArray<SettingChoice> choices, string value)
	{
		// Ids compare ordinally, so "Dark" and "dark" count as two separate choices.
		HashSet<string> unique = new(StringComparer.Ordinal);

		foreach (SettingChoice choice in choices)
		{
			// A null entry is reported against choices, the argument the caller actually passed.
			Guard.ThrowIf.Argument.IsNull(choice, nameof(choices));

			if (!unique.Add(choice.Id))
			{
				throw new ArgumentException(
					$"Choice id '{choice.Id}' of setting '{id}' is used more than once.", nameof(choices));
			}
		}

		// With empty choices nothing can match, so an empty array always throws here. With choices
		// "a" and "b", value "c" throws too.
		if (!unique.Contains(value))
		{
			throw new ArgumentException(
				$"Value '{value}' of setting '{id}' is not one of its choices.", nameof(value));
		}
	}
}
