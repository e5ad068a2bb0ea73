/*
 * Turns contour segments into a closed contour object. Segments are mapped to model-space
 * elements, and collinear joins and zero-length segments are folded away. The remaining segments
 * are flattened into a point list, with curved runs thinned, and the object factory builds the
 * contour from that list. CreateContourByBounds is the public entry: it rejects an empty list and
 * hands off to CreateContourByBoundsInternal. That method runs RemoveRedundantPoints, GetPoints
 * and CreateContourByPoints in that order, then sets CirclePos from the contour's rectangle points
 * when the contour provides them. Derived creators reach the injected services through the
 * protected fields.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Contours;

public abstract class BaseContourCreator : IContourCreator
{
    protected readonly IAcadDBSetter DatabaseSetterService;
    private readonly ICadScaleService _cadScaleService;
    protected readonly IWoObjectFactory WoObjectFactory;
    protected readonly IAcadNetFactory AcadNetFactory;

    /// <summary>
    /// Ratio of walked path length to straight distance above which GetClearPoints keeps a point.
    /// For a circular arc of small angle θ this ratio is about 1 + θ²/24, so 1.0025 is passed once
    /// the arc since the last kept point spans about 0.245 rad, roughly 14 degrees.
    /// </summary>
    private const double LengthToleranceFactor = 1.0025;
    /// <summary>
    /// Threshold on MathUtils.AngleBetweenVectors results below which RemoveRedundantPoints treats
    /// two vectors as pointing the same way.
    /// </summary>
    private const double AngleEpsilon = 0.01;


    protected BaseContourCreator(
        IAcadDBSetter databaseSetterService,
        ICadScaleService cadScaleService,
        IWoObjectFactory woObjectFactory,
        IAcadNetFactory acadNetFactory)
    {
        // All four services are required, so a null one fails here at construction rather than on
        // first use.
        Guard.ThrowIf.Argument.IsNull(acadNetFactory);
        Guard.ThrowIf.Argument.IsNull(woObjectFactory);
        Guard.ThrowIf.Argument.IsNull(cadScaleService);
        Guard.ThrowIf.Argument.IsNull(databaseSetterService);

        DatabaseSetterService = databaseSetterService;
        _cadScaleService = cadScaleService;
        WoObjectFactory = woObjectFactory;
        AcadNetFactory = acadNetFactory;
    }


    /// <summary>
    /// Преобразовать в набор элементов сегментов контура
    /// </summary>
    /// <param name="segments">Набор сегментов</param>
    /// <returns>Набор элементов сегментов контура</returns>
    protected List<ContourSegmentElement> ToContourSegmentElements(IReadOnlyCollection<ContourSegment> segments)
    {
        Guard.ThrowIf.Argument.IsNull(segments);

        List<ContourSegmentElement> elements = new List<ContourSegmentElement>(segments.Count);
        // The paper id is read once, so every segment in one call is scaled into model coordinates
        // against the same paper.
        int paperId = DatabaseSetterService.GetCurrentPaperId();
        foreach (ContourSegment item in segments)
        {
            ContourSegmentElement element = item.ToContourSegmentElement();
            element.StartPoint = _cadScaleService.GetPointScaledToModel(paperId, element.StartPoint);
            element.EndPoint = _cadScaleService.GetPointScaledToModel(paperId, element.EndPoint);
            elements.Add(element);
        }

        return elements;
    }

    /// <summary>
    /// Удаляет избыточые точки из набора сегментов
    /// </summary>
    /// <param name="bounds">Набор сегментов</param>
    /// <returns>Результат удаления избыточных точек(начало и конец сегментов, и направляющие векторы тоже изменяются)</returns>
    protected List<ContourSegmentElement> RemoveRedundantPoints(IReadOnlyList<ContourSegmentElement> bounds)
    {
        Guard.ThrowIf.Argument.IsNull(bounds);

        // Removal works on this copy, so the loop can keep indexing bounds by position while
        // segments are dropped.
        List<ContourSegmentElement> newBounds = new List<ContourSegmentElement>(bounds);
        List<ContourSegmentElement> pointsForRemove = new List<ContourSegmentElement>();

        for (int i = 0; i < bounds.Count; i++)
        {
            // Each pass looks at one segment and its successor. A zero-length segment is dropped
            // without merging, and the last segment gets only the zero-length check.
            ContourSegmentElement currentSegment = bounds[i];

            //Если вектор элемента нулевой, тогда его необходимо удалить
            if (currentSegment.Direction.Length().EqualsWithEpsilon(0))
            {
                pointsForRemove.Add(currentSegment);
                continue;
            }

            //Если мы дошли до последнего элемента, выходим из цикла.
            if (i + 1 == bounds.Count)
            {
                break;
            }

            ContourSegmentElement nextSegment = bounds[i + 1];
            // Without a start or end vector there is no angle to compare, so the pair is left
            // unmerged.
            if (nextSegment.StartVector == Point3d.Zero || currentSegment.EndVector == Point3d.Zero)
            {
                continue;
            }

            // Example: the current segment ends heading along +X and the next starts along +X. The
            // angle is 0, which is below AngleEpsilon, so the next segment takes over the current
            // segment's start and the two become one.
            double angle = MathUtils.AngleBetweenVectors(currentSegment.EndVector, nextSegment.StartVector);
            if (Math.Abs(angle) < AngleEpsilon)
            {
                //Перемещаем на один сегмент назад
                nextSegment.StartPoint = currentSegment.StartPoint;
                nextSegment.StartVector = currentSegment.StartVector;

                //Добавляем промежуточные точки наследнику, чтобы при отрисовке линии от конечной точки предка до начальной точки наследника не было разрыва
                angle = MathUtils.AngleBetweenVectors(currentSegment.Direction, nextSegment.Direction);
                // Points are carried over when the Direction vectors of the two segments differ,
                // or when either segment has more than two approximated points. Two collinear
                // straight pieces merge into one longer straight piece with no extra points.
                bool IsAddIntermediatePoints = Math.Abs(angle) > AngleEpsilon || nextSegment.AproximatedPoints.Count > 2 || currentSegment.AproximatedPoints.Count > 2;
                if (IsAddIntermediatePoints)
                {
                    // The current segment's points go in front, so the merged list runs from the
                    // old start to the new end.
                    nextSegment.AproximatedPoints.InsertRange(index: 0, currentSegment.AproximatedPoints);
                }

                // The current segment is removed after the loop, since its start now lives in the
                // next segment.
                pointsForRemove.Add(currentSegment);
            }
        }

        //Удаляем лишние сегменты
        foreach (ContourSegmentElement element in pointsForRemove)
        {
            newBounds.Remove(element);
        }

        return newBounds;
    }

    /// <summary>
    /// Создать контур по заданным сегментам
    /// </summary>
    /// <param name="bounds">Набор сегментов</param>
    /// <typeparam name="T">Тип сторрого типизированного контура</typeparam>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    public T CreateContourByBounds<T>(List<ContourSegmentElement> bounds)
        where T : class, IAcadContour
    {
        Guard.ThrowIf.Argument.IsNull(bounds);
        if (bounds.IsEmpty())
        {
            throw new ArgumentException(@"Value cannot be an empty collection.", nameof(bounds));
        }

        return CreateContourByBoundsInternal<T>(bounds);
    }

    private T CreateContourByBoundsInternal<T>(IReadOnlyList<ContourSegmentElement> bounds)
        where T : class, IAcadContour
    {
        Guard.ThrowIf.Argument.IsNull(bounds);

        // GetPoints reads the start points and approximated points that RemoveRedundantPoints
        // leaves on the segments, so this call must come first.
        bounds = RemoveRedundantPoints(bounds);
        List<Point3d> points = GetPoints(bounds);
        T contour = CreateContourByPoints<T>(points);

        // Fewer than three points produce no contour, and the caller gets null.
        if (contour is null)
        {
            return default;
        }

        List<Point3d> controlPoints = null;

        // An ArgumentException from the rectangle calculation is swallowed and leaves CirclePos
        // unchanged. A contour that is not an IRectangleCalculator also yields null here.
        try
        {
            controlPoints = DefineRectangle(contour);
        }
        catch (ArgumentException)
        {
        }

        if (controlPoints != null)
        {
            contour.CirclePos = AcadContour.CalcCenterPoint(controlPoints);
        }

        return contour;
    }

    /// <summary>
    /// Создает контур области по указанному набору координат
    /// </summary>
    private T CreateContourByPoints<T>(List<Point3d> points)
        where T : class, IAcadContour
    {
        Guard.ThrowIf.Argument.IsNull(points);

        // A closed area needs at least three vertices. Each contour is built on a fresh net from
        // AcadNetFactory.
        return points.Count >= 3 ? WoObjectFactory.CreateContour<T>(AcadNetFactory.NewNet(), points) : null;
    }

    /// <summary>
    /// Метод вычисляет необходимые координаты для контура
    /// </summary>
    /// <param name="bounds">Набор сегментов</param>
    /// <returns>Набор координат</returns>
    protected List<Point3d> GetPoints(IReadOnlyList<ContourSegmentElement> bounds)
    {
        Guard.ThrowIf.Argument.IsNull(bounds);

        List<Point3d> points = new List<Point3d>();
        // A straight first segment contributes its start point here, and every straight segment
        // then adds its end point. So three straight segments A→B, B→C and C→A give A, B, C, A. A
        // first segment with three or more approximated points starts the list with its own
        // thinned points instead.
        if (bounds[0].AproximatedPoints.Count < 3)
        {
            points.Add(bounds[0].StartPoint);
        }

        foreach (ContourSegmentElement item in bounds)
        {
            if (item.AproximatedPoints.Count < 3)
            {
                points.Add(item.EndPoint);
            }
            else
            {
                // Segments with three or more approximated points add their thinned points in
                // place of the single end point.
                points.AddRange(GetClearPoints(item.AproximatedPoints));
            }
        }

        return points;
    }

    /// <summary>
    /// Очистка точек с помощью допуска
    /// </summary>
    /// <param name="points">Набор точек</param>
    /// <returns>Результат очистки с помощью допуска</returns>
    private List<Point3d> GetClearPoints(IList<Point3d> points)
    {
        List<Point3d> result = new List<Point3d>();
        // points must hold at least one element, since its first and last entries are read
        // unconditionally. The first point is always kept.
        if (!result.Contains(points[0]))
        {
            result.Add(points[0]);
        }

        double length = 0;
        int iPrevControl = 0;
        for (int i = 0; i <= points.Count - 2; i++)
        {
            // length is the path walked since the last kept point, and controlLength is the
            // straight distance from that point to the current one. On a straight run the two are
            // equal, so no point is kept for bending.
            length += (points[i] - points[i + 1]).Length();
            double controlLength = (points[iPrevControl] - points[i + 1]).Length();
            // The point at index Count / 2 is also kept, for example index 2 of five points, so
            // even a straight run keeps its middle. Keeping a point restarts the walk from it.
            if (length > LengthToleranceFactor * controlLength || i + 1 == points.Count / 2)
            {
                if (!result.Contains(points[i + 1]))
                {
                    result.Add(points[i + 1]);
                }

                length = 0;
                iPrevControl = i + 1;
            }
        }

        // The last point is added unless it equals one already kept, so a run whose ends coincide
        // is not doubled.
        if (!result.Contains(points[^1]))
        {
            result.Add(points[^1]);
        }

        return result;
    }

    /// <summary>
    /// Определить координаты точек, образующих экстентные точки контура
    /// </summary>
    /// <param name="contour">Контур</param>
    /// <typeparam name="T">Тип контура</typeparam>
    /// <returns>Координаты точек</returns>
    protected List<Point3d> DefineRectangle<T>(T contour)
        where T : class, IAcadContour
    {
        Guard.ThrowIf.Argument.IsNull(contour);
        // Only contours implementing IRectangleCalculator supply rectangle points. Others give
        // null, and CreateContourByBoundsInternal then leaves CirclePos untouched.
        if (contour is IRectangleCalculator calculator)
        {
            return calculator.DefineRectangle();
        }

        return null;
    }
}
