/*
 * The k-d tree's five nearest points are checked against a brute-force sort over 500 random points
 * in the z = 0 plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Geometry.Objects;
using Prisarix.Geometry.Trees.KdTree;
using Xunit;

namespace Prisarix.Tests.Geometry
{
    public class KdTreeTests
    {
        [Fact]
        public void NearestPointsAreTheSameAsByFullSearch()
        {
            // The fixed seed makes the point set the same on every run.
            var random = new Random(7);
            var elements = Enumerable.Range(0, 500)
                .Select(i => new KdTreeElement<Point3D, int>(new Point3D(random.NextDouble() * 100, random.NextDouble() * 100, 0), i))
                .ToList();
            var operations = new Point3DOperations();
            var tree = new KdTree<Point3D, int>(elements, operations);

            // The queries cover the middle of the 0–100 square, a point outside it and one near
            // its edge.
            foreach (var query in new[] { new Point3D(50, 50, 0), new Point3D(-10, 3, 0), new Point3D(99, 0.5, 0) })
            {
                var heap = tree.GetNearestPoints(query, 5);
                var found = new List<int>();
                // The result heap is drained until empty; extraction order is not relied on,
                // because both sides are sorted by value before comparing.
                while (heap.Size > 0)
                {
                    found.Add(heap.ExtractDominating().Value);
                }

                var expected = elements.OrderBy(e => operations.SquareDistanceBetween(e.Point, query)).Take(5).Select(e => e.Value);
                Assert.Equal(expected.OrderBy(v => v), found.OrderBy(v => v));
            }
        }
    }
}
