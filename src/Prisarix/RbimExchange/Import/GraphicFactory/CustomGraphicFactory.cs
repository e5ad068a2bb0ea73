/*
 * Converts mesh shells into tessellated geometry. It composes one rotation for the whole graphic.
 * Then, for each shell, it creates a material named after the shell index, reads the shell's flat
 * face list, and splits faces with more than three points into fan triangles. Every point is
 * rotated and offset by Center before it is added to the shared shape builder. For each shell, the
 * builder is opened, filled, closed and built in that order, and its objects are appended to one
 * result list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Guard.ThrowIf;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RbimExchange.Import.GraphicFactory
{
    /// <summary>
    /// Реализует фабрику для создания произвольного объекта
    /// </summary>
    [GraphicFactoryAttribute(typeof(EBimCustomGraphic))]
    public sealed class CustomGraphicFactory : GraphicFactory<EBimCustomGraphic>
    {
        /// <inheritdoc />
        public override IReadOnlyList<IGeometryObject> Create(EBimCustomGraphic customGraphic,
                                                              IRevitDocument document, string materialName)
        {
            Argument.IsNull(customGraphic, nameof(customGraphic));
            Argument.IsNull(document, nameof(document));
            Argument.IsNull(materialName, nameof(materialName));

            ITessellatedFaceFactory faceFactory = document.GeometryFactory.TessellatedFaceFactory;
            ITessellatedShapeBuilder shapeBuilder = document.GeometryFactory.TessellatedShapeBuilder;
            IGeometryObjectFactory geometryObjectFactory = document.GeometryFactory.GeometryObjectFactory;
            ITransformFactory transformFactory = document.GeometryFactory.TransformFactory;
            // Rotations compose in call order. They turn points about the origin, and Center is
            // added after rotating.
            ITransform objectTransform =
                transformFactory.CreateRotationAtPoint(Vector3D.ZAxis, customGraphic.RotationAngles.ZAxisRotationAngle,
                                                       Position3D.Zero);
            objectTransform =
                objectTransform.Multiply(transformFactory.CreateRotationAtPoint(Vector3D.YAxis,
                                                                                -customGraphic.RotationAngles
                                                                                              .YAxisRotationAngle,
                                                                                Position3D.Zero));
            objectTransform =
                objectTransform.Multiply(transformFactory.CreateRotationAtPoint(Vector3D.ZAxis,
                                                                                -customGraphic.RotationAngles
                                                                                              .XAxisRotationAngle,
                                                                                Position3D.Zero));
            // The results of all shells are collected in order, one batch per shell.
            var result = new List<IGeometryObject>();
            for (int shellIndex = 0; shellIndex < customGraphic.ShellEntities.Count; shellIndex++)
            {
                ShellEntity shell = customGraphic.ShellEntities[shellIndex];
                // Each shell gets its own material with the index as a suffix. For example,
                // materialName "Wall" and shell 2 give "Wall_2".
                IRevitMaterial material = CreateMaterial(shell.Color, document, $"{materialName}_{shellIndex}");
                // The same builder is reused for every shell. Each shell opens its own face set
                // here and closes and builds it below before its objects are read.
                shapeBuilder.OpenConnectedFaceSet(true);
                // Faces is a flat list in which each face is a vertex count followed by that many
                // vertex indices. For example, [3,0,1,2, 4,2,3,4,5] is a triangle (0,1,2) followed
                // by a quad (2,3,4,5).
                IReadOnlyList<int> faceVertices = shell.Mesh.Faces;
                for (int i = 0; i < faceVertices.Count; i++)
                {
                    // i always points at a count entry when this line runs.
                    int verticesCount = faceVertices[i];
                    var facePoints = new List<Position3D>();
                    for (int j = 1; j <= verticesCount; j++)
                    {
                        // Entries i+1 through i+count are indices into Vertices.
                        facePoints.Add(shell.Mesh.Vertices[faceVertices[i + j]]);
                    }

                    // This jumps past the face's indices, and the loop's i++ then lands on the
                    // next count. In the example above, i goes 0 → 3 → 4.
                    i += verticesCount;
                    // Faces with fewer than three vertices are skipped. Their indices have already
                    // been consumed, so reading stays aligned.
                    if (facePoints.Count < 3)
                    {
                        continue;
                    }
                    if (facePoints.Count > 3)
                    {
                        // A polygon with n points is split into n − 2 triangles before it is
                        // added.
                        IEnumerable<List<Position3D>> triangles = Triangulate(facePoints);
                        foreach (List<Position3D> triangle in triangles)
                        {
                            // Each point is rotated about the origin, then moved by Center, then
                            // converted to the point type that the face factory takes.
                            ITessellatedFace face = faceFactory.Create(triangle.Select(p =>
                                                                           (objectTransform.OfPosition(p) + customGraphic.Center).ToPoint())
                                                                       .ToList(), material.Id);
                            shapeBuilder.AddFace(face);
                        }
                    }
                    else
                    {
                        ITessellatedFace face = faceFactory.Create(facePoints.Select(p =>
                                                  (objectTransform.OfPosition(p) + customGraphic.Center).ToPoint()).ToList(),
                                                                   material.Id);
                        shapeBuilder.AddFace(face);
                    }
                }
                shapeBuilder.CloseConnectedFaceSet();
                // Build must follow CloseConnectedFaceSet; only then are this shell's objects read
                // out.
                shapeBuilder.Build();
                result.AddRange(shapeBuilder.GetGeometricalObjects(geometryObjectFactory));
            }
            return result;
        }

        /// <summary>
        /// Fan triangulation from the first vertex gives n − 2 triangles. For example, a pentagon
        /// gives (0,1,2), (0,2,3) and (0,3,4). Three points give a single triangle, and fewer than
        /// three give none.
        /// </summary>
        private static IEnumerable<List<Position3D>> Triangulate(IReadOnlyList<Position3D> face)
        {
            var triangles = new List<List<Position3D>>();
            for (int i = 1; i < face.Count - 1; i++)
            {
                triangles.Add(new List<Position3D> {face[0], face[i], face[i + 1]});
            }
            return triangles;
        }
    }
}
