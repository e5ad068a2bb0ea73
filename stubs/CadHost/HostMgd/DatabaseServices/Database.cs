// Stands in for a drawing's database (Teigha.DatabaseServices.Database, in the host's database assembly): the objects
// it holds and the change event the parts hook. Add and Modify are the host's side: the host stand-in calls them when
// an object of the drawing is made or changed.
using System;
using System.Collections.Generic;

namespace Teigha.DatabaseServices
{
    /// <summary>Handles an event about one object of a database.</summary>
    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    /// <summary>The object an event of a database is about.</summary>
    public sealed class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(DBObject dbObject)
        {
            DBObject = dbObject ?? throw new ArgumentNullException(nameof(dbObject));
        }

        /// <summary>Gets the object the event is about.</summary>
        public DBObject DBObject { get; }
    }

    /// <summary>An object held by a drawing's database, known by its handle.</summary>
    public class DBObject
    {
        public DBObject(long handle)
        {
            Handle = handle;
        }

        /// <summary>Gets the object's handle, unique in its database.</summary>
        public long Handle { get; }
    }

    /// <summary>The database of a drawing: the objects it holds, by handle.</summary>
    public sealed class Database
    {
        private readonly Dictionary<long, DBObject> _objects = new Dictionary<long, DBObject>();
        private long _nextHandle = 1;

        /// <summary>Raised after an object of the database has been changed.</summary>
        public event ObjectEventHandler ObjectModified;

        /// <summary>Gets the number of objects held.</summary>
        public int Count => _objects.Count;

        /// <summary>Adds a new object under the next free handle.</summary>
        /// <returns>The object added.</returns>
        public DBObject Add()
        {
            var dbObject = new DBObject(_nextHandle++);
            _objects.Add(dbObject.Handle, dbObject);
            return dbObject;
        }

        /// <summary>Gets the object of a handle, or <see langword="null"/> when none is held under it.</summary>
        public DBObject GetObject(long handle) => _objects.TryGetValue(handle, out var dbObject) ? dbObject : null;

        /// <summary>Marks an object of the database as changed.</summary>
        public void Modify(DBObject dbObject)
        {
            Held(dbObject);
            ObjectModified?.Invoke(this, new ObjectEventArgs(dbObject));
        }

        private void Held(DBObject dbObject)
        {
            if (dbObject is null)
                throw new ArgumentNullException(nameof(dbObject));
            if (!_objects.TryGetValue(dbObject.Handle, out var held) || !ReferenceEquals(held, dbObject))
                throw new ArgumentException("The object is not held by this database.", nameof(dbObject));
        }
    }
}
