/*
 * Fan-triangulates count-prefixed polygon faces into a flat triangle list with no prefixes. For a
 * face [n, v0..v(n-1)], each step takes two consecutive vertices plus the first one, so
 * [4,a,b,c,d] gives (b,c,a) and (c,d,a), and a triangle passes through as (b,c,a).
 */
using System.Collections.Generic;

namespace Prisarix.Graphic.EntityGraphics;

public static class ShellEntityFacesToTriangulatedFaces
{
    public static IReadOnlyList<int> CreateIndices(IReadOnlyList<int> indexArray)
    {
        var result = new List<int>();
        for (var i = 0; i < indexArray.Count;)
        {
            var nPointsInFace = indexArray[i];

            for (var j = i + 2; j < i + nPointsInFace; j++)
            {
                result.Add(indexArray[j]);
                result.Add(indexArray[j + 1]);
                result.Add(indexArray[i + 1]);
            }

            i += nPointsInFace;
            // Also steps over the count itself, so i reaches the next face's count.
            i++;
        }

        return result;
    }
}
