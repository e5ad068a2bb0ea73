/*
 * Approximates a polygon, given as points whose Z is ignored, by the rectangle that minimises the
 * area of its symmetric difference with the polygon, and reports that area as a fraction of the
 * polygon's area. Build runs the steps in a fixed order, and each reads fields the previous one
 * set: edges and distinct edge directions are collected; the direction with the smallest rotated
 * bounding box fixes a translation and a rotation; the contour is moved into that frame; a grid is
 * built from vertices and their projections onto slanted edges; each cell's inside share is
 * estimated; and the best grid-aligned rectangle is rotated back.
 */
using System.Collections.Generic;
using System.Linq;
using static System.Math;
using Prisarix.Extensions;

namespace Prisarix.RectangularAreaCalculator
{
    internal sealed class InnerAreaCalculator
    {
        /// <summary>
        /// Sorted grid-line coordinates in the rotated frame. n lines along an axis give n - 1
        /// cells, which is how _areasOfRects is sized.
        /// </summary>
        private double[] _netPointX;
        private double[] _netPointY;
        /// <summary>
        /// Estimated inside area of each grid cell. It is zero, half or all of the cell, depending
        /// on how many of the cell's two sample points lie inside.
        /// </summary>
        private double[,] _areasOfRects;

        /// <summary>
        /// Index in _contour of the vertex the chosen direction starts from; that vertex's point
        /// becomes _translation.
        /// </summary>
        private int _mark;

        /// <summary>
        /// With _cosTheta and _sinTheta this defines the working frame: a point p maps to R(p -
        /// _translation), where R is the rotation with that cosine and sine. CreateRectangle
        /// applies the inverse.
        /// </summary>
        private Vector2D _translation;
        private Vector2D _defaultDirection = new Vector2D(0, 0);
        private double _cosTheta;
        private double _sinTheta;

        /// <summary>
        /// _stepX and _stepY are one hundredth of the chosen bounding box's width and height. _step
        /// is their diagonal and sets the minimum spacing of net vertices.
        /// </summary>
        private double _stepX;
        private double _stepY;
        private double _step;

        /// <summary>
        /// Approximate contour area, summed from the cell estimates in CalculateAreas.
        /// </summary>
        private double _areaFigure;

        /// <summary>
        /// Points whose coordinates become grid lines: contour vertices, slanted-edge midpoints and
        /// projections.
        /// </summary>
        private readonly List<Vector2D> _vertices = new List<Vector2D>();
        /// <summary>
        /// Unit axis vectors. A unit edge vector equal to one of them, or to its negation, marks an
        /// axis-parallel edge.
        /// </summary>
        private readonly Vector2D _basisVector1 = new Vector2D(1, 0);
        private readonly Vector2D _basisVector2 = new Vector2D(0, 1);

		/// <summary>
		/// Parallel lists: each distinct edge direction, and the contour index of the first vertex
		/// whose outgoing edge has it. FindCharacter tries each pair as the frame's origin and X
		/// axis.
		/// </summary>
		private readonly List<Vector2D> _directionsCharacter = new List<Vector2D>();
		private readonly List<int> _vertexCharacter = new List<int>();

		/// <summary>
		/// Closed polygon stored as each vertex plus the vector to the next vertex; the last vector
		/// points back to the first vertex.
		/// </summary>
		private readonly List<PointVectorPair> _contour = new List<PointVectorPair>();

        /// <summary>
        /// Mutable, because Initialization rewrites both fields in place after rotating.
        /// </summary>
        private sealed class PointVectorPair
        {
            public Vector2D Point;
            public Vector2D Vector;

            public PointVectorPair(Vector2D point, Vector2D vector)
            {
                Point = point;
                Vector = vector;
            }
        }

        /// <summary>
        /// Returns null for null input. It also returns null when the points left by
        /// SimilarityCalculator.Distinct number fewer than three or all lie on one line.
        /// </summary>
        internal InnerRectangleArea Build(IEnumerable<Point3d> points)
        {
            if (points == null)
            {
                return null;
            }

            // Only X and Y are used; Z is dropped.
            var contour = points.Select(points3D => new Vector2D(points3D.X, points3D.Y)).ToList();
            contour = SimilarityCalculator.Distinct(contour);

            if (false == IsContour(contour))
            {
                return null;
            }

            CopyContour(contour);
            FindCharacter();
            // Must follow FindCharacter, which leaves the chosen translation and rotation in the
            // fields.
            Initialization();
            GenerateNet();
            CalculateAreas();

            return CreateRectangle();
        }

