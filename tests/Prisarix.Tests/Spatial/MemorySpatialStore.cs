/*
 * Keeps every layout row of every kind in one in-memory list, so the spatial model under test can
 * add, remove and save rows without a database. Each Add hands the new row to the caller's fill
 * delegate before storing it. The typed properties filter the shared list by row type and keep
 * insertion order. Version rises on each Add, Remove and Save, so a test can read it before and
 * after an operation to tell whether a write happened.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Store;

namespace Prisarix.Tests.Spatial
{
    /// <summary>A layout store in memory: rows get increasing ids.</summary>
    internal sealed class MemorySpatialStore : ISpatialStore
    {
        /// <summary>
        /// Rows of all four kinds share this list in insertion order, and OfType keeps that order,
        /// so the oldest row of a kind always comes first.
        /// </summary>
        private readonly List<object> _rows = new();
        /// <summary>
        /// One counter serves all four Add methods, so the ids they hand out rise across row kinds;
        /// the first is 1 because the counter is raised before use.
        /// </summary>
        private int _id;

        public ImmutableArray<DbSpatialLevel> Levels => _rows.OfType<DbSpatialLevel>().ToImmutableArray();
        public ImmutableArray<DbSpatialPlace> Places => _rows.OfType<DbSpatialPlace>().ToImmutableArray();
        public ImmutableArray<DbSpatialPlan> Plans => _rows.OfType<DbSpatialPlan>().ToImmutableArray();
        public ImmutableArray<DbSpatialRoom> Rooms => _rows.OfType<DbSpatialRoom>().ToImmutableArray();
        public int Version { get; private set; }
        public event EventHandler Changed;

        public DbSpatialLevel AddLevel(Action<DbSpatialLevel> fill) => Add(new DbSpatialLevel { DbId = ++_id }, fill);
        public DbSpatialPlace AddPlace(Action<DbSpatialPlace> fill) => Add(new DbSpatialPlace { DbId = ++_id }, fill);
        public DbSpatialPlan AddPlan(Action<DbSpatialPlan> fill) => Add(new DbSpatialPlan { DbId = ++_id }, fill);
        public DbSpatialRoom AddRoom(Action<DbSpatialRoom> fill) => Add(new DbSpatialRoom { DbId = ++_id }, fill);
        /// <summary>
        /// Uses the caller's id and leaves the counter alone, so a restored room keeps the id it
        /// had.
        /// </summary>
        public DbSpatialRoom RestoreRoom(int id, Action<DbSpatialRoom> fill) => Add(new DbSpatialRoom { DbId = id }, fill);
        public bool Remove(DbSpatialLevel level) => Removed(level);
        public bool Remove(DbSpatialPlace place) => Removed(place);
        public bool Remove(DbSpatialPlan plan) => Removed(plan);
        public bool Remove(DbSpatialRoom room) => Removed(room);
        public void Save(DbSpatialLevel level) => Version++;
        public void Save(DbSpatialPlace place) => Version++;
        public void Save(DbSpatialPlan plan) => Version++;
        public void Save(DbSpatialRoom room) => Version++;

        private T Add<T>(T row, Action<T> fill)
        {
            // Fill runs before the row joins the list and before Changed is raised, so handlers
            // only ever see a filled row.
            fill(row);
            _rows.Add(row);
            Version++;
            Changed?.Invoke(this, EventArgs.Empty);
            return row;
        }

        private bool Removed(object row)
        {
            Version++;
            return _rows.Remove(row);
        }
    }
}
