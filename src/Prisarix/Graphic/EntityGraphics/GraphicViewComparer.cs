/*
 * Checks whether two graphic views hold matching entities and reports the first kind of mismatch
 * as a negative code instead of an ordering; 0 means all entities matched pairwise in enumeration
 * order. The codes are -6 for a null view, -5 for differing entity counts, -1 for vertices, -2 for
 * faces, -3 for the by-layer flag and -4 for the packed colour.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

public sealed class GraphicViewComparer : IComparer<IGraphicView>
{
    public int Compare(IGraphicView first, IGraphicView second)
    {
        if (first == null || second == null)
        {
            return -6;
        }

        if (first.Entities.Count != second.Entities.Count)
        {
            return -5;
        }

        using IEnumerator<IShellEntity> firstEnumerator = first.Entities.GetEnumerator();
        using IEnumerator<IShellEntity> secondEnumerator = second.Entities.GetEnumerator();
        // Both enumerators advance together; the count check above makes them end at the same
        // time.
        while (firstEnumerator.MoveNext() && secondEnumerator.MoveNext())
        {
            IShellEntity firstEnumeratorCurrent = firstEnumerator.Current;
            IShellEntity secondEnumeratorCurrent = secondEnumerator.Current;

            // A null entity throws rather than producing a code.
            Guard.ThrowIf.Variable.IsNull(firstEnumeratorCurrent);
            Guard.ThrowIf.Variable.IsNull(secondEnumeratorCurrent);

            var firstVertexes = firstEnumeratorCurrent.Mesh.Verticies;
            var secondVertexes = secondEnumeratorCurrent.Mesh.Verticies;

            var firstFaces = firstEnumeratorCurrent.Mesh.Faces;
            var secondFaces = secondEnumeratorCurrent.Mesh.Faces;

            HashSet<Point3d> firstVertexesHashset = new(firstVertexes, new Point3DEqualityComparer());

            // Except uses the default Point3d equality here, but the removal below goes through
            // the set's Point3DEqualityComparer, so only the checks inside decide that vertices
            // differ.
            if (firstVertexes.Count != secondVertexes.Count || firstVertexesHashset.Except(secondVertexes).Any())
            {
                if (firstVertexes.Count != secondVertexes.Count)
                {
                    return -1;
                }

                // With equal counts, removing every second-list vertex from the first's set leaves
                // nothing exactly when each distinct first vertex occurs in the second, regardless
                // of order or repeats.
                foreach (Point3d vertex in secondVertexes)
                {
                    firstVertexesHashset.Remove(vertex);
                }

                if (firstVertexesHashset.Count > 0)
                {
                    return -1;
                }
            }

            // Face lists are compared as ordered sequences of indices.
            if (!firstFaces.SequenceEqual(secondFaces))
            {
                return -2;
            }

            // Colour is compared field by field so the flag and the value give separate codes.
            if (!firstEnumeratorCurrent.Color.IsByLayer.Equals(secondEnumeratorCurrent.Color.IsByLayer))
            {
                return -3;
            }

            if (!firstEnumeratorCurrent.Color.Rgba.Equals(secondEnumeratorCurrent.Color.Rgba))
            {
                return -4;
            }
        }

        return 0;
    }
}
