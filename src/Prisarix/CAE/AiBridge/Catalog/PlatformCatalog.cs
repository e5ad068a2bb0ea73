using Prisarix.Guard;
using static Prisarix.Guard.ThrowIf;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;

namespace Prisarix.CAE.AiBridge.Catalog;

/// <summary>
/// The <see cref="ICatalog"/> of a project in evviVel: the project's own database and the other
/// databases of the program.
/// </summary>
public sealed class PlatformCatalog : ICatalog
{
	private const string ProjectBaseName = "project";

	private readonly IDataSource _project;

	/// <summary>
	/// <paramref name="project"/> is the project being edited, <paramref name="databases"/> holds
	/// the databases known to the program, and <paramref name="carry"/> brings a record of one of
	/// them into the project.
	/// </summary>
	public PlatformCatalog(
		IDataSource project,
		IEnumerable<IDataBaseInfo> databases,
		Func<IDataObject, IDataObject> carry)
	{
		Argument.IsNull(project);
		Argument.IsNull(databases);
		Argument.IsNull(carry);

		_project = project;
		// The project comes first in Bases, and its records are used as they are with no carry
		// step.
		Project = new PlatformCatalogBase(ProjectBaseName, project.Text ?? string.Empty, () => project, record => record.Object as IDbObject);

		ImmutableArray<ICatalogBase>.Builder bases = ImmutableArray.CreateBuilder<ICatalogBase>();
		bases.Add(Project);

		// The name "project" is reserved, so no other database can take the project's name.
		HashSet<string> names = new(new[] { ProjectBaseName }, StringComparer.OrdinalIgnoreCase);
		foreach (IDataBaseInfo database in databases)
		{
			string name = Path.GetFileName(database.DbFile ?? string.Empty);
			// Databases are skipped when they have no file name, when they are the project's own
			// file, or when their file name repeats one already taken. Names are compared ignoring
			// case, so the first one with a given name wins.
			if (name.Length == 0 || IsSameFile(database.DbFile, project.Path) || !names.Add(name))
			{
				continue;
			}

			// Records of the other databases reach the project only through carry, and the result
			// may be null.
			bases.Add(new PlatformCatalogBase(name, database.DbName ?? name, () => database.DataSource, record => carry(record)?.Object as IDbObject));
		}

		Bases = bases.ToImmutable();
	}

	public ImmutableArray<ICatalogBase> Bases { get; }

	/// <summary>
	/// The base of the project's own database.
	/// </summary>
	public ICatalogBase Project { get; }

	/// <summary>
	/// Binds the project's database and every database known to the program.
	/// </summary>
	public static PlatformCatalog Of(IDataSource project, IGlbDbLoader manager)
	{
		Argument.IsNull(project);
		Argument.IsNull(manager);

		// A manager without a loaded database gives a catalog that holds only the project.
		IDataBaseInfo[] databases = manager.DataBase?.AllSources.ToArray() ?? Array.Empty<IDataBaseInfo>();

		return new PlatformCatalog(
			project,
			databases,
			record => new DataBaseExporter(project).Export(record));
	}

	public ImmutableArray<ICatalogField> FieldsOf(ICatalogTable table)
	{
		Argument.IsNull(table);

		ImmutableArray<ICatalogField>.Builder fields = ImmutableArray.CreateBuilder<ICatalogField>();

		foreach (var field in RowsOf(table).DataType.DataFieldsPrimitive)
		{
			Type? type = field.PropertyType;
			// Only fields that are imported, writable and have a known type are exposed. Restore
			// in EditRecord depends on this same set.
			if (type is not null && ImportProfileBase.IsImported(field) && !field.IsReadOnly)
			{
				fields.Add(new PlatformCatalogField(field, type));
			}
		}

		return fields.ToImmutable();
	}

	/// <summary>
	/// Creates a new row of <paramref name="table"/> in the project's database, fills it by
	/// <paramref name="fill"/> and returns its record. Saving the record writes through to the
	/// database. A fill that fails takes the row away again, so a failed insert leaves the database
	/// as it was.
	/// </summary>
	public IDbObject AddRecord(ICatalogTable table, Action<IDbObject> fill)
	{
		Argument.IsNull(table);
		Argument.IsNull(fill);

		IDataTypedSource rows = RowsOf(table);
		// The row exists in the source before it is filled, so every failure after this point must
		// remove it.
		IDataObject row = rows.AddNewDataObject();

		try
		{
			IDbObject record = row.Object as IDbObject
				?? throw new InvalidOperationException($"A new row of {table.Name} holds no record");

			fill(record);

			// The second argument is false in both save calls of this class.
			row.SaveObject(record, false);

			return record;
		}
		catch
		{
			// The exception is rethrown after the row is removed, so the caller still sees the
			// original failure.
			rows.RemoveDataObject(row);
			throw;
		}
	}

	/// <summary>
	/// Takes the row of <paramref name="record"/> away from the project's database. Returns whether
	/// the row was there.
	/// </summary>
	public bool RemoveRecord(ICatalogTable table, IDbObject record)
	{
		Argument.IsNull(table);
		Argument.IsNull(record);

		IDataTypedSource rows = RowsOf(table);
		// A record that is not in this table gives false instead of an exception.
		IDataObject? row = rows.GetDataObject(record.DbId);

		return row is not null && rows.RemoveDataObject(row);
	}

	/// <summary>
	/// Changes the row of <paramref name="table"/> whose record has <paramref name="id"/>, by
	/// <paramref name="change"/>, and saves the record back into the database, where saving writes
	/// through. A failed save puts the fields back.
	/// </summary>
	public void EditRecord(ICatalogTable table, int id, Action<IDbObject> change)
	{
		Argument.IsNull(table);
		Argument.IsNull(change);

		IDataObject row = RowsOf(table).GetDataObject(id)
			?? throw new ToolFailure("not_found", $"The project's database has no record {id} in {table.Name}");
		IDbObject record = row.Object as IDbObject
			?? throw new InvalidOperationException($"The row {id} of {table.Name} holds no record");

		ImmutableArray<ICatalogField> fields = FieldsOf(table);
		// Values are captured before the change so that a failed change or save can be rolled
		// back. Only the fields from FieldsOf are covered.
		ImmutableArray<object?> values = fields.Select(field => field.Read(record)).ToImmutableArray();

		try
		{
			change(record);

			row.SaveObject(record, false);
		}
		catch
		{
			Restore(record, fields, values);
			throw;
		}
	}

	/// <summary>
	/// Puts the properties back to their values before the change.
	/// </summary>
	private static void Restore(IDbObject record, ImmutableArray<ICatalogField> fields, ImmutableArray<object?> values)
	{
		for (int index = 0; index < fields.Length; index++)
		{
			// Only the fields that differ are written back, so properties that did not change are
			// left untouched.
			if (!Equals(fields[index].Read(record), values[index]))
			{
				fields[index].Write(record, values[index]);
			}
		}
	}

	private IDataTypedSource RowsOf(ICatalogTable table) =>
		_project.GetDataTypedSource(table.Type)
		?? throw new ToolFailure("refused", $"The project's database has no table {table.Name}: reopen the project in this evviVel");

	/// <summary>
	/// Two empty paths never count as the same file. The comparison ignores case, which fits
	/// Windows paths.
	/// </summary>
	private static bool IsSameFile(string? path, string? other) =>
		!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(other)
		&& string.Equals(Path.GetFullPath(path), Path.GetFullPath(other), StringComparison.OrdinalIgnoreCase);
}
