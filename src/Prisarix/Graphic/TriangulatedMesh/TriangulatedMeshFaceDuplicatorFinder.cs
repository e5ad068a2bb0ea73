/*
 * Finds faces that repeat an earlier face in a flat list of four-int records, where the three ints
 * after each record's first element are vertex indices. The scan runs once, on the first read of
 * DuplicateFaces, and its result is cached. Faces are bucketed by their smallest index, so each
 * new face is compared only with faces that could match it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;

namespace Prisarix.Graphic.TriangulatedMesh;

public sealed class TriangulatedMeshFaceDuplicatorFinder
{
    public TriangulatedMeshFaceDuplicatorFinder(IReadOnlyList<int> faces)
    {
        Guard.ThrowIf.Argument.IsNull(faces);
        _faces = faces;
    }

    public IReadOnlyList<int> DuplicateFaces
    {
        get
        {
            if (_normalizedFaces == null)
            {
                FindDuplicates();
            }

            return _normalizedFaces ?? new List<int>();
        }
    }

    private void FindDuplicates()
    {
        _normalizedFaces = new List<int>(_faces.Count)
        {
            Capacity = _faces.Count
        };

        var allIndexedFaces = new Dictionary<int, List<TriangleIndexedFace>>();
        // A trailing record shorter than four ints makes the index reads run past the end of the
        // list.
        for (var i = 0; i < _faces.Count; i += 4)
        {
            var firstIndex = _faces[i + 1];
            var secondIndex = _faces[i + 2];
            var thirdIndex = _faces[i + 3];

            var addedFace = new TriangleIndexedFace(firstIndex, secondIndex, thirdIndex);
            // Any reordering of the same three indices keeps the same minimum, so (5,2,9) and
            // (9,5,2) both land in bucket 2.
            var mixIndex = Math.Min(Math.Min(firstIndex, secondIndex), thirdIndex);

            var indexedFaces = allIndexedFaces.GetOrAdd(mixIndex, () => new List<TriangleIndexedFace>());
            Guard.ThrowIf.Variable.IsNull(indexedFaces);
            var sameFaceExist = indexedFaces.Any(existFace => existFace.SameFace(addedFace));

            // Only repeats are emitted, each as 3 followed by its indices. A face seen three times
            // appears twice, and its first occurrence never appears.
            if (sameFaceExist)
            {
                _normalizedFaces.Add(3);
                _normalizedFaces.Add(firstIndex);
                _normalizedFaces.Add(secondIndex);
                _normalizedFaces.Add(thirdIndex);
            }

            indexedFaces.Add(addedFace);
        }
    }

    private readonly IReadOnlyList<int> _faces;
    private List<int>? _normalizedFaces;
}
