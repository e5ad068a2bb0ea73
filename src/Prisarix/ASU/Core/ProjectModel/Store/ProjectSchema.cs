/*
 * Builds a lookup of project tables keyed by row type, and for each table the fields that
 * RowFieldsCollector.Collect finds on its row type using the keeps predicate. While building, it
 * checks that no field points at a table listed later than its own. The indexer and FieldsOf throw
 * an ArgumentException for any type not in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Guard;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public sealed class ProjectSchema
{
	private readonly ConstantDictionary<Type, IProjectTable> _tables;
	private readonly ConstantDictionary<Type, ImmutableArray<RowField>> _fields;

	public ProjectSchema(ImmutableArray<IProjectTable> tables, Func<PropertyInfo, bool> keeps)
	{
		ThrowIf.Argument.IsNull(keeps, nameof(keeps));
		Tables = tables;
		var typesOfTables = tables.Select(table => table.Type)
		                          .ToConstantSet();
		var tableBuilder = ConstantDictionary.CreateBuilder<Type, IProjectTable>();
		var fieldBuilder = ConstantDictionary.CreateBuilder<Type, ImmutableArray<RowField>>();
		// Types of tables already accepted; a field's parent must be one of these or the table
		// itself, so self-references pass and forward references throw.
		var placed = new HashSet<Type>();
		foreach ( var table in tables )
		{
			var fields = RowFieldsCollector.Collect(table.Type, typesOfTables, keeps);
			// With tables listed as Level then Room, a Room field whose parent is Level passes;
			// listed as Room then Level, the same field throws.
			var forward = fields.Select(field => field.ParentTable)
			                    .FirstOrDefault(parent => parent is not null
			                                              && parent != table.Type
			                                              && !placed.Contains(parent));
			if ( forward is not null )
			{
				throw new ArgumentException($"{table.Type.Name} references {forward.Name}, a table after it",
				                            nameof(tables));
			}
			placed.Add(table.Type);
			tableBuilder.Add(table.Type, table);
			fieldBuilder.Add(table.Type, fields);
		}
		_tables = tableBuilder.MoveToConstant();
		_fields = fieldBuilder.MoveToConstant();
	}

	public ImmutableArray<IProjectTable> Tables { get; }

	public IProjectTable this[Type table] =>
		_tables.TryGetValue(table, out var found) ? found : throw Unregistered(table);

	public ImmutableArray<RowField> FieldsOf(Type table) =>
		_fields.TryGetValue(table, out var fields) ? fields : throw Unregistered(table);

	private static ArgumentException Unregistered(Type table)
	{
		return new ArgumentException($"{table.Name} is no table of the project", nameof(table));
	}
}