        /// <summary>
        /// Builds the closed edge list, then records each edge direction not similar to one already
        /// seen, together with the index of its start vertex.
        /// </summary>
        private void CopyContour(IReadOnlyList<Vector2D> contour)
        {
            _contour.Clear();

            for (var i = 0; i < contour.Count - 1; i++)
            {
                _contour.Add(new PointVectorPair(contour[i], contour[i + 1] - contour[i]));
            }

            _contour.Add(new PointVectorPair(contour[contour.Count - 1], contour[0] - contour[contour.Count - 1]));

            foreach (var element in _contour)
            {
                var mark = -1;

                // IsSimilar decides sameness, so an edge that repeats a known direction adds no
                // candidate; only the first vertex with each direction is kept.
                foreach (var set in _directionsCharacter)
                {
                    if (set.IsSimilar(element.Vector))
                    {
                        mark = _vertexCharacter[_directionsCharacter.IndexOf(set)];
                        break;
                    }
                }

                if (mark == -1)
                {
                    _directionsCharacter.Add(element.Vector);
                    _vertexCharacter.Add(_contour.IndexOf(element));
                }
            }
        }

        /// <summary>
        /// Moves every contour point into the chosen frame, where the chosen direction points along
        /// +X. It then recomputes the edge vectors from the moved points.
        /// </summary>
        private void Initialization()
        {
            foreach (var point in _contour)
            {
                var otherPoint = point.Point - _translation;
                point.Point = new Vector2D(_cosTheta * otherPoint.X - _sinTheta * otherPoint.Y,
                                           _sinTheta * otherPoint.X + _cosTheta * otherPoint.Y);
            }

            for (var i = 0; i < _contour.Count - 1; i++)
            {
                _contour[i].Vector = _contour[i + 1].Point - _contour[i].Point;
            }

            _contour[_contour.Count - 1].Vector = _contour[0].Point - _contour[_contour.Count - 1].Point;

            // Near-zero edges are dropped only after the vectors are rebuilt. Their start nearly
            // coincides with the next vertex, so the outline is kept, and later divisions by an
            // edge's norm do not meet a zero.
            _contour.RemoveAll(VectorNull);
        }

        private static bool VectorNull(PointVectorPair pair)
        {
            return pair.Vector.Norm().EqualsWithEpsilon(0);
        }

        /// <summary>
        /// Marks each cell by ray casting from two sample points: no sample inside gives 0, one
        /// gives half the cell, and two give the whole cell.
        /// </summary>
        private void CalculateAreas()
        {
            _areasOfRects = new double[_netPointX.Length - 1, _netPointY.Length - 1];

            for (var i = 0; i < _netPointX.Length - 1; ++i)
            {
                for (var j = 0; j < _netPointY.Length - 1; ++j)
                {
                    var averageSegmentPoints = new Vector2D[2]; //масссив средних точек

                    for (var k = 0; k < 2; ++k)
                    {
                        // Samples sit at one third and two thirds of the cell width, both at mid
                        // height.
                        averageSegmentPoints[k] = new Vector2D((k + 1) * (_netPointX[i + 1] - _netPointX[i]) / 3 + _netPointX[i],
                            (_netPointY[j + 1] - _netPointY[j]) / 2 + _netPointY[j]);
                    }

                    var mark = 0;

                    foreach (var point in averageSegmentPoints)
                    {
                        var numParal = 0; //кол-во пересечений
                        foreach (var pointVectorPair in _contour)
                        {
                            var unitVectorOfElement = pointVectorPair.Vector / pointVectorPair.Vector.Norm(); //единичный вектор вершины контура

                            // Horizontal edges are skipped: a horizontal ray cannot cross them at
                            // a single point, and the next line divides by Vector.Y.
                            if (unitVectorOfElement == _basisVector1 || unitVectorOfElement == -_basisVector1)
                            {
                                continue;    //если параллелен - напрасные расчеты
                            }

                            // Where the horizontal line through the sample meets the edge's line,
                            // found by moving (point.Y - start.Y) / Vector.Y edge lengths from the
                            // start.
                            var picture = new Vector2D((point.Y - pointVectorPair.Point.Y) * (pointVectorPair.Vector.X /
                                                       pointVectorPair.Vector.Y) + pointVectorPair.Point.X, point.Y);  //проекция точки при движ вдоль вектора

                            // Counted only when the crossing is at or to the right of the sample
                            // and lies on the segment: no farther from the start than the edge
                            // length, and in the edge's Y direction.
                            if (picture.X - point.X < 0 || (picture - pointVectorPair.Point).Norm() >
                                pointVectorPair.Vector.Norm() || Sign(pointVectorPair.Vector.Y) != Sign((picture - pointVectorPair.Point).Y))
                            {
                                continue;    //вправо луч
                            }

                            numParal++;
                        }

                        // An odd number of crossings to the right means the sample is inside.
                        if (numParal % 2 != 0)
                        {    //если все четно - напрасные расчеты
                            mark++;
                        }
                    }

                    // E.g. a 2 by 3 cell with one sample inside gets 6 * 1 / 2 = 3.
                    var areaRect = (_netPointX[i + 1] - _netPointX[i]) * (_netPointY[j + 1] - _netPointY[j]) * mark / 2;
                    _areaFigure += areaRect;
                    _areasOfRects[i, j] = areaRect;
                }
            }
        }

