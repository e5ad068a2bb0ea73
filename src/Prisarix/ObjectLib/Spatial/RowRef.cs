using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ObjectLib.Spatial;

/// <summary>Reading and writing the ownership link of a level and a room.</summary>
/// <remarks><para>
/// A house aggregates its floors, a floor its spaces. The house itself stays
/// agnostic of any metadata schema: a floor and a space each carry a link
/// pair in their own table, with the id left at zero and the table empty for
/// a root. Canon and diff read the pairs through the accessors below rather
/// than reaching into the tables, so the read/write convention and the
/// root/empty-string sentinel stay in one place.
/// </para></remarks>
public readonly record struct RowRef(string Table, int Id)
{
    /// <summary>The container a level belongs to, or <see langword="null"/> for a house root.</summary>
    public static RowRef? BuildingOf(DbSpatialLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(level);
        // An empty table marks a root, and the id is then ignored. A non-empty table with id zero
        // still counts as a container.
        return level.BuildingTable.Length != 0 ? new RowRef(level.BuildingTable, level.BuildingId) : null;
    }

    public static void WriteBuilding(DbSpatialLevel level, RowRef? building)
    {
        Guard.ThrowIf.Argument.IsNull(level);
        // A null container writes the root form, an empty table and id zero. BuildingOf reads this
        // back as null.
        level.BuildingTable = building?.Table ?? string.Empty;
        level.BuildingId = building?.Id ?? 0;
    }

    /// <summary>The container a space belongs to, or <see langword="null"/> for a floor root.</summary>
    public static RowRef? TerritoryOf(DbSpatialRoom room)
    {
        Guard.ThrowIf.Argument.IsNull(room);
        // Same rule as for a level: the empty table alone decides that the room is a root.
        return room.TerritoryTable.Length != 0 ? new RowRef(room.TerritoryTable, room.TerritoryId) : null;
    }

    public static void WriteTerritory(DbSpatialRoom room, RowRef? territory)
    {
        Guard.ThrowIf.Argument.IsNull(room);
        // A null territory writes the empty table and zero id that TerritoryOf treats as a root.
        room.TerritoryTable = territory?.Table ?? string.Empty;
        room.TerritoryId = territory?.Id ?? 0;
    }
}
