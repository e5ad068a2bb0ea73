/*
 * Describes one table of TRow rows for code that handles rows as plain objects: it creates empty
 * rows, lists a store's rows, makes keys from row ids, and applies, restores, detaches or removes
 * rows through an IProjectStore. GoesWith and Detaches build up lists of functions giving a row's
 * parent keys and actions clearing a row's link to a parent. ParentsOf and DetachesFrom read those
 * lists, and Detach acts on them.
 */
using System;
using System.Collections.Immutable;
using Prisarix.Guard;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public sealed class ProjectTable<TRow> : IProjectTable where TRow : class, IDbIdProvider, new()
{
	private readonly ImmutableArray<Func<TRow, ProjectRowKey?>> _parents;
	private readonly ImmutableArray<Detachment> _detachments;

	public ProjectTable() : this(ImmutableArray<Func<TRow, ProjectRowKey?>>.Empty,
	                             ImmutableArray<Detachment>.Empty)
	{ }

	private ProjectTable(ImmutableArray<Func<TRow, ProjectRowKey?>> parents, ImmutableArray<Detachment> detachments)
	{
		_parents = parents;
		_detachments = detachments;
	}

	public Type Type => typeof(TRow);

	/// <summary>
	/// Each configuring call returns a new table and leaves this one unchanged, so calls are
	/// chained and only the last result holds every rule.
	/// </summary>
	public ProjectTable<TRow> GoesWith<TParent>(Func<TRow, TParent?> parent) where TParent : class, IDbIdProvider
	{
		ThrowIf.Argument.IsNull(parent, nameof(parent));
		return GoesWith(row => ParentKey(parent(row)));
	}

	public ProjectTable<TRow> GoesWithId<TParent>(Func<TRow, int?> parentId) where TParent : class, IDbIdProvider
	{
		ThrowIf.Argument.IsNull(parentId, nameof(parentId));
		return GoesWith(row =>
		                {
			                var id = parentId(row);
			                // A null id means no parent and adds no key in ParentsOf; id 7 with
			                // TParent Level gives the key for Level row 7.
			                return id is { } value
				                       ? new ProjectRowKey(typeof(TParent), value)
				                       : null;
		                });
	}

	public ProjectTable<TRow> GoesWith(Func<TRow, ProjectRowKey?> parent)
	{
		ThrowIf.Argument.IsNull(parent, nameof(parent));
		return new ProjectTable<TRow>(_parents.Add(parent), _detachments);
	}

	public ProjectTable<TRow> Detaches<TParent>(Func<TRow, TParent?> parent, Action<TRow> detach)
		where TParent : class, IDbIdProvider
	{
		ThrowIf.Argument.IsNull(parent, nameof(parent));
		ThrowIf.Argument.IsNull(detach, nameof(detach));
		return new ProjectTable<TRow>(_parents, _detachments.Add(new Detachment(row => ParentKey(parent(row)), detach)));
	}

	public ProjectRowKey KeyOf(object row)
	{
		ThrowIf.Argument.IsNull(row, nameof(row));
		return new ProjectRowKey(typeof(TRow), ((TRow)row).DbId);
	}

	public object Create() => new TRow();

	public ImmutableArray<object> RowsOf(IProjectStore store)
	{
		ThrowIf.Argument.IsNull(store, nameof(store));
		return ImmutableArray<object>.CastUp(store.Rows<TRow>());
	}

	/// <summary>
	/// Brings the row with this id in line with image: a null image removes it, otherwise it is
	/// updated in place or, if rows has none, restored under the same id. Returns false when there
	/// is nothing to remove, the store refuses removal, or the image cannot apply yet. The rows
	/// tracker is kept in step through Drop after removal and Hold after restore.
	/// </summary>
	public bool Put(IProjectStore store, int id, RowImage? image, ProjectRows rows)
	{
		ThrowIf.Argument.IsNull(store, nameof(store));
		ThrowIf.Argument.IsNull(rows, nameof(rows));
		var existing = rows.Find(typeof(TRow), id) as TRow;
		if ( image is null )
		{
			if ( existing is null || !store.Remove(existing) )
			{
				return false;
			}
			rows.Drop(typeof(TRow), id);
			return true;
		}
		// Checked before any write, so an image that cannot apply leaves both the store and rows
		// untouched.
		if ( !image.CanApply(rows) )
		{
			return false;
		}
		if ( existing is null )
		{
			rows.Hold(typeof(TRow), id, store.Restore<TRow>(id, restored => image.ApplyTo(restored, rows)));
			return true;
		}
		image.ApplyTo(existing, rows);
		store.Save(existing);
		return true;
	}

	public ImmutableArray<ProjectRowKey> ParentsOf(object row)
	{
		ThrowIf.Argument.IsNull(row, nameof(row));
		var typed = (TRow)row;
		var builder = ImmutableArray.CreateBuilder<ProjectRowKey>();
		foreach ( var parent in _parents )
		{
			// Parents that are null are skipped, so the result can be shorter than the number of
			// rules.
			if ( parent(typed) is { } key )
			{
				builder.Add(key);
			}
		}
		return builder.ToImmutable();
	}

	public ImmutableArray<ProjectRowKey> DetachesFrom(object row)
	{
		ThrowIf.Argument.IsNull(row, nameof(row));
		var typed = (TRow)row;
		var builder = ImmutableArray.CreateBuilder<ProjectRowKey>();
		foreach ( var detachment in _detachments )
		{
			if ( detachment.Parent(typed) is { } key )
			{
				builder.Add(key);
			}
		}
		return builder.ToImmutable();
	}

	public void Detach(IProjectStore store, object row, ProjectRowKey parent)
	{
		ThrowIf.Argument.IsNull(store, nameof(store));
		ThrowIf.Argument.IsNull(row, nameof(row));
		var typed = (TRow)row;
		var detached = false;
		foreach ( var detachment in _detachments )
		{
			// Every detachment pointing at this parent runs, and the row is saved once after all
			// of them; nothing is saved when none match.
			if ( detachment.Parent(typed) == parent )
			{
				detachment.Detach(typed);
				detached = true;
			}
		}
		if ( detached )
		{
			store.Save(typed);
		}
	}

	public bool Remove(IProjectStore store, object row)
	{
		ThrowIf.Argument.IsNull(store, nameof(store));
		ThrowIf.Argument.IsNull(row, nameof(row));
		return store.Remove((TRow)row);
	}

	private static ProjectRowKey? ParentKey<TParent>(TParent? parent) where TParent : class, IDbIdProvider
	{
		return parent is null
			       ? null
			       : new ProjectRowKey(typeof(TParent), parent.DbId);
	}

	private readonly record struct Detachment(Func<TRow, ProjectRowKey?> Parent, Action<TRow> Detach);
}
