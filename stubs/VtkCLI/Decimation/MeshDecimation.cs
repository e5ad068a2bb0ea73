// Stand-in for VtkCLI's mesh decimation (a wrapper of a decimation library that no registry serves), written from its
// caller (GraphicViewSimplifyTool): a plain edge collapse. Compiled into the library with Primitives.Mesh, whose
// vertices are the library's own positions.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace VtkCLI.Decimation
{
    /// <summary>
    /// Reduces a triangle mesh by collapsing its edges, cheapest first (of equal errors the shortest): a vertex is moved
    /// onto a neighbour and the two triangles of their edge fall away. It stops when the triangles left are
    /// (1 - target reduction) of those given, or when no collapse is left within the maximum error. The error of a collapse is how far the removed vertex
    /// lies from the triangles that take its place; the error of a region, which the maximum error bounds as a share of
    /// the mesh's bounding box diagonal, accumulates over its collapses as the accumulation mode says. A collapse that
    /// would turn a triangle over or join the surface to itself is not made, and vertices on a border of the surface
    /// (an edge of one triangle, or of more than two) stay where they are. Coincident vertices are joined first.
    /// </summary>
    public sealed class MeshDecimation
    {
        /// <summary>
        /// How the error of a region grows as its collapses follow one another.
        /// </summary>
        public enum AreaErrorAccumulation
        {
            /// <summary>The region's error is the largest error of a collapse in it.</summary>
            Max
        }

        private readonly double _targetReduction;
        private readonly double _maximumError;

        /// <param name="targetReduction">The share of the triangles to remove, from 0 to below 1.</param>
        /// <param name="maximumError">The largest error of a region, as a share of the bounding box diagonal.</param>
        /// <param name="accumulation">How a region's error accumulates (Max, the one mode).</param>
        public MeshDecimation(double targetReduction, double maximumError, AreaErrorAccumulation accumulation)
        {
            if (targetReduction < 0 || targetReduction >= 1)
                throw new ArgumentOutOfRangeException(nameof(targetReduction));
            _targetReduction = targetReduction;
            _maximumError = maximumError;
        }

        public DecimationResult Decimate(Primitives.Mesh mesh)
        {
            if (mesh == null)
                throw new ArgumentNullException(nameof(mesh));

            var collapse = new EdgeCollapse(mesh);
            int target = (int)Math.Round(collapse.TriangleCount * (1 - _targetReduction));
            collapse.Run(target, _maximumError * collapse.Diagonal);
            return new DecimationResult(collapse.ToMesh());
        }

        private sealed class EdgeCollapse
        {
            private readonly List<double[]> _positions = new List<double[]>();
            private readonly List<int[]> _triangles = new List<int[]>();
            private readonly List<List<int>> _vertexTriangles = new List<List<int>>();
            private readonly List<double> _errors = new List<double>();
            private readonly SortedSet<(double Cost, double Length, long Order, int From, int To)> _queue = new SortedSet<(double, double, long, int, int)>();
            private long _order;
            private double _maximumError;

            public EdgeCollapse(Primitives.Mesh mesh)
            {
                // coincident vertices are joined, so that the triangles of an unshared mesh meet at their edges
                var joined = new Dictionary<(double, double, double), int>();
                var index = new int[mesh.Vertices.Count];
                for (var i = 0; i < mesh.Vertices.Count; i++)
                {
                    var p = mesh.Vertices[i];
                    var key = (ValueObjectsAccess.Meter.ValueInMeter(p.X), ValueObjectsAccess.Meter.ValueInMeter(p.Y),
                               ValueObjectsAccess.Meter.ValueInMeter(p.Z));
                    if (!joined.TryGetValue(key, out index[i]))
                    {
                        index[i] = joined[key] = _positions.Count;
                        _positions.Add(new[] { key.Item1, key.Item2, key.Item3 });
                        _vertexTriangles.Add(new List<int>());
                        _errors.Add(0);
                    }
                }

                for (var i = 0; i + 2 < mesh.Indices.Count; i += 3)
                {
                    var triangle = new[] { index[mesh.Indices[i]], index[mesh.Indices[i + 1]], index[mesh.Indices[i + 2]] };
                    if (triangle[0] == triangle[1] || triangle[1] == triangle[2] || triangle[0] == triangle[2])
                        continue;
                    foreach (int vertex in triangle)
                        _vertexTriangles[vertex].Add(_triangles.Count);
                    _triangles.Add(triangle);
                }

                TriangleCount = _triangles.Count;
                if (_positions.Count > 0)
                {
                    var size = Enumerable.Range(0, 3).Select(axis => _positions.Max(p => p[axis]) - _positions.Min(p => p[axis]));
                    Diagonal = Math.Sqrt(size.Sum(d => d * d));
                }
            }

            public int TriangleCount { get; private set; }

            public double Diagonal { get; }

            public void Run(int target, double maximumError)
            {
                _maximumError = maximumError;
                while (TriangleCount > target)
                {
                    if (_queue.Count == 0)
                    {
                        // the collapses around the vertices left, queued anew: those that the surface's changes made
                        // possible join them; when there is none, the mesh is as small as the error lets it be
                        Enqueue(Enumerable.Range(0, _positions.Count));
                        if (_queue.Count == 0)
                            break;
                    }

                    var candidate = _queue.Min;
                    _queue.Remove(candidate);
                    double? cost = Cost(candidate.From, candidate.To);
                    if (cost == null || cost > _maximumError)
                        continue;
                    if (cost > candidate.Cost)
                    {
                        // the surface around it changed since it was queued: it waits its turn again
                        _queue.Add((cost.Value, candidate.Length, _order++, candidate.From, candidate.To));
                        continue;
                    }

                    Collapse(candidate.From, candidate.To, cost.Value);
                }
            }

            public Primitives.Mesh ToMesh()
            {
                var used = new Dictionary<int, int>();
                var vertices = new List<Position3D>();
                var indices = new List<int>();
                foreach (var triangle in _triangles.Where(t => t != null))
                {
                    foreach (int vertex in triangle)
                    {
                        if (!used.TryGetValue(vertex, out int newIndex))
                        {
                            newIndex = used[vertex] = vertices.Count;
                            var p = _positions[vertex];
                            vertices.Add(new Position3D(ValueObjectsAccess.Meter.FromMeter(p[0]), ValueObjectsAccess.Meter.FromMeter(p[1]),
                                                        ValueObjectsAccess.Meter.FromMeter(p[2])));
                        }

                        indices.Add(newIndex);
                    }
                }

                return new Primitives.Mesh(vertices, indices);
            }

            /// <summary>
            /// Queues the collapses of the edges around the vertices, both ways, each once.
            /// </summary>
            private void Enqueue(IEnumerable<int> vertices)
            {
                var queued = new HashSet<(int, int)>();
                foreach (int vertex in vertices)
                {
                    foreach (int neighbour in Neighbours(vertex))
                    {
                        foreach (var (from, to) in new[] { (vertex, neighbour), (neighbour, vertex) })
                        {
                            double? cost = queued.Add((from, to)) ? Cost(from, to) : null;
                            if (cost <= _maximumError)
                                _queue.Add((cost.Value, Distance(from, to), _order++, from, to));
                        }
                    }
                }
            }

            private List<int> Neighbours(int vertex)
            {
                var neighbours = new List<int>();
                foreach (int t in _vertexTriangles[vertex])
                {
                    foreach (int other in _triangles[t])
                    {
                        if (other != vertex && !neighbours.Contains(other))
                            neighbours.Add(other);
                    }
                }

                return neighbours;
            }

            private bool Contains(int t, int vertex)
            {
                var triangle = _triangles[t];
                return triangle[0] == vertex || triangle[1] == vertex || triangle[2] == vertex;
            }

            /// <summary>
            /// The error that moving <paramref name="from"/> onto <paramref name="to"/> leaves, or null where the collapse may
            /// not be made.
            /// </summary>
            private double? Cost(int from, int to)
            {
                var fromTriangles = _vertexTriangles[from];
                if (fromTriangles.Count == 0 || _vertexTriangles[to].Count == 0)
                    return null;

                // a vertex on a border of the surface stays: each of its edges has two triangles
                var neighbours = Neighbours(from);
                foreach (int neighbour in neighbours)
                {
                    var edgeTriangles = 0;
                    foreach (int t in fromTriangles)
                    {
                        if (Contains(t, neighbour))
                            edgeTriangles++;
                    }

                    if (edgeTriangles != 2)
                        return null;
                }

                // the two vertices have no neighbour in common but the far corners of their two triangles
                var toNeighbours = Neighbours(to);
                var common = 0;
                foreach (int neighbour in neighbours)
                {
                    if (toNeighbours.Contains(neighbour))
                        common++;
                }

                if (common != 2)
                    return null;

                double error = 0;
                var position = _positions[from];
                var corner = _positions[to];
                foreach (int t in fromTriangles)
                {
                    if (Contains(t, to))
                        continue;

                    // no triangle may land on one that is there already
                    var moved = (int[])_triangles[t].Clone();
                    moved[Array.IndexOf(moved, from)] = to;
                    foreach (int other in _vertexTriangles[to])
                    {
                        if (Contains(other, moved[0]) && Contains(other, moved[1]) && Contains(other, moved[2]))
                            return null;
                    }

                    // nor fall flat or turn over
                    var before = Normal(_triangles[t]);
                    var after = Normal(moved);
                    double length = Length(after);
                    if (length <= 1e-12 * Length(before) || Dot(before, after) <= 0)
                        return null;
                    error = Math.Max(error, Math.Abs(Dot(after, new[] { position[0] - corner[0], position[1] - corner[1], position[2] - corner[2] })) / length);
                }

                // the accumulation (Max): the region's error is the largest of its collapses
                return Math.Max(error, Math.Max(_errors[from], _errors[to]));
            }

            private void Collapse(int from, int to, double error)
            {
                foreach (int t in _vertexTriangles[from].ToList())
                {
                    var triangle = _triangles[t];
                    if (Contains(t, to))
                    {
                        foreach (int vertex in triangle)
                            _vertexTriangles[vertex].Remove(t);
                        _triangles[t] = null;
                        TriangleCount--;
                    }
                    else
                    {
                        triangle[Array.IndexOf(triangle, from)] = to;
                        _vertexTriangles[to].Add(t);
                    }
                }

                _vertexTriangles[from].Clear();
                _errors[to] = error;
                Enqueue(new[] { to });
            }

            /// <summary>
            /// The normal of a triangle, its length twice the area.
            /// </summary>
            private double[] Normal(int[] triangle)
            {
                var a = _positions[triangle[0]];
                var b = _positions[triangle[1]];
                var c = _positions[triangle[2]];
                double ux = b[0] - a[0], uy = b[1] - a[1], uz = b[2] - a[2];
                double vx = c[0] - a[0], vy = c[1] - a[1], vz = c[2] - a[2];
                return new[] { uy * vz - uz * vy, uz * vx - ux * vz, ux * vy - uy * vx };
            }

            private double Distance(int a, int b)
            {
                var p = _positions[a];
                var q = _positions[b];
                return Length(new[] { p[0] - q[0], p[1] - q[1], p[2] - q[2] });
            }

            private static double Dot(double[] u, double[] v) => u[0] * v[0] + u[1] * v[1] + u[2] * v[2];

            private static double Length(double[] u) => Math.Sqrt(Dot(u, u));
        }
    }

    /// <summary>
    /// The mesh that a decimation gives.
    /// </summary>
    public sealed class DecimationResult
    {
        public DecimationResult(Primitives.Mesh decimatedMesh)
        {
            DecimatedMesh = decimatedMesh;
        }

        public Primitives.Mesh DecimatedMesh { get; }
    }
}
