using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.ASU.AiBridge.Catalog;

/// <summary>
/// The <see cref="ICatalog"/> of an ASU project: the project's own database first, then the other databases of the
/// program, whose records reach the project by a carry.
/// </summary>
public sealed class PlatformCatalog : ICatalog
{
	private const string ProjectBaseName = "project";

	private readonly IDataSource _project;

	/// <summary>
	/// <paramref name="project"/> is the project being edited, <paramref name="databases"/> holds the databases known
	/// to the program, and <paramref name="carry"/> brings a record of one of them into the project.
	/// </summary>
	public PlatformCatalog(IDataSource project, IEnumerable<IDataBaseInfo> databases, Func<IDataObject, IDataObject> carry)
	{
		Argument.IsNull(project);
		Argument.IsNull(databases);
		Argument.IsNull(carry);

		_project = project;
		var bases = ImmutableArray.CreateBuilder<ICatalogBase>();
		// The project's records are used as they are, with no carry.
		Project = new PlatformCatalogBase(ProjectBaseName, project.Text ?? string.Empty, () => project,
			record => record.Object as IDbObject);
		bases.Add(Project);

		// The name of the project's base is reserved; a database with no file name, the project's own file, or a
		// file name already taken (compared ignoring case) is left out.
		var names = new HashSet<string>(new[] { ProjectBaseName }, StringComparer.OrdinalIgnoreCase);
		foreach (var database in databases)
		{
			var name = Path.GetFileName(database.DbFile ?? string.Empty);
			if (name.Length == 0 || IsSameFile(database.DbFile, project.Path) || !names.Add(name))
				continue;
			bases.Add(new PlatformCatalogBase(name, database.DbName ?? name, () => database.DataSource,
				record => carry(record)?.Object as IDbObject));
		}

		Bases = bases.ToImmutable();
	}

	/// <inheritdoc />
	public ImmutableArray<ICatalogBase> Bases { get; }

	/// <inheritdoc />
	public ICatalogBase Project { get; }

	/// <inheritdoc />
	public ImmutableArray<ICatalogField> FieldsOf(CatalogTable table)
	{
		Argument.IsNull(table);
		// Only the fields that are imported, writable and of a known type are offered.
		return RowsOf(table).DataType.DataFieldsPrimitive
			.Where(field => field.PropertyType is not null && ImportProfileBase.IsImported(field) && !field.IsReadOnly)
			.Select(field => (ICatalogField)new PlatformCatalogField(field, field.PropertyType))
			.ToImmutableArray();
	}

	/// <summary>
	/// Creates a row of <paramref name="table"/> in the project's database, fills its record by
	/// <paramref name="fill"/> and saves it. A fill that fails takes the row away again.
	/// </summary>
	public IDbObject AddRecord(CatalogTable table, Action<IDbObject> fill)
	{
		Argument.IsNull(table);
		Argument.IsNull(fill);

		var rows = RowsOf(table);
		var row = rows.AddNewDataObject();
		try
		{
			var record = row.Object as IDbObject
				?? throw new InvalidOperationException($"A new row of {table.Name} holds no record");
			fill(record);
			row.SaveObject(record, false);
			return record;
		}
		catch
		{
			rows.RemoveDataObject(row);
			throw;
		}
	}

	/// <summary>Takes the row of <paramref name="record"/> away from the project's database; whether it was there.</summary>
	public bool RemoveRecord(CatalogTable table, IDbObject record)
	{
		Argument.IsNull(table);
		Argument.IsNull(record);

		var rows = RowsOf(table);
		var row = rows.GetDataObject(record.DbId);
		return row is not null && rows.RemoveDataObject(row);
	}

	/// <summary>
	/// Changes the record <paramref name="id"/> of <paramref name="table"/> in the project's database and saves it. A
	/// change or a save that fails puts the offered fields back as they were.
	/// </summary>
	public void EditRecord(CatalogTable table, int id, Action<IDbObject> change)
	{
		Argument.IsNull(table);
		Argument.IsNull(change);

		var row = RowsOf(table).GetDataObject(id)
			?? throw new ToolFailure("not_found", $"The project's database has no record {id} in {table.Name}");
		var record = row.Object as IDbObject
			?? throw new InvalidOperationException($"The row {id} of {table.Name} holds no record");

		var fields = FieldsOf(table);
		// Only the offered fields are kept aside, as only they can be changed through the tools.
		var values = fields.Select(field => field.Read(record)).ToImmutableArray();
		try
		{
			change(record);
			row.SaveObject(record, false);
		}
		catch
		{
			for (var index = 0; index < fields.Length; index++)
				fields[index].Write(record, values[index]);
			throw;
		}
	}

	private IDataTypedSource RowsOf(CatalogTable table) =>
		_project.GetDataTypedSource(table.Type)
		?? throw new ToolFailure("refused", $"The project's database has no table {table.Name}: reopen the project in this program");

	/// <summary>Two empty paths never count as the same file; the comparison ignores case, as Windows paths do.</summary>
	private static bool IsSameFile(string? path, string? other) =>
		!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(other)
		&& string.Equals(Path.GetFullPath(path), Path.GetFullPath(other), StringComparison.OrdinalIgnoreCase);
}
