/*
 * Merges vertices that match after rounding to 5 decimals into one indexed list and rewrites the
 * faces to use the merged indices. The first pass maps every original index to a merged index and
 * stores the rounded point. The second pass walks the count-prefixed face list and drops repeated
 * neighbouring indices, including a last index equal to the first. It discards any face left with
 * fewer than 3 indices.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.EntityGraphics;

public static class SharedVerticesMeshFactory
{
    public static IMesh ToSharedVerticesMesh(IReadOnlyList<Point3d> vertices, IReadOnlyList<int> faces)
    {
        var comparer = new Point3DEqualityComparer();
        var pointsDictionary = new Dictionary<Point3d, int>(comparer);
        var replacementDict = new Dictionary<int, int>();
        var unifiedPointsList = new List<Point3d>();
        for (var i = 0; i < vertices.Count; i++)
        {
            var point = vertices[i];
            // The comparer rounds the point before looking it up, so an unrounded point still
            // finds its rounded key.
            if (pointsDictionary.TryGetValue(point, out var index))
            {
                // A later duplicate takes the merged index of the first point it matched.
                replacementDict.Add(i, index);
            }
            else
            {
                var roundedPoint3d = comparer.Round(point);
                pointsDictionary.Add(roundedPoint3d, unifiedPointsList.Count);
                replacementDict.Add(i, unifiedPointsList.Count);
                unifiedPointsList.Add(roundedPoint3d);
            }
        }

        var updatedFacesList = new List<int>();

        for (var i = 0; i < faces.Count;)
        {
            var faceNumOfPoints = faces[i++];

            // After merging nearby points, neighbouring
            // indicies of a face can match.
            // For instance, the wrong "face":
            // new Point3d(1, 2, 3), new Point3d(4, 5, 6), new Point3d(1, 2, 3).
            var currentFaceIndicies = new List<int>();

            for (var j = 0; j < faceNumOfPoints; j++)
            {
                var currentIndex = faces[i + j];
                // A face index outside the vertex range has no entry, so the dictionary lookup
                // throws here.
                var replacementIndex = replacementDict[currentIndex];

                if (currentFaceIndicies.Count == 0)
                {
                    currentFaceIndicies.Add(replacementIndex);
                    continue;
                }

                // Only adjacent repeats are removed, so [a,b,a,c] keeps both a's.
                if (currentFaceIndicies[^1] == replacementIndex)
                    continue;

                currentFaceIndicies.Add(replacementIndex);
            }

            // Skips past this face's indices so that i lands on the next face's count.
            i += faceNumOfPoints;

            // "face" with 2 and less unique points is not valid.
            if (currentFaceIndicies.Count <= 2)
                continue;

            // The last and the first index are able to match
            // after replacement of points.
            if (currentFaceIndicies[0] == currentFaceIndicies[^1])
                currentFaceIndicies.RemoveAt(currentFaceIndicies.Count - 1);

            if (currentFaceIndicies.Count <= 2)
                continue;

            updatedFacesList.Add(currentFaceIndicies.Count);
            updatedFacesList.AddRange(currentFaceIndicies);
        }

        return new Mesh(unifiedPointsList, updatedFacesList);
    }
}
