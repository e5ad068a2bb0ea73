/*
 * Converts a shell entity's mesh into an IFC face-based surface model. Each mesh face is rotated
 * and moved into view-part coordinates. Near-duplicate vertices are merged, and faces left with
 * fewer than three points are dropped. The model is committed periodically while faces are built
 * and once more at the end.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.ViewParts;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories;

internal sealed class ShellEntityIfcFactory : ICwEntityIfcFactory
{
    /// <summary>
    /// Vertices closer than this after transformation count as one point.
    /// </summary>
    private const double MinPossiblePointDistance = 0.25;
    private const int MaxPointsCountPerCommit     = 1000;

    public ReadOnlyCollection<IIfcRepresentationItem> GenerateIfcView(IShellEntity shellEntity, GraphicsViewPart viewPart, IIfcModelDecorator model)
    {
        Matrix3D rotationMatrix = Matrix3DFactory.CreateRotationMatrix(viewPart.AlphaRot, viewPart.BetaRot, viewPart.GammaRot);
        List<IIfcFace> faces = [];
        // The face list is flat: a vertex count followed by that many vertex indices. For example
        // [3, 0, 1, 2, 4, ...] is a triangle on vertices 0, 1 and 2, and the next face starts at
        // the 4.
        IReadOnlyList<int> shellFaces = shellEntity.Mesh.Faces;
        var commitCount = 1;
        for (var i = 0; i < shellFaces.Count; i++)
        {
            var vertColllCount = shellFaces[i];
            List<Prisarix.Utils.Point3d.Point3d> vertexCollection = [];
            for (var i1 = 1; i1 <= vertColllCount; i1++)
                vertexCollection.Add(shellEntity.Mesh.Verticies[shellFaces[i + i1]]);

            // Moves i onto the last index of this face, so the loop increment lands on the next
            // face's count.
            i += vertColllCount;
            vertexCollection = vertexCollection.Select(p => rotationMatrix * p + viewPart.Center).Distinct((p1, p2) => (p1 - p2).Length() <= MinPossiblePointDistance).ToList();
            if (vertexCollection.Count < 3) continue;
            IIfcFace face = model.InstanceFactory.Face();
            IIfcFaceBound faceBound = model.InstanceFactory.FaceBound();
            face.Bounds.Add(faceBound);
            IIfcPolyLoop loop = model.InstanceFactory.PolyLoop();
            faceBound.Bound = loop;
            vertexCollection.ForEach(p => loop.Polygon.Add(model.CreatePoint(p)));
            faces.Add(face);
            // i is a position in the flat face list. A commit happens once it passes 1000, then
            // 2000, and so on.
            if (i <= commitCount * MaxPointsCountPerCommit) continue;
            model.Commit();
            commitCount++;
        }

        model.Commit();
        // When every face was degenerate, an empty collection is returned and no surface model is
        // created.
        if (faces.Count < 1) return new List<IIfcRepresentationItem>().AsReadOnly();
        IIfcConnectedFaceSet cFaceSet = model.InstanceFactory.ConnectedFaceSet();
        cFaceSet.CfsFaces.AddRange(faces);
        IIfcFaceBasedSurfaceModel surfaceModel = model.InstanceFactory.FaceBasedSurfaceModel();
        surfaceModel.FbsmFaces.Add(cFaceSet);
        return new List<IIfcRepresentationItem> { surfaceModel }.AsReadOnly();
    }
}
