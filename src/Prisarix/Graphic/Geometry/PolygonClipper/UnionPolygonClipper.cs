/*
 * Merges overlapping closed 3d polylines into their union outlines using the Clipper2 integer
 * polygon library. Input is filtered to closed polylines with valid bounds, converted to Path64
 * through one converter built on the combined bounding box, simplified and oriented, then merged
 * greedily: the largest remaining polygon absorbs every intersecting one until nothing changes.
 * The resulting paths are converted back to polylines through the same converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using Prisarix.Extensions;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Graphic.Geometry.PolygonClipper;

public sealed class UnionPolygonClipper
{
    private readonly IReadOnlyList<Polyline3d> _polylines;

    public UnionPolygonClipper(IReadOnlyList<Polyline3d> polylines)
    {
        Guard.ThrowIf.Argument.IsNull(polylines);
        // Copies the filtered polylines into a new list, so later changes to the caller's list are
        // not seen.
        _polylines = new List<Polyline3d>(polylines.Where(p => p.IsClosed && !p.BoundBox3d.IsInvalid()));
    }

    public IReadOnlyList<Polyline3d> GetUnionResult()
    {
        List<Polyline3d> result = new();

        // If the combined box of the kept polylines is invalid, nothing is converted and the
        // result is empty.
        BoundBox3d boundBox = BoundBox3d;
        if (boundBox.IsInvalid())
        {
            return result;
        }

        PolylineClipperConverter polylineConverter = new(boundBox);

        // A single polyline is returned as is, without conversion or simplification.
        if (_polylines.Count == 1)
        {
            return _polylines;
        }

        List<Path64> polygons = _polylines.Select(p => polylineConverter.GetPathForClipper(p)).ToList();

        List<ClipperPolygone> unionPolygons = GetUnionResult(GetClipperPolygons(polygons));
        foreach (ClipperPolygone clipperPolygone in unionPolygons)
        {
            result.Add(polylineConverter.GetPolygonFromClipperPath(clipperPolygone.Polygone));
        }

        return result;
    }

    private List<ClipperPolygone> GetUnionResult(List<ClipperPolygone> inPolygons)
    {
        // With zero or one polygon there is nothing to merge, and the zero-area filter below is
        // skipped.
        if (inPolygons.Count <= 1)
        {
            return inPolygons;
        }

        inPolygons = inPolygons.Where(p => p.Area > 0).ToList();
        inPolygons.Sort();
        List<ClipperPolygone> result = new();
        Clipper64 clipper = new();
        while (inPolygons.Count > 0)
        {
            // First is the largest remaining area, since the sort is descending; it is removed so
            // it cannot be merged with itself.
            ClipperPolygone currentPolygone = inPolygons.First();
            inPolygons.Remove(currentPolygone);

            while (true)
            {
                var unionPolygone = AppendPolygonesToPolygone(currentPolygone, inPolygons, clipper);
                // AppendPolygonesToPolygone returns its own argument when nothing was merged, so
                // reference equality marks that the polygon has grown as far as it can.
                if (unionPolygone == currentPolygone)
                {
                    result.Add(currentPolygone);
                    break;
                }

                currentPolygone = unionPolygone;
            }
        }

        return result;
    }

    private ClipperPolygone AppendPolygonesToPolygone(ClipperPolygone curPolygone,
        ICollection<ClipperPolygone> inPolygons, Clipper64 clipper)
    {
        Paths64 unionedResult = new();
        foreach (ClipperPolygone clipperPolygone in inPolygons)
        {
            // Candidates whose bounding boxes do not intersect are skipped without running a
            // union.
            if (curPolygone.BoundBox.IsIntersect(clipperPolygone.BoundBox))
            {
                clipper.Clear();
                clipper.AddClip(new Path64());
                clipper.AddSubject(curPolygone.Polygone);
                clipper.AddClip(clipperPolygone.Polygone);

                unionedResult.Clear();
                if (clipper.Execute(ClipType.Union, FillRule.NonZero, unionedResult))
                {
                    if (unionedResult.Count == 1)
                    {
                        inPolygons.Remove(clipperPolygone); //Append
                        return new ClipperPolygone(unionedResult[0]);
                    }
                    else if (unionedResult.Count == 2)
                    {
                        var firstUnionPolygon = unionedResult[0];
                        var secondUnionPolygon = unionedResult[1];
                        // Two outputs whose vertex counts match the two inputs are read as the
                        // pair not touching, so this candidate stays in the pool and the next one
                        // is tried.
                        if(firstUnionPolygon.Count == curPolygone.Polygone.Count && secondUnionPolygon.Count == clipperPolygone.Polygone.Count || 
                           secondUnionPolygon.Count == curPolygone.Polygone.Count && firstUnionPolygon.Count == clipperPolygone.Polygone.Count)
                        {
                            continue;
                        }
                    }

                    if (unionedResult.Count >= 2)
                    {
                        inPolygons.Remove(clipperPolygone); //Append
                        // Otherwise the output with the most vertices becomes the grown polygon
                        // and the other outputs return to the pool to be merged later.
                        var mainPolygone = unionedResult.OrderBy(x => x.Count).Last();
                        unionedResult.Remove(mainPolygone);
                        foreach (Path64 path64 in unionedResult)
                        {
                            inPolygons.Add(new ClipperPolygone(path64));
                        }

                        return new ClipperPolygone(mainPolygone);
                    }
                }
            }
        }

        return curPolygone;
    }

    private List<ClipperPolygone> GetClipperPolygons(IReadOnlyCollection<Path64> inPolygones)
    {
        Paths64 result = new();
        foreach (Path64 polygone in inPolygones)
        {
            Path64 simplePolygone = Clipper.SimplifyPath(polygone, 0);
            result.Add(simplePolygone);
        }

        // Reverses negatively oriented paths so that all share one winding; under the NonZero fill
        // rule overlapping same-winding areas then add up instead of cancelling into holes.
        foreach (Path64 polygone in result)
        {
            if (!Clipper.IsPositive(polygone))
            {
                polygone.Reverse();
            }
        }

        return result.Select(p => new ClipperPolygone(p)).ToList();
    }

    private BoundBox3d BoundBox3d
    {
        get
        {
            BoundBox3d boundBox = new();
            _polylines.ForEach(p => { boundBox.AddBoundBox(p.BoundBox3d); });
            return boundBox;
        }
    }

    private sealed class ClipperPolygone : IComparable<ClipperPolygone>
    {
        public ClipperBoundBox BoundBox { get; } = new();

        public ClipperPolygone(Path64 polygone)
        {
            Polygone = polygone;
            Area = Math.Abs(Clipper.Area(polygone));
            foreach (Point64 point64 in polygone)
            {
                BoundBox.AddPoint(point64);
            }
        }

        public Path64 Polygone { get; }
        public double Area { get; }

        public int CompareTo(ClipperPolygone? other)
        {
            // Arguments are swapped relative to a normal ascending comparison, so larger areas
            // sort first.
            return other.Area.CompareTo(Area);
        }
    }
}
