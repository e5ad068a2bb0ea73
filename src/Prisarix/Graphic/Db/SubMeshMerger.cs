/*
 * Groups the shell entities of a graphic view by color and, when two or more share a color, merges
 * each group into one shell entity. IsMergeNeeded builds and caches the grouping on its first
 * call. GetMergedMesh calls it and throws if no color repeats. Face lists are read as runs of a
 * vertex count followed by that many vertex indices. Counts are copied unchanged, while indices
 * are offset by the vertices of the earlier shells in the group.
 */
using System;
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Db;

public sealed class SubMeshMerger
{
    private readonly IGraphicView _graphicView;

    /// <summary>
    /// Cache of the grouping, null until the first IsMergeNeeded call; the view's entities are read
    /// only once, so later changes are not picked up.
    /// </summary>
    private Dictionary<EntityColor, List<IShellEntity>> _entitiesByColor;
    private bool _isMergedNeeded;

    public SubMeshMerger(IGraphicView graphicView)
    {
        Guard.ThrowIf.Argument.IsNull(graphicView, nameof(graphicView));
        _graphicView = graphicView;
    }

    public IGraphicView GetMergedMesh()
    {
        if (!IsMergeNeeded())
            throw new Exception("Merge not needed!");

        var entities = new List<IShellEntity>();
        // Every color becomes one entity, including colors with a single entity, so the result has
        // one entity per distinct color.
        foreach (var pair in _entitiesByColor)
        {
            var mergedData = MergeVertexAndIndexes(pair.Value);
            entities.Add(new ShellEntity(SharedVerticesMeshFactory.ToSharedVerticesMesh(mergedData.AllVertex, mergedData.AllFaces), pair.Key));
        }

        return new GraphicView(entities);
    }

    public bool IsMergeNeeded()
    {
        // Later calls return the cached answer without regrouping.
        if (_entitiesByColor is not null)
            return _isMergedNeeded;

        _entitiesByColor = new Dictionary<EntityColor, List<IShellEntity>>();
        _isMergedNeeded = false;
        foreach (IShellEntity entity in _graphicView.Entities)
            if (_entitiesByColor.ContainsKey(entity.Color))
            {
                _entitiesByColor[entity.Color].Add(entity);
                // A second entity with the same color is what makes a merge needed.
                _isMergedNeeded = true;
            }
            else
            {
                _entitiesByColor.Add(entity.Color, new List<IShellEntity>());
                _entitiesByColor[entity.Color].Add(entity);
            }

        return _isMergedNeeded;
    }

    private MergedData MergeVertexAndIndexes(IReadOnlyList<IShellEntity> shellStore)
    {
        var shift = 0;
        //Counter of faces in the shell
        var faceIdCounter = 0;
        var mergedFaces = new List<int>();
        var mergedVertices = new List<Point3d>();

        foreach (IShellEntity shell in shellStore)
        {
            for (var faceIdx = 0; faceIdx < shell.Mesh.Faces.Count; faceIdx++)
                if (faceIdx == faceIdCounter)
                {
                    faceIdCounter += shell.Mesh.Faces[faceIdx] + 1;
                    mergedFaces.Add(shell.Mesh.Faces[faceIdx]);
                }
                else
                {
                    mergedFaces.Add(shell.Mesh.Faces[faceIdx] + shift);
                }

            //Adding all verticies
            mergedVertices.AddRange(shell.Mesh.Verticies);

            // The shift grows only after this shell's indices are written, so they are offset by
            // earlier shells only.
            shift += shell.Mesh.Verticies.Count;
            // Reset because each shell's face list starts with a count at index 0.
            faceIdCounter = 0;
        }

        return new MergedData
        {
            AllFaces = mergedFaces,
            AllVertex = mergedVertices
        };
    }


    /// <summary>
    /// Merged vertex list and face list of one color group, passed to SharedVerticesMeshFactory.
    /// </summary>
    private struct MergedData
    {
        public IReadOnlyList<Point3d> AllVertex;
        public IReadOnlyList<int> AllFaces;
    }
}
