/*
 * Brings the floor contour on the current paper in line with a given outline. It reads the
 * existing contours from the object bank and lets FloorReconciliation decide which to erase, which
 * to reshape and whether to create one. It applies those actions through a fresh net, then deletes
 * floor markers whose owner is a floor contour. Contour and marker lookups go through OfType,
 * which asks the bank only for current-paper objects of one type code. Papers instead loads the
 * whole bank to list the papers holding contours.
 */
namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Utils.Point3d;
using Prisarix.Common.Guard;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Linq;

internal sealed class PlanFloorDrawing
{
    /// <summary>
    /// Bank type codes queried for floor contours and floor markers; OfType and Papers pass them to
    /// the bank.
    /// </summary>
    private const int ContourType = 7006;
    private const int FloorMarkerType = 6508;

    private readonly IAcadNetFactory _netFactory;
    private readonly IWoObjectFactory _objectFactory;
    private readonly IWoBankCollection _bank;
    private readonly IPlanLayers _layers;

    public PlanFloorDrawing(IAcadNetFactory netFactory, IWoObjectFactory objectFactory, IWoBankCollection bank, IPlanLayers layers)
    {
        ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        ThrowIf.Argument.IsNull(objectFactory, nameof(objectFactory));
        ThrowIf.Argument.IsNull(bank, nameof(bank));
        ThrowIf.Argument.IsNull(layers, nameof(layers));

        _netFactory = netFactory;
        _objectFactory = objectFactory;
        _bank = bank;
        _layers = layers;
    }

    public void Show(ImmutableArray<PlanPoint> outline)
    {
        var net = _netFactory.NewNet();
        var actions = FloorReconciliation.Of(outline, Contours(net));

        // Erasing runs before reshaping and creating; ids that no longer open as live contours
        // make Open return null and are skipped.
        foreach (var id in actions.Erase)
        {
            Open(net, id)?.Delete();
        }

        foreach (var id in actions.Reshape)
        {
            var contour = Open(net, id);
            if (contour == null)
                continue;

            // Corners rebuilds the vertex list for each contour, turning every outline point into
            // a vertex at Z = 0, e.g. (3, 4) becomes (3, 4, 0).
            contour.SetVertexArray(Corners(outline));
            contour.UpdateView();
        }

        if (actions.Create)
        {
            // A created contour has IsCircleNote cleared and is put on the floor layer before it
            // is saved; a null result from the factory is ignored.
            var contour = _objectFactory.CreateContour<PlanFloorContour>(net, Corners(outline));
            if (contour != null)
            {
                contour.IsCircleNote = false;
                _layers.PutFloor(contour);
                contour.SaveMe();
            }
        }

        // Runs last, so it sees the contours as left by the steps above.
        EraseLineMarkers(net);
    }

    public ImmutableArray<int> Papers()
    {
        // Loads the full bank rather than the current paper, so ids from all papers are seen; a
        // failed query or null result gives an empty array, and repeated paper ids collapse to
        // one.
        _bank.LoadBank();
        return _bank.GetBankColl(out var objects, ContourType) == ErrCode.Success && objects != null
            ? [.. (from id in objects select (int)id.paperId).Distinct()]
            : ImmutableArray<int>.Empty;
    }

    /// <summary>
    /// Snapshots each current-paper contour as its id plus its curve points reduced to X/Y, the
    /// form FloorReconciliation compares with the outline; ids that do not open as PlanFloorContour
    /// are skipped.
    /// </summary>
    private ImmutableArray<FloorObject<GlobalId>> Contours(IAcadNet net)
    {
        var builder = ImmutableArray.CreateBuilder<FloorObject<GlobalId>>();

        foreach (var id in OfType(ContourType))
        {
            var contour = net.OpenObject(id) as PlanFloorContour;
            if (contour == null)
                continue;

                builder.Add(new FloorObject<GlobalId>(
                contour.AcId,
                [.. from vertex in contour.CurvePnts select new PlanPoint(vertex.X, vertex.Y)]));
        }

        return builder.ToImmutable();
    }

    private void EraseLineMarkers(IAcadNet net)
    {
        foreach (var id in OfType(FloorMarkerType))
        {
            var marker = net.OpenObject(id) as TbFloorMarker;
            if (marker == null)
                continue;

            // A null owner id skips the open; only markers whose owner opens as a PlanFloorContour
            // are deleted, all others are kept.
            var owner = marker.LocalCoordinateSystemContourId;
            var floor = !owner.IsNull && net.OpenObject(owner) is PlanFloorContour;
            if (floor)
            {
                marker.Delete();
            }
        }
    }

    /// <summary>
    /// A failed query or a null collection yields an empty sequence, so callers loop zero times.
    /// </summary>
    private IEnumerable<GlobalId> OfType(int type) =>
        _bank.GetCurrentPaperObjects(out var objects, type) == ErrCode.Success && objects != null
            ? objects
            : [];

    /// <summary>
    /// Non-contour or no longer alive objects give null, which Show treats as nothing to do.
    /// </summary>
    private static PlanFloorContour? Open(IAcadNet net, GlobalId id) =>
        net.OpenObject(id) is PlanFloorContour contour && contour.IsObjectAlive
        ? contour
        : null;

    private static List<Point3d> Corners(ImmutableArray<PlanPoint> outline) =>
        [.. outline.Select(corner => new Point3d(corner.X, corner.Y, 0))];
}
