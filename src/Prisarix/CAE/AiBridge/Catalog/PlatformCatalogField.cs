/*
 * Wraps one primitive data field as a catalog field, exposing its name, title, default and Main
 * flag as Required, and reading or writing that property on a record through the field's own
 * accessors.
 */
using Prisarix.Data;
using Prisarix.Guard;
using static Prisarix.Guard.ThrowIf;
using System;

namespace Prisarix.CAE.AiBridge.Catalog;

/// <summary>
/// A property of a catalog record, with the type it holds and its default.
/// </summary>
public sealed class PlatformCatalogField : ICatalogField
{
	private readonly IDataFieldPrimitive _field;

	public PlatformCatalogField(IDataFieldPrimitive field, Type type)
	{
		Argument.IsNull(field);
		Argument.IsNull(type);

		_field = field;
		// PlatformCatalog.FieldsOf passes the field's own non-null PropertyType here.
		Type = type;
	}

	public string Name => _field.Name;

	public string Title => _field.Text ?? _field.Name;

	public Type Type { get; }

	public object? Default => _field.DefaultValue;

	public bool Required => _field.Main;

	public object? Read(IDbObject record)
	{
		Argument.IsNull(record);

		return _field.GetPropertyValue(record);
	}

	public void Write(IDbObject record, object? value)
	{
		Argument.IsNull(record);

		_field.SetPropertyValue(record, value);
	}
}