        /// <summary>
        /// True when there are at least three points and not all of them lie on the line through
        /// the first two.
        /// </summary>
        private static bool IsContour(IReadOnlyList<Vector2D> contour)
        {
            if (contour == null)
            {
                return false;
            }

            if (contour.Count < 3)
            {
                return false;
            }

            // If the first edge is horizontal, some point must have a different Y.
            if (contour[0].Y.EqualsWithEpsilon(contour[1].Y))
            {
                var maxY = contour[0].Y;
                return contour.Any(point =>
                {
                    return !point.Y.EqualsWithEpsilon(maxY);
                });
            }
            else
            {
                // Otherwise the tested expression is zero for points on the line through the first
                // two. E.g. (0,0) and (1,1) give slope -1, and (2,2) yields 2 - 1 - 1 = 0, so it
                // counts as on the line.
                var slope = (contour[1].X - contour[0].X) / (contour[0].Y - contour[1].Y);
                return contour.Any(point =>
                {
                    return !(point.X - contour[1].X + (slope * (point.Y - contour[1].Y))).EqualsWithEpsilon(0);
                });
            }
        }

        /// <summary>
        /// The steps run in this order because each reads the vertices the previous one added.
        /// </summary>
        private void GenerateNet()
        {
            _vertices.Clear();
            AddContourBasePoints();
            AddContourMarchingPoints();
            BuildNetPoints();
        }

        /// <summary>
        /// Seeds the net with all contour vertices and the midpoint of each edge not parallel to an
        /// axis.
        /// </summary>
        private void AddContourBasePoints()
        {
            foreach (var point in _contour)
            {
                _vertices.Add(point.Point);
            }

            foreach (var point in _contour)
            {
                var unitVector = point.Vector / point.Vector.Norm(); //единичный вектор вершины контура

                if (unitVector == _basisVector1 || unitVector == -_basisVector1 || unitVector == _basisVector2 ||
                    unitVector == -_basisVector2)
                {
                    continue;    //если  параллелен, нет развитых точек изначально
                }

                _vertices.Add(point.Point + point.Vector / 2);
            }
        }

        /// <summary>
        /// Repeatedly projects vertices horizontally and vertically onto every slanted edge. A
        /// projection is added if it lands on the segment and is at least _step from all existing
        /// vertices. Each pass projects only the previous pass's additions, and the loop stops when
        /// a pass adds none.
        /// </summary>
        private void AddContourMarchingPoints()
        {
            int addCount;
            var begin = 0;

            do
            {
                addCount = 0;

                // end is fixed at the start of the pass, so points added during this pass wait for
                // the next one.
                for (int end = _vertices.Count, i = begin; i < end; ++i)
                {
                    foreach (var pointVectorPair in _contour)
                    {
                        var unitVectorOfElement =
                            pointVectorPair.Vector / pointVectorPair.Vector.Norm(); //единичный вектор вершины контура

                        if (unitVectorOfElement == _basisVector1 || unitVectorOfElement == -_basisVector1 ||
                            unitVectorOfElement == _basisVector2 || unitVectorOfElement == -_basisVector2)
                        {
                            continue;    //если  параллелен, нет развитых точек изначально
                        }

                        // The first point has the vertex's X and lies on the edge's line; the
                        // second has the vertex's Y.
                        var generatePoints = new Vector2D[2] //массив для координат сгенерированных элементов
                        {
                            new Vector2D(_vertices[i].X,
                                (_vertices[i].X - pointVectorPair.Point.X) *
                                (pointVectorPair.Vector.Y / pointVectorPair.Vector.X) + pointVectorPair.Point.Y),    //точка пересечения с прямой - x
                            new Vector2D((_vertices[i].Y - pointVectorPair.Point.Y) * (pointVectorPair.Vector.X /
                                pointVectorPair.Vector.Y) + pointVectorPair.Point.X,
                                _vertices[i].Y)    //генерация точки на прямой - y
                        };

                        foreach (var point in generatePoints)
                        {
                            // A projection is kept only if it is on the segment: no farther from
                            // the start than the edge length, and on the side the edge heads in X.
                            if ((point - pointVectorPair.Point).Norm() > pointVectorPair.Vector.Norm() || Sign(pointVectorPair.Vector.X) !=
                                Sign((point - pointVectorPair.Point).X))
                            {
                                continue;    //вправо луч
                            }

                            // A projection within _step of any vertex is dropped. This minimum
                            // spacing on bounded segments limits the additions, so the loop ends.
                            if (_vertices.Any(vertex => (vertex - point).Norm() < _step))
                            {
                                continue;
                            }

                            _vertices.Add(point);
                            ++addCount;
                        }
                    }
                }

                // The last addCount vertices are this pass's additions and become the next pass's
                // input.
                begin = _vertices.Count - addCount;
            } while (addCount != 0); //вновь добавленные точки - есть вероятность середины
        }

