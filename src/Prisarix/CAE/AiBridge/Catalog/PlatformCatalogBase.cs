using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.Guard;
using static Prisarix.Guard.ThrowIf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CAE.AiBridge.Catalog;

/// <summary>
/// A catalog base of the data platform: the rows of the database a product keeps under one data
/// source.
/// </summary>
public sealed class PlatformCatalogBase : ICatalogBase
{
	private const string ManufacturerField = "Manufacturer";
	private const string KitStructureField = "KitStructure";

	private readonly Func<IDataSource?> _source;
	private readonly Func<IDataObject, IDbObject?> _bring;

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

	public string Name { get; }

	public string Title { get; }

	public IEnumerable<ICatalogEntry> Search(ICatalogTable table, CatalogQuery query)
	{
		Argument.IsNull(table);
		Argument.IsNull(query);

		// The source is resolved on every search, so a database that is not loaded simply yields
		// no results.
		IDataTypedSource? rows = _source()?.GetDataTypedSource(table.Type);
		if (rows is null)
		{
			yield break;
		}

		// The field list is computed once per search, and values are passed to the query in the
		// same order.
		List<string> fields = TextFields(rows.DataType);
		bool hasManufacturer = fields.Contains(ManufacturerField);

		foreach (IDataObject row in rows.DataObjects)
		{
			List<string?> values = new(fields.Count);
			foreach (string field in fields)
			{
				values.Add(row.GetFieldValue(field) as string);
			}

			// The manufacturer is passed only when the table has that field. Otherwise it is null.
			if (query.Matches(values, hasManufacturer ? row.GetFieldValue(ManufacturerField) as string : null, Name, Title))
			{
				// Results are produced lazily, so rows are read while the caller enumerates.
				yield return new PlatformCatalogEntry(row, _bring);
			}
		}
	}

	public ICatalogEntry? Find(ICatalogTable table, int id)
	{
		Argument.IsNull(table);

		IDataObject? row = _source()?.GetDataTypedSource(table.Type)?.GetDataObject(id);

		return row is null ? null : new PlatformCatalogEntry(row, _bring);
	}

	/// <summary>
	/// The searchable fields of a table: its own text fields, without those that are loaded lazily
	/// and without the kit structure.
	/// </summary>
	private static List<string> TextFields(IDataType type) =>
		type.DataFieldsPrimitive
			.Where(field => field.PropertyType == typeof(string)
				&& !field.IsLazyLoad
				&& field.Name != KitStructureField)
			.Select(field => field.Name)
			.ToList();
}
