/*
 * Exposes the level, plan, place and room tables of a project store through ISpatialStore,
 * forwarding every read, add, save and remove to the wrapped IProjectStore with the row type fixed
 * by each overload. Only rooms can be restored under a given id. Changed and Version come straight
 * from the wrapped store, and no handlers are held here.
 */
using System;
using System.Collections.Immutable;
using Prisarix.Guard;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Store;

namespace Prisarix.ASU.Core.ProjectModel.Store;

public sealed class ProjectSpatialStore : ISpatialStore
{
	private readonly IProjectStore _store;

	public ProjectSpatialStore(IProjectStore store)
	{
		ThrowIf.Argument.IsNull(store, nameof(store));
		_store = store;
	}

	/// <summary>
	/// Handlers are attached to the wrapped store's event itself, so the sender they receive is
	/// whatever that store passes, not this wrapper.
	/// </summary>
	public event EventHandler? Changed
	{
		add => _store.Changed += value;
		remove => _store.Changed -= value;
	}

	/// <summary>
	/// Each read calls the store again instead of caching, so two reads can differ if rows changed
	/// between them.
	/// </summary>
	public ImmutableArray<DbSpatialLevel> Levels => _store.Rows<DbSpatialLevel>();

	public ImmutableArray<DbSpatialPlan> Plans => _store.Rows<DbSpatialPlan>();

	public ImmutableArray<DbSpatialPlace> Places => _store.Rows<DbSpatialPlace>();

	public ImmutableArray<DbSpatialRoom> Rooms => _store.Rows<DbSpatialRoom>();

	public int Version => _store.Version;

	public DbSpatialLevel AddLevel(Action<DbSpatialLevel> fill)
	{
		ThrowIf.Argument.IsNull(fill, nameof(fill));
		return _store.Add(fill);
	}

	public DbSpatialPlan AddPlan(Action<DbSpatialPlan> fill)
	{
		ThrowIf.Argument.IsNull(fill, nameof(fill));
		return _store.Add(fill);
	}

	public DbSpatialPlace AddPlace(Action<DbSpatialPlace> fill)
	{
		ThrowIf.Argument.IsNull(fill, nameof(fill));
		return _store.Add(fill);
	}

	public DbSpatialRoom AddRoom(Action<DbSpatialRoom> fill)
	{
		ThrowIf.Argument.IsNull(fill, nameof(fill));
		return _store.Add(fill);
	}

	/// <summary>
	/// Passes the wanted id on so the room is created under that id, unlike AddRoom, where the
	/// store picks the id.
	/// </summary>
	public DbSpatialRoom RestoreRoom(int id, Action<DbSpatialRoom> fill)
	{
		ThrowIf.Argument.IsNull(fill, nameof(fill));
		return _store.Restore(id, fill);
	}

	public void Save(DbSpatialLevel level)
	{
		ThrowIf.Argument.IsNull(level, nameof(level));
		_store.Save(level);
	}

	public void Save(DbSpatialPlan plan)
	{
		ThrowIf.Argument.IsNull(plan, nameof(plan));
		_store.Save(plan);
	}

	public void Save(DbSpatialPlace place)
	{
		ThrowIf.Argument.IsNull(place, nameof(place));
		_store.Save(place);
	}

	public void Save(DbSpatialRoom room)
	{
		ThrowIf.Argument.IsNull(room, nameof(room));
		_store.Save(room);
	}

	public bool Remove(DbSpatialLevel level)
	{
		ThrowIf.Argument.IsNull(level, nameof(level));
		return _store.Remove(level);
	}

	public bool Remove(DbSpatialPlan plan)
	{
		ThrowIf.Argument.IsNull(plan, nameof(plan));
		return _store.Remove(plan);
	}

	public bool Remove(DbSpatialPlace place)
	{
		ThrowIf.Argument.IsNull(place, nameof(place));
		return _store.Remove(place);
	}

	public bool Remove(DbSpatialRoom room)
	{
		ThrowIf.Argument.IsNull(room, nameof(room));
		return _store.Remove(room);
	}
}
