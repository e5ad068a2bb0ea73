using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Arrangement;

public sealed class CabinetArrangement
{
    /// <summary>
    /// Takes the sides already built; Unplaced is derived here from devices, so it always agrees
    /// with them.
    /// </summary>
    CabinetArrangement(
        DbAsuCabinet cabinet,
        int version,
        ImmutableArray<ArrangedSurface> sides,
        ImmutableArray<ArrangedDevice> devices,
        ImmutableArray<DbAsuCabinetPlacement> orphans)
    {
        Cabinet = cabinet;
        Version = version;
        Sides = sides;
        Devices = devices;
        // Unplaced keeps the order of Devices.
        Unplaced = devices.Where(device => !device.IsPlaced).ToImmutableArray();
        Orphans = orphans;
    }

    public DbAsuCabinet Cabinet { get; }

    /// <summary> The snapshot's version. </summary>
    public int Version { get; }

    /// <summary> The cabinet's panel sides, the <see cref="Main"/> one first. </summary>
    public ImmutableArray<ArrangedSurface> Sides { get; }

    /// <summary> The main panel, the first side. </summary>
    public ArrangedSurface Main => Sides[0];

    /// <summary> Every arranged device, on every side. </summary>
    public ImmutableArray<ArrangedDevice> Devices { get; }

    /// <summary> The arranged devices that are not placed. </summary>
    public ImmutableArray<ArrangedDevice> Unplaced { get; }

    /// <summary> Rows that no rail, duct or device uses. </summary>
    public ImmutableArray<DbAsuCabinetPlacement> Orphans { get; }

    /// <summary> The device with the <i> key </i>, or none. </summary>
    public ArrangedDevice Find(ArrangedKey key) => Devices.FirstOrDefault(device => device.Key == key);

    /// <summary> The panel surface on <i> side </i>, or the main panel when there is none. </summary>
    public ArrangedSurface On(AsuPlacementSurface side) => Sides.FirstOrDefault(surface => surface.Side == side) ?? Main;

    /// <summary> Arranges the <i> cabinet </i>'s rails, ducts and standing devices from its <i> rows </i>. </summary>
    public static CabinetArrangement Of(
        DbAsuCabinet cabinet, int version, ImmutableArray<StandingDevice> standing, ImmutableArray<DbAsuCabinetPlacement> rows)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);

        // The first kind becomes Main, so Sides is never empty only if the cabinet yields at least
        // one kind.
        ImmutableArray<SurfaceKind> kinds = SurfaceKind.SidesOf(cabinet);

        // Rows on a side the cabinet does not have are left out.
        ImmutableArray<DbAsuCabinetPlacement> readable = rows
            .Where(row => kinds.Any(kind => kind.Side == row.Surface))
            .ToImmutableArray();

        // Rails are ordered top first, then left to right; a tie on both keeps row order.
        ImmutableArray<ArrangedRail> rails = readable
            .Where(row => row.Kind == AsuPlacementKind.Rail)
            .Select(row => new ArrangedRail(row, Find(row)))
            .OrderByDescending(rail => rail.Bounds.Top)
            .ThenBy(rail => rail.Bounds.Left)
            .ToImmutableArray();

        ImmutableArray<ArrangedDuct> ducts = readable
            .Where(row => row.Kind == AsuPlacementKind.Duct)
            .Select(row => new ArrangedDuct(row, Find(row)))
            .ToImmutableArray();

        // Only horizontal rails carry devices.
        Dictionary<int, ArrangedRail> railOf = new();
        // TryAdd keeps the first rail for a repeated DbId, so a duplicate row never throws here.
        foreach (ArrangedRail rail in rails.Where(rail => !rail.IsVertical))
            railOf.TryAdd(rail.Placement.DbId, rail);

        // Only a standing device gets a placement of its own.
        HashSet<ArrangedKey> occurring = standing.Select(device => device.Key).ToHashSet();

        // One row per key: the first readable device row with a standing key wins, later
        // duplicates become orphans.
        Dictionary<ArrangedKey, DbAsuCabinetPlacement> placeOf = new();
        foreach (DbAsuCabinetPlacement row in readable.Where(IsDevice))
        {
            ArrangedKey key = ArrangedKey.Of(row);
            if (occurring.Contains(key))
                placeOf.TryAdd(key, row);
        }

        // Every standing device is arranged, with or without a row; those without one end up in
        // Unplaced.
        ImmutableArray<ArrangedDevice> devices = standing
            .Select(Arrange)
            .ToImmutableArray();

        // Matched by reference, so a device lands on the exact rail object its row pointed at.
        foreach (ArrangedRail rail in rails)
        {
            rail.Devices = devices
                .Where(device => ReferenceEquals(device.Rail, rail))
                .OrderBy(device => device.Bounds.Left)
                .ToImmutableArray();
        }

        // Only vertical rails, ducts and claimed device rows count as used; a device row whose
        // rail is missing or on another side is not.
        HashSet<int> used = rails.Select(rail => rail.Placement).Concat(ducts.Select(duct => duct.Placement))
            .Concat(placeOf.Values)
            .Select(row => row.DbId)
            .ToHashSet();

        // Orphans come from all rows, so rows on a side the cabinet lacks are orphans too.
        ImmutableArray<DbAsuCabinetPlacement> orphans = rows.Where(row => !used.Contains(row.DbId)).ToImmutableArray();

        // Every side gets the full lists; each surface picks out its own items.
        ImmutableArray<ArrangedSurface> sides = kinds
            .Select(kind => new ArrangedSurface(kind, rails, ducts, devices))
            .ToImmutableArray();

        return new CabinetArrangement(cabinet, version, sides, devices, orphans);

        // A device row, loose on a side that holds loose devices, or on a horizontal rail of its own side.
        bool IsDevice(DbAsuCabinetPlacement row) =>
            row.Kind == AsuPlacementKind.Device
            && (row.RailId is 0
                   ? Find(row).HoldsLooseDevices
                   : railOf.TryGetValue(row.RailId, out ArrangedRail? rail) && rail.Side == row.Surface);

        // The standing device with the placement of its key, and the rail the placement points at.
        ArrangedDevice Arrange(StandingDevice device)
        {
            DbAsuCabinetPlacement? standing = placeOf.GetValueOrDefault(device.Key);
            // The indexer cannot miss, since placeOf only holds rows that IsDevice accepted with
            // this rail.
            ArrangedRail? rail = standing is not null && standing.RailId is not 0 ? railOf[standing.RailId] : null;
            return new ArrangedDevice(device.Key, device.Position, device.Device, standing, rail);
        }

        // The kind of the side a row rides.
        SurfaceKind Find(DbAsuCabinetPlacement row) =>
            kinds.First(kind => kind.Side == row.Surface);
    }
}