        private void BuildNetPoints()
        {
            var xPoint = new List<double>();
            var yPoint = new List<double>();

            foreach (var point in _vertices)
            {
                if (xPoint.All(x => Abs(x - point.X) >= _stepX))
                {
                    xPoint.Add(point.X);
                }

                if (yPoint.All(y => Abs(y - point.Y) >= _stepY))
                {
                    yPoint.Add(point.Y);
                }
            }

            xPoint.Sort();
            yPoint.Sort();

            _netPointX = xPoint.ToArray();
            _netPointY = yPoint.ToArray();
        }

        /// <summary>
        /// Tries every rectangle made of whole grid cells and keeps the one with the smallest
        /// symmetric difference. It then maps that rectangle's corners back to input coordinates.
        /// </summary>
        private InnerRectangleArea CreateRectangle()
        {
            var min = double.PositiveInfinity;

            var maxArea = 0.0;

            var indexXBegin = 0;
            var indexYBegin = 0;
            var length = 0;
            var height = 0;

            for (var i = 0; i < _netPointX.Length - 1; ++i)
            {
                for (var j = 0; j < _netPointY.Length - 1; ++j)
                {
                    // Lengths and heights count cells, so i + newLength never passes the last grid
                    // line.
                    for (var newLength = 1; newLength < _netPointX.Length - i; ++newLength)
                    {
                        for (var newHeight = 1; newHeight < _netPointY.Length - j; ++newHeight)
                        {
                            var value = AreaOfXOR(i, j, newLength, newHeight);

                            // A strictly smaller difference replaces the best; a difference within
                            // epsilon of it goes to the larger rectangle.
                            if (min > value)
                            {
                                min = value;
                                indexXBegin = i;
                                indexYBegin = j;
                                length = newLength;
                                height = newHeight;
                                maxArea = (_netPointX[i + newLength] - _netPointX[i]) * (_netPointY[j + newHeight] - _netPointY[j]);
                            }
                            else if (min.EqualsWithEpsilon(value))
                            {
                                // On a tie, only a strictly larger rectangle replaces the current
                                // choice.
                                var largestRectangleArea = (_netPointX[i + newLength] - _netPointX[i]) *
                                                           (_netPointY[j + newHeight] - _netPointY[j]);
                                if (!(largestRectangleArea > maxArea))
                                {
                                    continue;
                                }

                                indexXBegin = i;
                                indexYBegin = j;
                                length = newLength;
                                height = newHeight;
                                maxArea = largestRectangleArea;
                            }
                        }
                    }
                }
            }

            // Corners run min-min, max-min, max-max, min-max in the working frame, so corners 0
            // and 2 are diagonal. If an axis has fewer than two grid lines the search never runs:
            // min stays +Infinity, all four corners coincide, and GetRate returns 1.
            var points = new List<Vector2D>
            {
                new Vector2D(_netPointX[indexXBegin], _netPointY[indexYBegin]),
                new Vector2D(_netPointX[indexXBegin + length], _netPointY[indexYBegin]),
                new Vector2D(_netPointX[indexXBegin + length], _netPointY[indexYBegin + height]),
                new Vector2D(_netPointX[indexXBegin], _netPointY[indexYBegin + height])
            };

            //реоринтированм если поворачивались
            for (var i = 0; i < points.Count; ++i)
            {
                // Inverse rotation: the transpose of the forward matrix, divided by cos² + sin²,
                // which is 1 up to rounding.
                var x = (_cosTheta * points[i].X +
                         _sinTheta * points[i].Y) /
                        (Pow(_cosTheta, 2) + Pow(_sinTheta, 2));
                var y = (_cosTheta * points[i].Y -
                         _sinTheta * points[i].X) /
                        (Pow(_cosTheta, 2) + Pow(_sinTheta, 2));
                points[i] = new Vector2D(x, y);

                // Translation is added after rotating back, reversing the order in which
                // Initialization applied them.
                points[i] += _translation;
            }

            return new InnerRectangleArea(points, GetRate(min, _areaFigure));
        }

