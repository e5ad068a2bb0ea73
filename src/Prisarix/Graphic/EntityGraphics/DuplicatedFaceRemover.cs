/*
 * Drops repeated faces from a flat list where each face is its vertex count followed by that many
 * indices; faces that FaceComparer treats as equal (rotations) keep only their first occurrence,
 * in the same count-prefixed form.
 */
using System.Collections.Generic;

namespace Prisarix.Graphic.EntityGraphics;

internal static class DuplicatedFaceRemover
{
    public static List<int> RemoveDuplicatedFaces(IReadOnlyList<int> planeFaces)
    {
        HashSet<IReadOnlyList<int>> faces = new(new FaceComparer());
        List<int> result = new();

        foreach (IReadOnlyList<int> face in FaceIterator(planeFaces))
        {
            if (faces.Add(face))
            {
                result.Add(face.Count);
                result.AddRange(face);
            }
        }

        return result;
    }

    private static IEnumerable<IReadOnlyList<int>> FaceIterator(this IReadOnlyList<int> planeFaces)
    {
        int index = 0;
        while (index < planeFaces.Count)
        {
            List<int> result = new(planeFaces[index]);
            int currentMaxIndex = index + 1;
            for (int curindex = index + 1; curindex < currentMaxIndex + planeFaces[index]; curindex++)
            {
                result.Add(planeFaces[curindex]);
            }

            yield return result;
            // Skips the count and its indices: for [3,0,1,2,3,1,2,0] the second face starts at
            // index 4, and it is dropped as a rotation of the first.
            index += planeFaces[index] + 1;
        }
    }
}
