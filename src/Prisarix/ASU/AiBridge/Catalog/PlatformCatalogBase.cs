using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.Data;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ASU.AiBridge.Catalog;

/// <summary>
/// One database of the ASU catalog: its rows are searched by their text fields, and a row found is brought into the
/// project by <c>bring</c>.
/// </summary>
public sealed class PlatformCatalogBase : ICatalogBase
{
	private const string ManufacturerField = "Manufacturer";
	private const string KitStructureField = "KitStructure";

	private readonly Func<IDataSource?> _source;
	private readonly Func<IDataObject, IDbObject?> _bring;

	/// <summary>The base <paramref name="name"/> over the source <paramref name="source"/>, read when searched.</summary>
	public PlatformCatalogBase(string name, string title, Func<IDataSource?> source, Func<IDataObject, IDbObject?> bring)
	{
		Argument.IsNull(name);
		Argument.IsNull(title);
		Argument.IsNull(source);
		Argument.IsNull(bring);

		Name = name;
		Title = title;
		_source = source;
		_bring = bring;
	}

	/// <inheritdoc />
	public string Name { get; }

	/// <inheritdoc />
	public string Title { get; }

	/// <inheritdoc />
	public IEnumerable<ICatalogEntry> Search(CatalogTable table, CatalogQuery query)
	{
		Argument.IsNull(table);
		Argument.IsNull(query);

		// A database that is not loaded yields nothing; the rows are read while the caller enumerates.
		var rows = _source()?.GetDataTypedSource(table.Type);
		if (rows is null)
			yield break;

		var fields = TextFields(rows.DataType);
		var hasManufacturer = fields.Contains(ManufacturerField);
		foreach (IDataObject row in rows.DataObjects)
		{
			var values = fields.Select(field => row.GetFieldValue(field) as string ?? string.Empty).ToList();
			if (query.Matches(values, hasManufacturer ? row.GetFieldValue(ManufacturerField) as string : null, Name, Title))
				yield return new PlatformCatalogEntry(row, _bring);
		}
	}

	/// <inheritdoc />
	public ICatalogEntry? Find(CatalogTable table, int id)
	{
		Argument.IsNull(table);
		var row = _source()?.GetDataTypedSource(table.Type)?.GetDataObject(id);
		return row is null ? null : new PlatformCatalogEntry(row, _bring);
	}

	/// <summary>The searchable fields of a table: its own text fields, less the lazily loaded ones and the kit structure.</summary>
	private static List<string> TextFields(IDataType type) =>
		type.DataFieldsPrimitive
			.Where(field => field.PropertyType == typeof(string) && !field.IsLazyLoad && field.Name != KitStructureField)
			.Select(field => field.Name)
			.ToList();
}
