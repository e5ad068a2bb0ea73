/*
 * Presents a project cabinet as a plan object. The key and tag come from the cabinet row and its
 * position, and the mark size from the width and depth of the arrangement frame. The body comes
 * from the cabinet's arrangement. A visitor receives the cabinet row, and the cabinet lists no
 * connections.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Arrangements;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;
using static Guard.ThrowIf;

namespace Prisarix.ASU.Core.ProjectModel.Spatial;

/// <summary>
/// Шкаф комплекса: тег из позиции, рамка из размеров по расстановке и содержимое из расстановки.
/// </summary>
internal sealed class CabinetPlaceable : IAsuPlaceable, IPlaceable
{
    private readonly DbAsuCabinet _cabinet;
    private readonly ProjectArrangements _arrangements;
    /// <summary>
    /// Holds the body once built; null until Body is first read.
    /// </summary>
    private PlaceBody? _body;

    public CabinetPlaceable(DbAsuCabinet cabinet, ProjectArrangements arrangements)
    {
        Argument.IsNull(cabinet);
        Argument.IsNull(arrangements);

        _cabinet = cabinet;
        _arrangements = arrangements;
        Key = AsuSpatialKeys.Of(cabinet);
        Label = cabinet.Position;
        // Look is fixed here from the frame's width and depth, so it reflects the frame as it
        // stood when this object was made.
        var frame = ArrangementScene.Frame(cabinet);
        Look = new MarkLook(Label) { Size = new SignSize(frame.Width, frame.Depth) };
    }

    public SpatialKey Key { get; }
    public string Label { get; }
    public PlaceLook Look { get; }
    // Содержимое находится лениво, при первом обращении.
    public PlaceBody Body => _body ??= PlaceBodies.Cabinet(_arrangements.Of(_cabinet));
    public int? SignType => 7160;
    public ImmutableArray<DeviceConnection> Connections => ImmutableArray<DeviceConnection>.Empty;

    public T Accept<T>(IAsuPlaceableVisitor<T> visitor)
    {
        Argument.IsNull(visitor);
        return visitor.Cabinet(_cabinet);
    }
}
