using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    /// <summary>
    /// Hidden line removal of triangle meshes (HiddenLineRemovalService): a 4 x 4 quad in the plane z = 0 and a
    /// 2 x 2 x 1 box at z = 1..2 that covers the middle of the quad's upper edge (y = 2). The view direction points
    /// towards the viewer (depth grows along it): seen along +Z the box is in front and cuts the quad's upper edge at
    /// the box's sides x = -1 and x = 1; seen along -Z the quad is in front, its edge is whole, and the box's nearest
    /// outline edge at x = 1 is hidden where the quad covers it (y below 2). A 400 long quad edge is cut as well (the
    /// crossing test allows for float precision of long edges).
    /// </summary>
    public sealed class HiddenLineRemovalTests
    {
        private const int QuadId = 1;
        private const int BoxId = 2;

        [Fact]
        public void An_edge_behind_another_mesh_is_cut_where_the_mesh_covers_it()
        {
            var quad = new Mesh(new[] { new Vector3(-2, -2, 0), new Vector3(2, -2, 0), new Vector3(2, 2, 0), new Vector3(-2, 2, 0) },
                                new[] { 0, 1, 2, 0, 2, 3 }, QuadId);
            var box = new Mesh(new[]
                               {
                                   new Vector3(-1, 1, 1), new Vector3(1, 1, 1), new Vector3(1, 3, 1), new Vector3(-1, 3, 1),
                                   new Vector3(-1, 1, 2), new Vector3(1, 1, 2), new Vector3(1, 3, 2), new Vector3(-1, 3, 2),
                               },
                               // six faces, two triangles each, wound outwards
                               new[] { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4, 3, 7, 6, 3, 6, 2, 0, 4, 7, 0, 7, 3, 1, 2, 6, 1, 6, 5 },
                               BoxId);
            var scene = new Scene(new[] { quad, box });
            var service = new HiddenLineRemovalService();

            IReadOnlyList<Segment> fromFront = service.Project(scene, Vector3.UnitZ).VisibleSegments;
            Assert.Equal(new[] { (-2f, -1f), (1f, 2f) }, Pieces(fromFront, QuadId, s => OnLine(s, y: 2, z: 0), v => v.X));
            Assert.Equal(new[] { (-2f, 2f) }, Pieces(fromFront, QuadId, s => OnLine(s, y: -2, z: 0), v => v.X));

            // The view direction need not be normalised.
            IReadOnlyList<Segment> fromBehind = service.Project(scene, new Vector3(0, 0, -3)).VisibleSegments;
            Assert.Equal(new[] { (-2f, 2f) }, Pieces(fromBehind, QuadId, s => OnLine(s, y: 2, z: 0), v => v.X));
            Assert.Equal(new[] { (2f, 3f) }, Pieces(fromBehind, BoxId, s => OnLine(s, x: 1, z: 1), v => v.Y));

            // A long edge (400 long): the crossing is found within float precision of its coordinates.
            var longQuad = new Mesh(new[] { new Vector3(-2, -2, 0), new Vector3(400, -2, 0), new Vector3(400, 2, 0), new Vector3(-2, 2, 0) },
                                    quad.Indices, QuadId);
            var boxAt150 = new Mesh(box.Vertices.Select(v => v + new Vector3(150, 0, 0)).ToArray(), box.Indices, BoxId);
            IReadOnlyList<Segment> longFromFront = service.Project(new Scene(new[] { longQuad, boxAt150 }), Vector3.UnitZ).VisibleSegments;
            Assert.Equal(new[] { (-2f, 149f), (151f, 400f) }, Pieces(longFromFront, QuadId, s => OnLine(s, y: 2, z: 0), v => v.X));

            Assert.Throws<ArgumentException>(() => service.Project(scene, Vector3.Zero));
        }

        /// <summary>The segments of one mesh on one line, as (from, to) along one axis, rounded and ordered.</summary>
        private static (float, float)[] Pieces(IEnumerable<Segment> segments, int meshId, Func<Segment, bool> onLine, Func<Vector3, float> axis)
        {
            return segments.Where(s => s.MeshId == meshId && onLine(s))
                           .Select(s => (Round(Math.Min(axis(s.Start), axis(s.End))), Round(Math.Max(axis(s.Start), axis(s.End)))))
                           .OrderBy(p => p.Item1)
                           .ToArray();
        }

        private static bool OnLine(Segment s, float? x = null, float? y = null, float? z = null)
        {
            return new[] { s.Start, s.End }.All(v => Near(v.X, x) && Near(v.Y, y) && Near(v.Z, z));
        }

        private static bool Near(float value, float? expected) => expected == null || Math.Abs(value - expected.Value) < 1e-4f;

        private static float Round(float value) => (float)Math.Round(value, 4);
    }
}
