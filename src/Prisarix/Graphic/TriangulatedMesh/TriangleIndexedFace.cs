/*
 * Holds the three vertex indices of one triangle and compares triangles as unordered index sets,
 * so (4,7,9) and (9,4,7) count as the same face. SameFace rejects early when the index sums
 * differ, then requires each index of this face to occur in the other.
 */
namespace Prisarix.Graphic.TriangulatedMesh;

public sealed class TriangleIndexedFace
{
    public TriangleIndexedFace(int firstIndex, int secondIndex, int thirdIndex)
    {
        FirstIndex = firstIndex;
        SecondIndex = secondIndex;
        ThirdIndex = thirdIndex;
    }

    public int FirstIndex { get; }
    public int SecondIndex { get; }
    public int ThirdIndex { get; }

    public bool SameFace(TriangleIndexedFace otherFace)
    {
        // Equal sums alone do not prove a match: (1,2,6) and (1,3,5) both sum to 9 and then fail
        // at the membership checks.
        if (Sum() != otherFace.Sum())
        {
            return false;
        }

        if (!otherFace.ContainIndex(FirstIndex))
        {
            return false;
        }

        if (!otherFace.ContainIndex(SecondIndex))
        {
            return false;
        }

        if (!otherFace.ContainIndex(ThirdIndex))
        {
            return false;
        }

        return true;
    }

    private bool ContainIndex(int index)
    {
        if (index == FirstIndex)
        {
            return true;
        }

        if (index == SecondIndex)
        {
            return true;
        }

        if (index == ThirdIndex)
        {
            return true;
        }

        return false;
    }

    private int Sum()
    {
        return FirstIndex + SecondIndex + ThirdIndex;
    }
}
