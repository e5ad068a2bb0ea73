using System;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.Data;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ASU.AiBridge.Catalog;

/// <summary>
/// A field of a table of the ASU catalog: a primitive data field of its records.
/// </summary>
public sealed class PlatformCatalogField : ICatalogField
{
	private readonly IDataFieldPrimitive _field;

	/// <summary>The field <paramref name="field"/>, whose values are of the type <paramref name="type"/>.</summary>
	public PlatformCatalogField(IDataFieldPrimitive field, Type type)
	{
		Argument.IsNull(field);
		Argument.IsNull(type);
		_field = field;
		Type = type;
	}

	/// <inheritdoc />
	public string Name => _field.Name;

	/// <inheritdoc />
	public string Title => _field.Text ?? _field.Name;

	/// <inheritdoc />
	public Type Type { get; }

	/// <inheritdoc />
	public object? Default => _field.DefaultValue;

	/// <inheritdoc />
	public bool Required => _field.Main;

	/// <inheritdoc />
	public object? Read(IDbObject record)
	{
		Argument.IsNull(record);
		return _field.GetPropertyValue(record);
	}

	/// <inheritdoc />
	public void Write(IDbObject record, object? value)
	{
		Argument.IsNull(record);
		_field.SetPropertyValue(record, value);
	}
}
