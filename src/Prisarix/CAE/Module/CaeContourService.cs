/*
 * Lets the user edit a contour's vertices interactively. Each edit method keeps prompting for
 * points until the prompt returns anything other than Ok, adds or removes vertices and redraws the
 * contour after each accepted pick. The id-based overloads open the contour in a new net and
 * return silently if the object is not an AcadContour. Registered geometry reactors are notified
 * once, after the prompt loop, and only if at least one vertex actually changed.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module;

[Component]
public sealed class CaeContourService : ICaeContourService
{
    private readonly IAcadArxService _acadArxService;
    private readonly IScaledSelectionService _acadServicesScaledSelection;
    private readonly IAcadNetFactory _netFactory;
    private readonly ICwCadOsnapManager _cwCadOsnapManager;
    /// <summary>
    /// Called in list order on each reported geometry change; an empty list means nobody is
    /// notified.
    /// </summary>
    private readonly IReadOnlyList<IContourChangeGeometry> _contourChangeGeometryReactors;

    public CaeContourService(IAcadArxService acadArxService, IScaledSelectionService acadServicesScaledSelection,
        IAcadNetFactory netFactory, ICwCadOsnapManager cwCadOsnapManager,
        IReadOnlyList<IContourChangeGeometry> contourChangeGeometryReactors)
    {
        Guard.ThrowIf.Argument.IsNull(contourChangeGeometryReactors, nameof(contourChangeGeometryReactors));
        Guard.ThrowIf.Argument.IsNull(cwCadOsnapManager, nameof(cwCadOsnapManager));
        Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
        Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, nameof(acadServicesScaledSelection));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

        _acadArxService = acadArxService;
        _acadServicesScaledSelection = acadServicesScaledSelection;
        _netFactory = netFactory;
        _cwCadOsnapManager = cwCadOsnapManager;
        _contourChangeGeometryReactors = contourChangeGeometryReactors;
    }

    /// <summary>
    /// Метод для добавления вершины в контур.
    /// </summary>
    /// <param name="cntId">Идентификатор контура.</param>
    public void AddVertexToContour(GlobalId cntId)
    {
        if (_netFactory.NewNet().OpenObject(cntId) is not AcadContour acadVContour)
        {
            return;
        }

        AddVertexToContour(acadVContour);
    }

    public void AddVertexToContour(IAcadContour acadContour)
    {
        Guard.ThrowIf.Argument.IsNull(acadContour, nameof(acadContour));
        // The point list is read once, before the loop, and the same list is used for every pick.
        var point3DCollection = acadContour.CurvePnts;
        _cwCadOsnapManager.SetSnappedObject(_acadArxService.getObjectIdByGlobalId(acadContour.AcId));
        var addedVertex = false;
        Point3d pointO = default;
        while (_acadServicesScaledSelection.SelectUserPoint(out pointO, "\n" + CaeProjectLocalizationDictionary
                                                                .УкажитеНовуюВершину.GetLocalizedString())
               == ErrCode.Ok)
        {
            // The pick may be moved onto the contour here; -1 means the pick equals an existing
            // vertex or no insert point was found, and the user is simply prompted again.
            var insertId = GetIndexToInsert(ref pointO, point3DCollection);
            if (insertId == -1)
            {
                continue;
            }

            acadContour.AddVertex(insertId, pointO);
            addedVertex = true;
            acadContour.UpdateView(true);
        }

        if (addedVertex)
        {
            FireContourGeometryChangedEvent(acadContour);
        }
    }

    /// <summary> Метод удаления вершины из контура </summary>
    /// <param name="cntId">Идентификатор контура</param>
    public void RemVertexFromContour(GlobalId cntId)
    {
        if (_netFactory.NewNet().OpenObject(cntId) is not AcadContour acadVContour)
        {
            return;
        }

        RemVertexFromContour(acadVContour);
    }

    public void RemVertexFromContour(IAcadContour acadContour)
    {
        Guard.ThrowIf.Argument.IsNull(acadContour, nameof(acadContour));
        var point3DCollection = acadContour.CurvePnts;
        var removeVertex = false;
        Point3d pointO = default;
        // The vertex count is checked before every prompt, and removal stops once the list holds
        // four or fewer points. For example, with five points, one removal leaves four and the
        // loop ends without prompting again.
        while (point3DCollection.Count > 4 &&
               _acadServicesScaledSelection.SelectUserPoint(out pointO, "\n" + CaeProjectLocalizationDictionary
                                                                .УкажитеВершиныДляУдаления.GetLocalizedString())
               == ErrCode.Ok)
        {
            // Every vertex equal to the picked point under the point type's equality is removed,
            // so a pick that matches no vertex changes nothing but still redraws.
            for (var i = 0; i < point3DCollection.Count; i++)
            {
                if (pointO != point3DCollection[i])
                {
                    continue;
                }

                acadContour.RemoveVertex(i);
                removeVertex = true;
            }

            acadContour.UpdateView(true);
        }

        if (removeVertex)
        {
            FireContourGeometryChangedEvent(acadContour);
        }
    }

    private void FireContourGeometryChangedEvent(IAcadContour acadContour)
    {
        foreach (var handler in _contourChangeGeometryReactors)
        {
            handler.ContourChangeGeometry(acadContour);
        }
    }

    /// <summary> Получить индекс вершины для внесения в контур </summary>
    /// <param name="addVertex"> Добавляемая вершина. Alert: Метод может изменить вершину на пересечение отрезков </param>
    /// <param name="vertices">Набор вершин контура для перебора</param>
    /// <returns>Индекс</returns>
    private int GetIndexToInsert(ref Point3d addVertex, IList<Point3d> vertices)
    {
        // With fewer than two vertices there is no segment to split, so the point is inserted at
        // index 0 unchanged.
        if (vertices.Count < 2)
        {
            return 0;
        }

        // A pick identical to an existing vertex is rejected, so no duplicate vertex is ever added
        // at the same spot.
        foreach (var point in vertices)
        {
            if (point == addVertex)
            {
                return -1;
            }
        }

        var insertedPoint = MathUtils.GetInsertPointByPickPoint(addVertex, vertices, 0.25, true);
        if (insertedPoint == null)
        {
            return -1;
        }

        // The caller's point is replaced by the computed point on the curve, so the vertex is
        // added there rather than at the raw pick.
        addVertex = insertedPoint.PointOnCurve;

        return insertedPoint.Index;
    }
}
