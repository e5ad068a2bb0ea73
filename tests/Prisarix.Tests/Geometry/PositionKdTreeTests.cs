using System;
using System.Linq;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.KdTree;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    /// <summary>
    /// Prisarix.Common.ValueObjects.Geometry's k-d tree of positions: its neighbour searches (k nearest, within a radius, the single nearest) find what a
    /// full search finds, nearest first; a removed node's subtree is re-inserted so every other value is still found at
    /// its position; a second value at a taken position is refused, skipped or replaces the first as the tree was made.
    /// </summary>
    public sealed class PositionKdTreeTests
    {
        private static Position3D At(double x, double y, double z) => new Position3D(x.FromMeter(), y.FromMeter(), z.FromMeter());

        private static double Distance(Position3D a, Position3D b) => (a - b).Length().Meter.ValueInMeter();

        [Fact]
        public void Neighbour_searches_match_a_full_search_and_survive_removal()
        {
            var random = new Random(11);
            var points = Enumerable.Range(0, 300).Select(_ => At(random.NextDouble() * 50, random.NextDouble() * 50, random.NextDouble() * 5)).ToList();
            var tree = new KdTree<int>();
            for (var i = 0; i < points.Count; i++)
                Assert.True(tree.Add(points[i], i));

            foreach (var query in new[] { At(25.3, 25.1, 2.2), At(-10, 60, 0), At(0, 0, 0) })
            {
                var byFullSearch = Enumerable.Range(0, points.Count).OrderBy(i => Distance(points[i], query)).ToList();
                Assert.Equal(byFullSearch.Take(7), tree.GetNearestNeighbours(query, 7).Select(n => n.Value));
                Assert.True(tree.TryGetNearestNeighbour(query, out var nearest));
                Assert.Equal(byFullSearch[0], nearest.Value);

                var radius = 6.0;
                Assert.Equal(byFullSearch.Where(i => Distance(points[i], query) <= radius),
                             tree.GetNearestNeighbours(query, radius.FromMeter()).Select(n => n.Value));
            }

            Assert.False(tree.TryGetNearestNeighbour(At(-100, -100, -100), 1.0.FromMeter(), out _));

            // Removing the root and inner nodes keeps every other value reachable at its position.
            foreach (var removed in new[] { 0, 1, 2, 50, 100 })
                tree.RemoveAt(points[removed]);
            Assert.Equal(points.Count - 5, tree.Count);
            for (var i = 0; i < points.Count; i++)
                Assert.Equal(!new[] { 0, 1, 2, 50, 100 }.Contains(i), tree.TryFindValueAt(points[i], out var value) && value == i);
            Assert.Equal(points[7], tree.FindValue(7));
        }

        [Fact]
        public void A_second_value_at_a_taken_position_follows_the_duplicate_behaviour()
        {
            var position = At(1, 2, 3);

            var refusing = new KdTree<string>();
            refusing.Add(position, "a");
            Assert.Throws<DuplicateNodeException>(() => refusing.Add(At(1, 2, 3), "b"));

            var skipping = new KdTree<string>(AddDuplicateBehavior.Skip);
            skipping.Add(position, "a");
            Assert.False(skipping.Add(At(1, 2, 3), "b"));
            Assert.Equal("a", skipping.FindValueAt(position));

            var updating = new KdTree<string>(AddDuplicateBehavior.Update);
            updating.Add(At(0, 0, 0), "root");
            updating.Add(position, "a");
            Assert.True(updating.Add(At(1, 2, 3), "b"));
            Assert.Equal("b", updating.FindValueAt(position));
            Assert.Equal(2, updating.Count);
        }
    }
}