        /// <summary>
        /// Ratio of the best symmetric difference to the contour area. Infinite, NaN or
        /// out-of-range results, such as from a zero contour area, become 1. E.g. a difference of
        /// 20 over an area of 100 gives 0.2.
        /// </summary>
        private double GetRate(double record, double areaFigure)
        {
            var result = record / areaFigure;

            if (double.IsInfinity(result))
            {
                result = 1;
            }

            if (double.IsNaN(result))
            {
                result = 1;
            }

            if (result < 0.0 || result > 1.0)
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Симметрическая разность прямоугольника и контура
        /// </summary>
        private double AreaOfXOR(int indexX, int indexY, int length, int height)
        {
            // Sums the covered cell estimates inside the rectangle. Rectangle area + contour area
            // - 2 × covered area equals the symmetric difference. E.g. rectangle 12, contour 10,
            // covered 8: 12 + 10 - 16 = 6, which is 4 outside the contour plus 2 left uncovered.
            var sum = 0.0;

            for (var i = indexX; i < indexX + length; ++i)
            {
                for (var j = indexY; j < indexY + height; ++j)
                {
                    sum += _areasOfRects[i, j];
                }
            }

            return (_netPointX[indexX + length] - _netPointX[indexX]) * (_netPointY[indexY + height] - _netPointY[indexY]) + _areaFigure - 2 * sum;
        }

        /// <summary>
        /// Определяет вершину и направляющий вектор с минимальным охватом контура
        /// </summary>
        private void FindCharacter()
        {
            // Tries each recorded direction as the frame's X axis and keeps the one whose bounding
            // box in that frame is smallest. Only a strictly smaller area replaces the best, so on
            // a tie the earlier direction stays.
            var minArea = double.PositiveInfinity;
            var indexMinArea = 0;

            for (var direction = 0; direction < _directionsCharacter.Count; ++direction)
            {
                UpdateTranslationData(direction);

                var minX = double.PositiveInfinity;
                var maxX = double.NegativeInfinity;
                var minY= double.PositiveInfinity;
                var maxY = double.NegativeInfinity;

                foreach (var element in _contour)
                {
                    var point = element.Point - _translation;
                    point = new Vector2D(_cosTheta * point.X - _sinTheta * point.Y, _sinTheta * point.X + _cosTheta * point.Y);

                    if (point.X < minX)
                    {
                        minX = point.X;
                    }

                    if (point.X > maxX)
                    {
                        maxX = point.X;
                    }

                    if (point.Y < minY)
                    {
                        minY = point.Y;
                    }

                    if (point.Y > maxY)
                    {
                        maxY = point.Y;
                    }
                }

                var area = (maxX - minX) * (maxY - minY);

                if (area < minArea)
                {
                    minArea = area;
                    indexMinArea = direction;

                    // Steps are set only with a new best, so at the end they match the chosen
                    // direction's box.
                    _stepX = (maxX - minX) / 100;
                    _stepY = (maxY - minY) / 100;
                    _step = Sqrt(Pow(_stepX, 2) + Pow(_stepY, 2));
                }
            }

            // The loop left the fields set for the last direction tried, so they are reset to the
            // chosen one.
            UpdateTranslationData(indexMinArea);
        }

        /// <summary>
        /// Sets the frame for one candidate: the origin is the vertex the direction starts from,
        /// with cos = dx/|d| and sin = -dy/|d|, a rotation carrying d onto +X. E.g. d = (0,2) gives
        /// cos 0 and sin -1, and (0,2) maps to (2,0).
        /// </summary>
        private void UpdateTranslationData(int direction)
        {
            _mark = _vertexCharacter[direction];
            _defaultDirection = _directionsCharacter[direction];

            _translation = new Vector2D(_contour[_mark].Point.X , _contour[_mark].Point.Y);

            _cosTheta = _defaultDirection.Norm() * _defaultDirection.X /
                                (Pow(_defaultDirection.X, 2) + Pow(_defaultDirection.Y, 2));
            
            _sinTheta = -_defaultDirection.Norm() * _defaultDirection.Y /
                                (Pow(_defaultDirection.X, 2) + Pow(_defaultDirection.Y, 2));
        }
    }
}
