/*
 * Merges equal vertices and rewrites a flat triangle index list against the merged vertices,
 * dropping triangles that collapse or repeat. Normalize runs once, on the first read of either
 * property, and fills both cached lists. Vertex equality and rounding come from
 * Point3DEqualityComparer, and each group of equal vertices is represented by the rounded form of
 * its first member. Faces are then remapped through the old-to-new index map and deduplicated as
 * unordered index sets, bucketed by their smallest index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.TriangulatedMesh;

public sealed class TriangulatedMeshNormalizer
{
    public TriangulatedMeshNormalizer(
        IReadOnlyList<Point3d> vertices,
        IReadOnlyList<int> faces)
    {
        Guard.ThrowIf.Argument.IsNull(vertices);
        Guard.ThrowIf.Argument.IsNull(faces);

        _vertices = vertices;
        _faces = faces;
    }

    public IReadOnlyList<Point3d> NormalizedVerticies
    {
        get
        {
            if (_normalizedVertices == null)
            {
                Normalize();
            }

            return _normalizedVertices!;
        }
    }

    public IReadOnlyList<int> NormalizedFaces
    {
        get
        {
            if (_normalizedFaces == null)
            {
                Normalize();
            }

            return _normalizedFaces!;
        }
    }

    private void Normalize()
    {
        _normalizedVertices = new List<Point3d>(_vertices.Count)
        {
            Capacity = _vertices.Count
        };

        _normalizedFaces = new List<int>(_faces.Count)
        {
            Capacity = _faces.Count
        };

        var equal3dPointsCompare = new Point3DEqualityComparer();
        var allVerticesIndexes = new Dictionary<Point3d, int>(equal3dPointsCompare);
        var oldNewVerticesIndexesMap = new Dictionary<int, int>();

        // Example: vertices A, B, A2 where A2 equals A give the output round(A), round(B) and the
        // map 0 to 0, 1 to 1, 2 to 0.
        for (var i = 0; i < _vertices.Count; i++)
        {
            var vertex = _vertices[i];
            // The lookup compares the raw vertex with the stored rounded keys through the
            // comparer.
            if (allVerticesIndexes.TryGetValue(vertex, out var existVertexIndex))
            {
                oldNewVerticesIndexesMap.Add(i, existVertexIndex);
            }
            else
            {
                var roundVertex = equal3dPointsCompare.Round(vertex);
                allVerticesIndexes.Add(roundVertex, _normalizedVertices.Count);
                oldNewVerticesIndexesMap.Add(i, _normalizedVertices.Count);
                _normalizedVertices.Add(roundVertex);
            }
        }

        var allIndexedFaces = new Dictionary<int, List<TriangleIndexedFace>>();
        for (var i = 0; i < _faces.Count; i += 3)
        {
            var firstIndex = _faces[i];
            var secondIndex = _faces[i + 1];
            var thirdIndex = _faces[i + 2];

            // get new Indexes in Vertices List
            var fN = oldNewVerticesIndexesMap[firstIndex];
            // A face index outside the original vertex range has no map entry, so the dictionary
            // lookup throws.
            var sN = oldNewVerticesIndexesMap[secondIndex];
            var tN = oldNewVerticesIndexesMap[thirdIndex];

            // ignore face on line
            if (fN == sN || fN == tN || sN == tN)
            {
                // Such a triangle had two corners merged into one vertex, for example old (4,7,9)
                // with 7 and 9 both mapped to 3.
                continue;
            }

            var addedFace = new TriangleIndexedFace(fN, sN, tN);
            var mixIndex = Math.Min(Math.Min(fN, sN), tN);

            var indexedFaces = allIndexedFaces.GetOrAdd(mixIndex, () => new List<TriangleIndexedFace>());
            Guard.ThrowIf.Variable.IsNull(indexedFaces);
            var sameFaceExist = indexedFaces.Any(existFace => existFace.SameFace(addedFace));

            if (sameFaceExist)
            {
                // The first kept winding wins: after (1,2,3), a later (3,2,1) is dropped as well,
                // because corner order is ignored.
                continue;
            }

            indexedFaces.Add(addedFace);

            _normalizedFaces.Add(fN);
            _normalizedFaces.Add(sN);
            _normalizedFaces.Add(tN);
        }
    }

    private readonly IReadOnlyList<Point3d> _vertices;
    private readonly IReadOnlyList<int> _faces;

    private List<Point3d>? _normalizedVertices;
    private List<int>? _normalizedFaces;
}
