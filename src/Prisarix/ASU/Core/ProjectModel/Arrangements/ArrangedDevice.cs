using Prisarix.Data;
using Prisarix.Graphic.Interfaces;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Устройство из проекта вместе с тем, куда оно посажено — или куда можно его посадить.
/// </summary>
public sealed class ArrangedDevice : ArrangedPart
{
    /// <summary>
    /// Инициализирует экземпляр размещённого устройства.
    /// </summary>
    /// <param name="key">Ключ размещённого устройства.</param>
    /// <param name="position">Позиционное обозначение.</param>
    /// <param name="device">Датчик или исполнительный орган.</param>
    /// <param name="row">
    /// Строка размещения в шкафу или <see langword="null"/>, если устройство ещё не размещено.
    /// </param>
    /// <param name="rail">Монтажная полка, на которой стоит устройство, или <see langword="null"/>.</param>
    internal ArrangedDevice(
        ArrangedKey key,
        string position,
        IDbObject device,
        DbAsuCabinetPlacement? row,
        ArrangedRail? rail)
        : base(row)
    {
        ThrowIf.Argument.IsNull(position);

        Key = key;
        Position = position;
        Device = device;

        // Catalog graphics may give no size; the default is then used and IsSizeKnown stays false.
        PartSize? located = PartSize.Of(device as IDbGraphicProvider);
        Size = located ?? ArrangementRules.DefaultDeviceSize;
        IsSizeKnown = located is not null;
        Rail = rail;
        // An unplaced device sits at the origin; a placed one on a rail is centred on the rail's
        // axis, otherwise row.Y is taken as its middle line, e.g. Y 400 with height 90 gives
        // bottom 355.
        Bounds = row is null ? new(0, 0, Size.Width, Size.Height)
            : rail?.Carry(row.X, Size)
            ?? new(row.X, row.Y - (Size.Height / 2.0), Size.Width, Size.Height);
    }

    /// <summary>
    /// Ключ, по которому устройство сопоставляется со строкой размещения.
    /// </summary>
    public ArrangedKey Key { get; }

    /// <summary>
    /// Позиционное обозначение.
    /// </summary>
    public string Position { get; }

    /// <summary>
    /// Датчик либо исполнительный орган.
    /// </summary>
    public IDbObject Device { get; }

    /// <summary>
    /// Габариты устройства.
    /// </summary>
    public PartSize Size { get; }

    /// <summary>
    /// Известны ли габариты устройства; если нет, взяты
    /// <see cref="ArrangementRules.DefaultDeviceSize"/>.
    /// </summary>
    public bool IsSizeKnown { get; }

    /// <summary>
    /// Монтажная полка, на которой стоит устройство, или <see langword="null"/>.
    /// </summary>
    public ArrangedRail? Rail { get; }

    /// <summary>
    /// Размещено ли устройство в шкафу.
    /// </summary>
    public bool IsPlaced => Row is not null;

    /// <inheritdoc />
    public override PlateRect Bounds { get; }

    /// <inheritdoc />
    public override (double Left, double Bottom) AnchorFor(double left, double bottom)
        => (left, bottom + (Size.Height / 2.0));

    /// <inheritdoc />
    internal override PartLanding Land(
        CabinetArrangement arrangement,
        double left,
        double bottom,
        double reach)
    {
        // The rail is chosen by the device's middle line, matching AnchorFor, which lifts the
        // bottom by half the height.
        ArrangedRail? rail = arrangement.RailFor(Size, left, bottom + (Size.Height / 2.0));
        // On a rail the offset is measured from the rail's left edge, so Carry restores the same
        // left while forcing the vertical position onto the rail's axis.
        PlateRect landed = rail is null
            ? new(left, bottom, Size.Width, Size.Height)
            : rail.Carry(left - rail.Bounds.Left, Size);

        // The rail carrying the device and the device itself (same Key) are left out of the
        // obstacles so it does not collide with its own holder; unplaced devices have no real
        // bounds and are skipped too.
        return PlateSnap.Land(
            landed,
            arrangement.Rails.Where(other => other != rail)
                .Concat<ArrangedPart>(arrangement.Ducts)
                .Concat(arrangement.Devices.Where(other => other.IsPlaced && other.Key != Key))
                .Select(other => other.Bounds)
                .ToImmutableArray(),
            rail is null ? ImmutableArray.Create(arrangement.Whole)
                : ImmutableArray.Create(rail.Bounds, arrangement.Whole),
            reach,
            rail is not null,
            moved => arrangement.RailFor(Size, moved.Left, moved.Bottom + (Size.Height / 2.0)) == rail);
    }
}
