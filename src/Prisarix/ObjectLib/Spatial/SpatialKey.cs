using System.Linq;

using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ObjectLib.Spatial
{
    /// <summary>An object's stable identity within a surface.</summary>
    /// <remarks><para>
    /// Table, id and part together name one object; a hole shares its whole by
    /// (table, id) and differs in part alone. Carrying them as one value keeps
    /// the third slot from being forgotten.
    /// </para></remarks>
    public readonly record struct SpatialKey(string Table, int Id, int Part)
    {
        /// <summary>The key of an unset slot.</summary>
        public static SpatialKey Empty { get; } = new(string.Empty, 0, 0);

        /// <summary>
        /// Only the table decides emptiness, so a key with a null or empty table is unset whatever
        /// its id and part.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(Table);

        /// <summary>The key a <see cref="DbSpatialPlace"/> is stored under.</summary>
        public static SpatialKey Of(DbSpatialPlace place)
        {
            Guard.ThrowIf.Argument.IsNull(place);
            // Part is read along with table and id, because a hole shares its whole's table and
            // id.
            return new SpatialKey(place.ObjectTable, place.ObjectId, place.ObjectPart);
        }

        /// <summary>Writes the key into the place's three identity columns.</summary>
        public void WriteTo(DbSpatialPlace place)
        {
            Guard.ThrowIf.Argument.IsNull(place);
            // All three columns are written together, so a place never mixes one key's table with
            // another's id or part.
            place.ObjectTable = Table;
            place.ObjectId = Id;
            place.ObjectPart = Part;
        }
    }
}
