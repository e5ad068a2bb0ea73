/*
 * Wraps a getter and setter for one field of an untyped row, plus the table the field points at,
 * if any.
 */
using System;
using Prisarix.Guard;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public sealed class RowField
{
	private readonly Func<object, object?> _get;
	private readonly Action<object, object?> _set;

	internal RowField(Func<object, object?> get, Action<object, object?> set, Type? parentTable)
	{
		ThrowIf.Argument.IsNull(get, nameof(get));
		ThrowIf.Argument.IsNull(set, nameof(set));
		_get = get;
		_set = set;
		ParentTable = parentTable;
	}

	public Type? ParentTable { get; }

	public object? Read(object row)
	{
		ThrowIf.Argument.IsNull(row, nameof(row));
		var value = _get(row);
		// For a parent field holding a row, the read gives that row's DbId instead, so a field
		// pointing at level 7 reads as 7; other values pass through unchanged.
		return ParentTable is not null && value is IDbIdProvider provider
			       ? provider.DbId
			       : value;
	}

	public void Write(object row, object? value)
	{
		ThrowIf.Argument.IsNull(row, nameof(row));
		_set(row, value);
	}
}
