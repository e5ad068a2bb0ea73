/*
 * Treats two vertex-index faces as equal when one is a cyclic rotation of the other, so [0,1,2]
 * matches [1,2,0] and [2,0,1] but not the reversed [2,1,0].
 */
using System.Collections.Generic;

namespace Prisarix.Graphic.EntityGraphics;

internal sealed class FaceComparer : IEqualityComparer<IReadOnlyList<int>>
{
    public bool Equals(IReadOnlyList<int> first, IReadOnlyList<int> second)
    {
        if (first == second)
        {
            return true;
        }

        if (first == null)
        {
            return false;
        }

        if (second == null)
        {
            return false;
        }

        if (first.Count != second.Count)
        {
            return false;
        }

        // Tries every start offset into second; two distinct empty faces never enter the loop and
        // compare unequal.
        for (int i = 0; i < first.Count; i++)
        {
            if (IsIndicesEquals(first, second, i))
            {
                return true;
            }
        }

        return false;
    }

    private bool IsIndicesEquals(IReadOnlyList<int> first, IReadOnlyList<int> second, int shift)
    {
        for (int i = 0; i < first.Count; i++)
        {
            int j = (i + shift) % second.Count;
            if (first[i] != second[j])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Sums the indices so that every rotation of a face gets the same hash, which the
    /// rotation-based Equals needs.
    /// </summary>
    public int GetHashCode(IReadOnlyList<int> face)
    {
        Guard.ThrowIf.Argument.IsNull(face);

        var result = 0;
        foreach (int i in face)
        {
            result += i;
        }

        return result;
    }
}
