/*
 * Builds and works with a room outline: a counterclockwise polygon in plan metres. Of is the main
 * entry: it rejects non-finite input, merges near-duplicate neighbours, drops the closing repeat
 * and collinear vertices, rejects small areas, and turns clockwise input counterclockwise. Parse
 * only splits text into points and hands them to Of. The private constructor trusts its points and
 * computes Area and Text. LabelPoint and Triangles are computed on first access and cached. Spread
 * lays a grid over the fitted rectangle or the bounding box, falling back to LabelPoint, while
 * ToLocal and ToLevel rotate and shift vertices without renormalising them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.Geometry.Objects;
using Prisarix.RectangularAreaCalculator;
using Prisarix.ValueObjects.Common;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Контур помещения &#8212; многоугольник в метрах плана, вершины которого лежат против
/// часовой стрелки.
/// </summary>
public sealed class RoomContour
{
    /// <summary>
    /// Tolerance in metres for three tests: merging points, dropping collinear vertices and
    /// deciding that a point lies on an edge.
    /// </summary>
    private const double PointTolerance = 0.001;
    /// <summary>
    /// Of rejects outlines whose absolute area is at most this, so a 1 m by 1 m square is rejected.
    /// </summary>
    private const double MinArea = 1;
    /// <summary>
    /// Spread stops refining its grid once the cell count would pass count times this factor.
    /// </summary>
    private const int MaxRefinement = 64;
    private const char PointSeparator = ';';
    private const char CoordinateSeparator = ' ';

    /// <summary>
    /// Upper bound for the calculator's efficiency; a fitted rectangle is used only when its
    /// efficiency is strictly below it.
    /// </summary>
    private static readonly Efficiency NothingFits = Efficiency.FromParts(1);

    /// <summary>
    /// Cache for LabelPoint; null means it has not been computed yet.
    /// </summary>
    private PlanPoint? _labelPoint;
    /// <summary>
    /// Cache for Triangles; null means it has not been computed yet.
    /// </summary>
    private ImmutableArray<int>? _triangles;

    /// <summary>
    /// Performs no validation, so callers must pass vertices that are already counterclockwise and
    /// non-degenerate.
    /// </summary>
    private RoomContour(ImmutableArray<PlanPoint> points)
    {
        Points = points;
        Area = SignedArea(points);
        // Parse reads this string back through Of, so a round trip is normalised again.
        Text = string.Join(
            PointSeparator,
            points.Select(point => $"{Canonical.Number(point.X)} {Canonical.Number(point.Y)}"));
    }

    /// <summary>
    /// Вершины контура в метрах плана, против часовой стрелки, без замыкания: последнее
    /// ребро идёт от последней вершины к первой.
    /// </summary>
    public ImmutableArray<PlanPoint> Points { get; }

    /// <summary>Площадь контура в квадратных метрах плана.</summary>
    public double Area { get; }

    /// <summary>
    /// Контур в текстовом виде &#8212; координаты через пробел, вершины через символ
    /// «<c>;</c>»; читается методом <see cref="Parse"/>.
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// Центр вписанного прямоугольника, если он лежит строго внутри контура, иначе внутренняя
    /// точка контура.
    /// </summary>
    public PlanPoint LabelPoint => _labelPoint ??= FindLabelPoint();

    /// <summary>Триангуляция контура индексами вершин, по три на треугольник.</summary>
    public ImmutableArray<int> Triangles => _triangles ??= Triangulate(Points);

    /// <summary>
    /// Создаёт контур из последовательных вершин обвода в метрах плана; возвращает
    /// <c>null</c>, если из вершин не выходит многоугольник.
    /// </summary>
    public static RoomContour? Of(IEnumerable<PlanPoint> points)
    {
        // A null sequence throws here, while bad content makes the method return null.
        Guard.ThrowIf.Argument.IsNull(points);

        var walked = new List<PlanPoint>();
        foreach (var point in points)
        {
            // One non-finite coordinate rejects the whole outline.
            if (!double.IsFinite(point.X) || !double.IsFinite(point.Y))
                return null;
            // Keeps the first point of each run of near-equal points, so (0,0), (0.0005,0), (1,0)
            // becomes (0,0), (1,0).
            if (walked.Count == 0 || !IsSame(walked[^1], point))
                walked.Add(point);
        }

        // The edge from the last vertex to the first is implicit, so an explicit closing vertex
        // would duplicate the start.
        if (walked.Count > 1 && IsSame(walked[0], walked[^1]))
            walked.RemoveAt(walked.Count - 1);
        // Removing collinear vertices can leave fewer than three points, which the next check
        // catches.
        DropStraightRuns(walked);

        if (walked.Count < 3 || Math.Abs(SignedArea(walked)) <= MinArea)
            return null;

        // A negative shoelace area means clockwise order; reversing makes Area positive.
        if (SignedArea(walked) < 0)
            walked.Reverse();
        return new RoomContour(walked.ToImmutableArray());
    }

    /// <summary>
    /// Читает контур из текста в формате <see cref="Text"/>; возвращает <c>null</c>, если из
    /// строки не выходит многоугольник.
    /// </summary>
    public static RoomContour? Parse(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        var points = new List<PlanPoint>();
        // Empty tokens are skipped, so a trailing separator or a doubled one is harmless.
        foreach (var token in text.Split(PointSeparator, StringSplitOptions.RemoveEmptyEntries))
        {
            var coordinates = token.Split(CoordinateSeparator, StringSplitOptions.RemoveEmptyEntries);
            // Every token must hold exactly two numbers; one bad token rejects the whole text.
            if (coordinates.Length != 2
                || !TryNumber(coordinates[0], out var x)
                || !TryNumber(coordinates[1], out var y))
                return null;
            points.Add(new PlanPoint(x, y));
        }

        // Going through Of gives parsed text the same cleanup and orientation as direct input.
        return Of(points);
    }

    /// <summary>
    /// Лежит ли точка внутри контура или на его ребре в толерантности
    /// <see cref="PointTolerance"/>.
    /// </summary>
    public bool Contains(PlanPoint point) => IsOnEdge(point) || Crosses(point);

    /// <summary>
    /// Распределяет точки внутри контура по сетке, наложенной на вписанный прямоугольник или,
    /// если его нет, на габарит контура; сетка измельчается, пока точек не хватает.
    /// </summary>
    /// <param name="count">Сколько точек нужно.</param>
    public ImmutableArray<PlanPoint> Spread(int count)
    {
        // A zero or negative count yields an empty result.
        if (count <= 0)
            return ImmutableArray<PlanPoint>.Empty;

        // The fitted rectangle is used only when the calculator returned exactly four corners;
        // otherwise the axis-aligned bounding box is used.
        var grid = FittedRectangle() is ({ Length: 4 } corners, _)
            ? SpreadGrid.Over(corners)
            : SpreadGrid.Over(BoundingBox());

        var inside = new List<PlanPoint>();
        // Cells start at count and double each round; for count 3 the rounds use 3, 6, 12 … 192
        // cells. Each round rebuilds the list from scratch and keeps the first strictly inside
        // midpoints in grid order.
        for (var cells = count; inside.Count < count && cells <= count * MaxRefinement; cells *= 2)
            inside = grid.Middles(cells).Where(IsStrictlyInside).Take(count).ToList();

        // When the grid cannot supply enough points, the shortfall is filled with copies of
        // LabelPoint, so the result can contain duplicates.
        while (inside.Count < count)
            inside.Add(LabelPoint);

        return ImmutableArray.ToImmutableArray(inside);
    }

    /// <summary>
    /// Переводит контур в систему координат точки <paramref name="anchor" /> с её разворотом.
    /// </summary>
    public RoomContour ToLocal(PlanPose anchor)
    {
        // Shifts to the anchor and rotates by minus its rotation in degrees. With anchor (1,1) at
        // 90°, the point (1,2) has dx 0 and dy 1 and maps to (1,0).
        var (sin, cos) = Turn(anchor.Rotation);
        return new RoomContour(ImmutableArray.ToImmutableArray(Points
            .Select(point =>
            {
                var dx = point.X - anchor.X;
                var dy = point.Y - anchor.Y;
                return new PlanPoint(dx * cos + dy * sin, dy * cos - dx * sin);
            })));
    }

    /// <summary>
    /// Обратное к <see cref="ToLocal"/>: возвращает контур из системы координат точки
    /// <paramref name="anchor" /> с её разворотом.
    /// </summary>
    public RoomContour ToLevel(PlanPose anchor)
    {
        // Rotates by plus the rotation and then shifts, undoing ToLocal: with anchor (1,1) at 90°,
        // the point (1,0) maps back to (1,2).
        var (sin, cos) = Turn(anchor.Rotation);
        return new RoomContour(ImmutableArray.ToImmutableArray(
            ImmutableArrayExtensions.Select(Points, point => new PlanPoint(
                anchor.X + point.X * cos - point.Y * sin,
                anchor.Y + point.X * sin + point.Y * cos))));
    }

    /// <summary>
    /// The invariant culture makes the decimal separator a dot in every locale, matching Text.
    /// </summary>
    private static bool TryNumber(string text, out double value)
        => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    private static (double Sin, double Cos) Turn(double degrees)
    {
        var radians = degrees * Math.PI / 180;
        return (Math.Sin(radians), Math.Cos(radians));
    }

    /// <summary>
    /// Compares each axis separately, so the tolerance region is a square rather than a circle.
    /// </summary>
    private static bool IsSame(PlanPoint a, PlanPoint b)
        => Math.Abs(a.X - b.X) <= PointTolerance && Math.Abs(a.Y - b.Y) <= PointTolerance;

    /// <summary>
    /// Removes each vertex that lies within tolerance of the line through its wrapped neighbours.
    /// Because the test uses the whole line, spikes that double back are removed too: in (0,0),
    /// (2,0), (1,0) the vertex (2,0) goes. Passes repeat until one removes nothing or fewer than
    /// three points remain.
    /// </summary>
    private static void DropStraightRuns(List<PlanPoint> points)
    {
        var changed = true;
        while (changed && points.Count >= 3)
        {
            changed = false;
            for (var index = 0; index < points.Count && points.Count >= 3; index++)
            {
                var before = points[(index + points.Count - 1) % points.Count];
                var after = points[(index + 1) % points.Count];
                if (DistanceToLine(points[index], before, after) > PointTolerance)
                    continue;

                points.RemoveAt(index);
                changed = true;
                // Steps back so the vertex that moved into this index is tested against its new
                // neighbours.
                index--;
            }
        }
    }

    /// <summary>
    /// Measures the distance to the infinite line through a and b. When the two are closer than the
    /// tolerance, it measures the distance to a instead.
    /// </summary>
    private static double DistanceToLine(PlanPoint point, PlanPoint a, PlanPoint b)
    {
        var length = Math.Sqrt(((b.X - a.X) * (b.X - a.X)) + ((b.Y - a.Y) * (b.Y - a.Y)));
        return length <= PointTolerance
            ? Distance(point, a)
            : Math.Abs(Cross(a, b, point)) / length;
    }

    /// <summary>
    /// Projects the point onto the segment, clamping the parameter to [0,1] so points beyond an end
    /// are measured to that end.
    /// </summary>
    private static double DistanceToSegment(PlanPoint point, PlanPoint a, PlanPoint b)
    {
        var dx = b.X - a.X;
        var dy = b.Y - a.Y;
        var length = (dx * dx) + (dy * dy);
        if (length == 0)
            return Distance(point, a);

        var t = Math.Clamp(((point.X - a.X) * dx + (point.Y - a.Y) * dy) / length, 0, 1);
        return Distance(point, new PlanPoint(a.X + t * dx, a.Y + t * dy));
    }

    private static double Distance(PlanPoint a, PlanPoint b)
        => Math.Sqrt(((a.X - b.X) * (a.X - b.X)) + ((a.Y - b.Y) * (a.Y - b.Y)));

    /// <summary>
    /// Twice the signed area of triangle abc; it is positive when c lies to the left of a→b, which
    /// is a counterclockwise turn.
    /// </summary>
    private static double Cross(PlanPoint a, PlanPoint b, PlanPoint c)
        => ((b.X - a.X) * (c.Y - a.Y)) - ((b.Y - a.Y) * (c.X - a.X));

    /// <summary>
    /// Shoelace formula, positive for counterclockwise order. For the square (0,0), (2,0), (2,2),
    /// (0,2) the terms are 0, 4, 4 and 0, giving 4.
    /// </summary>
    private static double SignedArea(IReadOnlyList<PlanPoint> points)
    {
        double area = default;
        for (var index = 0; index < points.Count; index++)
        {
            var first = points[index];
            var second = points[(index + 1) % points.Count];
            area += first.X * second.Y - second.X * first.Y;
        }

        return area / 2;
    }

    /// <summary>
    /// Tests every edge, including the closing one, against the point-on-edge tolerance.
    /// </summary>
    private bool IsOnEdge(PlanPoint point)
    {
        for (var index = 0; index < Points.Length; index++)
        {
            if (DistanceToSegment(point, Points[index], Points[(index + 1) % Points.Length])
                <= PointTolerance)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Пересекает ли луч из точки вправо контур нечётное число раз.
    /// </summary>
    private bool Crosses(PlanPoint point)
    {
        // Even-odd ray casting. Counting an edge only when it straddles the point's Y, with one
        // end strictly above, skips horizontal edges, which also prevents division by zero. A
        // shared vertex is then counted once, and points exactly on an edge may land either way,
        // which is why Contains also checks IsOnEdge.
        var crossed = default(bool);
        for (var index = 0; index < Points.Length; index++)
        {
            var a = Points[index];
            var b = Points[(index + 1) % Points.Length];
            if (a.Y > point.Y != b.Y > point.Y
                && point.X < a.X + (point.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y))
                crossed = !crossed;
        }

        return crossed;
    }

    /// <summary>
    /// The rectangle's centre is used only when it is strictly inside; otherwise InnerCentre picks
    /// a point.
    /// </summary>
    private PlanPoint FindLabelPoint() =>
        FittedRectangle() is ({ } fitted, { } center) && IsStrictlyInside(center)
            ? center
            : InnerCentre();

    /// <summary>
    /// Лежит ли точка внутри контура, но не на его ребре.
    /// </summary>
    private bool IsStrictlyInside(PlanPoint point) => Crosses(point) && !IsOnEdge(point);

    /// <summary>
    /// Прямоугольник, вписанный в контур, и его центр; <c>null</c>, если его нет или расчёт
    /// бросил <see cref="ArgumentException"/>.
    /// </summary>
    private (ImmutableArray<PlanPoint> Corners, PlanPoint Center)? FittedRectangle()
    {
        try
        {
            // Vertices are passed in metres with a zero third coordinate.
            var area = RectangularAreaCalculator.RectangularAreaCalculator.Calculate(Points
                .Select(point => new Position3D(
                    Coordinate.FromM(point.X),
                    Coordinate.FromM(point.Y),
                    Coordinate.FromM(default))));
            // No result, or an efficiency that is not below the bound, counts as no rectangle.
            if (area is null || !(area.Efficiency < NothingFits))
                return null;

            return (
                area.Points.Select(corner => new PlanPoint(InSi(corner.X), InSi(corner.Y)))
                    .ToImmutableArray(),
                new PlanPoint(InSi(area.Center.X), InSi(area.Center.Y)));
        }
        catch (ArgumentException)
        {
            // Only ArgumentException is turned into null; other exceptions propagate.
            return null;
        }
    }

    /// <summary>
    /// Axis-aligned box with counterclockwise corners starting at bottom-left, in the same shape
    /// SpreadGrid.Over expects.
    /// </summary>
    private ImmutableArray<PlanPoint> BoundingBox()
    {
        var left = Points.Min(point => point.X);
        var right = Points.Max(point => point.X);
        var bottom = Points.Min(point => point.Y);
        var top = Points.Max(point => point.Y);
        return ImmutableArray.Create(new PlanPoint(left, bottom), new PlanPoint(right, bottom),
            new PlanPoint(right, top), new PlanPoint(left, top));
    }

    private static double InSi(Coordinate coordinate)
        => ((IValueInInternationalSystemOfUnits)coordinate).ValueInSI;

    /// <summary>
    /// Внутренняя точка контура: центр масс, если он внутри, иначе середина самого широкого
    /// отрезка горизонтали центра масс внутри контура.
    /// </summary>
    private PlanPoint InnerCentre()
    {
        // The centroid can fall outside a concave outline, for example an L or U shape.
        var gravity = CentreOfMass();
        if (Crosses(gravity))
            return gravity;

        // Collects the X values where the centroid's horizontal line crosses edges, using the same
        // half-open rule as Crosses.
        var crossings = new List<double>();
        for (var index = 0; index < Points.Length; index++)
        {
            var a = Points[index];
            var b = Points[(index + 1) % Points.Length];
            if (a.Y > gravity.Y != b.Y > gravity.Y)
                crossings.Add(a.X + (gravity.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y));
        }

        // Once sorted, the pairs (0,1), (2,3) and so on are the spans inside the outline under the
        // even-odd rule.
        crossings.Sort();
        // The starting span has zero width, so any positive span replaces it and equal spans keep
        // the first; for crossings 0, 1, 3 and 4 the result is X 0.5.
        var widest = (Left: Points[0].X, Right: Points[0].X);
        for (var index = 0; index + 1 < crossings.Count; index += 2)
        {
            if (crossings[index + 1] - crossings[index] > widest.Right - widest.Left)
                widest = (crossings[index], crossings[index + 1]);
        }

        return widest.Right <= widest.Left
            ? Points[0]
            : new PlanPoint((widest.Left + widest.Right) / 2, gravity.Y);
    }

    /// <summary>Центр масс многоугольника.</summary>
    private PlanPoint CentreOfMass()
    {
        // Standard polygon centroid: sums weighted by each edge's cross product and divided by six
        // times Area.
        double x = default, y = default;
        for (var index = 0; index < Points.Length; index++)
        {
            var a = Points[index];
            var b = Points[(index + 1) % Points.Length];
            var cross = a.X * b.Y - b.X * a.Y;
            x += (a.X + b.X) * cross;
            y += (a.Y + b.Y) * cross;
        }

        return new PlanPoint(x / (6 * Area), y / (6 * Area));
    }

    /// <summary>
    /// Триангулирует контур отсечением ушей; оставшиеся вершины складываются веером.
    /// </summary>
    private static ImmutableArray<int> Triangulate(ImmutableArray<PlanPoint> points)
    {
        // Indices of the vertices not yet cut off; the builder's capacity is n−2 triangles.
        var left = Enumerable.Range(0, points.Length).ToList();
        var triangulation = ImmutableArray.CreateBuilder<int>((points.Length - 2) * 3);
        while (left.Count > 3)
        {
            var found = FindEar(points, left);
            // When no ear is found, the loop stops and the remaining vertices are fanned from the
            // first one.
            if (found < 0)
                break;

            // Emits previous, ear and next, which keeps each triangle counterclockwise.
            triangulation.Add(left[(found + left.Count - 1) % left.Count]);
            triangulation.Add(left[found]);
            triangulation.Add(left[(found + 1) % left.Count]);
            left.RemoveAt(found);
        }

        // Also emits the single last triangle when exactly three vertices remain.
        for (var index = 1; index + 1 < left.Count; index++)
        {
            triangulation.Add(left[0]);
            triangulation.Add(left[index]);
            triangulation.Add(left[index + 1]);
        }

        return triangulation.ToImmutable();
    }

    /// <summary>
    /// Индекс выпуклой вершины, треугольник которой не содержит других оставшихся вершин,
    /// или <c>-1</c>.
    /// </summary>
    private static int FindEar(ImmutableArray<PlanPoint> points, List<int> left)
    {
        for (var index = 0; index < left.Count; index++)
        {
            var before = left[(index + left.Count - 1) % left.Count];
            var current = left[index];
            var after = left[(index + 1) % left.Count];
            var firstCorner = points[before];
            var secondCorner = points[current];
            var thirdCorner = points[after];
            // Skips reflex and collinear corners, because only a left turn is convex in a
            // counterclockwise outline.
            if (Cross(firstCorner, secondCorner, thirdCorner) <= 0)
                continue;

            var empty = true;
            foreach (var vertex in left)
            {
                if (vertex == before || vertex == current || vertex == after)
                    continue;
                // A remaining vertex inside the candidate triangle, or on its border, disqualifies
                // the ear.
                if (IsInTriangle(points[vertex], firstCorner, secondCorner, thirdCorner))
                {
                    empty = false;
                    break;
                }
            }

            if (empty)
                return index;
        }

        return -1;
    }

    private static bool IsInTriangle(PlanPoint point, PlanPoint a, PlanPoint b, PlanPoint c)
        => Cross(a, b, point) >= 0 && Cross(b, c, point) >= 0 && Cross(c, a, point) >= 0;

    /// <summary>Сетка, наложенная на четырёхугольник: начало и два ребра.</summary>
    private readonly record struct SpreadGrid(PlanPoint Origin, PlanPoint Across, PlanPoint Down)
    {
        /// <summary>
        /// Сетка по двум ближайшим к первому углу сторонам прямоугольника
        /// <paramref name="corners" />.
        /// </summary>
        public static SpreadGrid Over(ImmutableArray<PlanPoint> corners)
        {
            // For a rectangle the farthest corner is the diagonal, so the two nearest corners give
            // the sides that meet at the origin.
            var origin = corners[0];
            var sides = corners.Skip(1).OrderBy(corner => Distance(origin, corner)).Take(2)
                .Select(corner => new PlanPoint(corner.X - origin.X, corner.Y - origin.Y)).ToList();
            PlanPoint across;
            PlanPoint down;
            // Picks the more horizontal side as across by comparing |x|/length through
            // cross-multiplication. For corners (0,0), (4,0), (4,2), (0,2) across is (4,0) and
            // down is (0,2).
            if (Math.Abs(sides[0].X) * Length(sides[1]) >= Math.Abs(sides[1].X) * Length(sides[0]))
            {
                across = sides[0];
                down = sides[1];
            }
            else
            {
                across = sides[1];
                down = sides[0];
            }

            // Flips across so that it points toward +X.
            if (across.X < 0)
            {
                origin = new PlanPoint(origin.X + across.X, origin.Y + across.Y);
                across = new PlanPoint(-across.X, -across.Y);
            }

            // Flips down so that it points toward −Y, which moves the origin to the upper corner;
            // in the example above the origin becomes (0,2) and down becomes (0,−2).
            if (down.Y > 0)
            {
                origin = new PlanPoint(origin.X + down.X, origin.Y + down.Y);
                down = new PlanPoint(-down.X, -down.Y);
            }

            return new SpreadGrid(origin, across, down);
        }

        /// <summary>
        /// Середины ячеек сетки примерно из <paramref name="cells" /> ячеек.
        /// </summary>
        public IEnumerable<PlanPoint> Middles(int cells)
        {
            // Cells across are about sqrt(cells × aspect ratio), which keeps cells near square.
            // For 8 cells over a 4 by 2 grid this gives 4 across.
            var cellsAcross =
                Math.Clamp((int)Math.Round(Math.Sqrt(cells * Length(Across) / Length(Down))), 1,
                    cells);
            // Ceiling division, so the grid has at least cells cells; 8 cells with 4 across give 2
            // rows.
            var cellsDown = (cells + cellsAcross - 1) / cellsAcross;
            for (var deep = 0; deep < cellsDown; deep++)
            for (var along = 0; along < cellsAcross; along++)
            {
                // The +0.5 places each point at the middle of its cell. Rows run from the origin
                // downward, so Spread's Take favours the upper rows.
                var a = (along + 0.5) / cellsAcross;
                var d = (deep + 0.5) / cellsDown;
                yield return new PlanPoint(Origin.X + Across.X * a + Down.X * d,
                    Origin.Y + Across.Y * a + Down.Y * d);
            }
        }

        private static double Length(PlanPoint side) => Math.Sqrt(side.X * side.X + side.Y * side.Y);
    }
}
