/*
 * Converts the shell entities of a graphic view into SharpGL polygons for the scene control. For
 * each entity, Create copies the mesh vertices as float vertices, gets triangle indices for the
 * mesh faces from the injected IMeshGeometry3DService, groups them three at a time into faces, and
 * sets a diffuse material from the entity color, which is light gray when the color follows its
 * layer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Assets;
using SharpGL.SceneGraph.Primitives;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Utils;
using Index = SharpGL.SceneGraph.Index;

namespace Prisarix.Graphic.UI.UI;

[Component]
public class OpenGlPolygonFactory : IOpenGlPolygonFactory
{
    private readonly IMeshGeometry3DService _meshGeometry3DService;

    public OpenGlPolygonFactory(IMeshGeometry3DService meshGeometry3DService)
    {
        // Fails at construction rather than on the first Create call.
        Guard.ThrowIf.Argument.IsNull(meshGeometry3DService);
        _meshGeometry3DService = meshGeometry3DService;
    }

    public List<Polygon> Create(IGraphicView graphicView)
    {
        Guard.ThrowIf.Argument.IsNull(graphicView);
        var polys = new List<Polygon>();
        // The typed foreach casts each entity to IShellEntity, so any other entity type throws
        // InvalidCastException.
        foreach (IShellEntity entity in graphicView.Entities)
        {
            var poly = new Polygon();
            Guard.ThrowIf.Argument.IsNull(entity);
            var vertexData = GetVertexData(entity);
            // The vertex array keeps the mesh order, so these indices line up with poly.Vertices.
            var triangleIndices = _meshGeometry3DService.CreateIndices(entity.Mesh.Faces);
            poly.Vertices = vertexData.ToList();
            poly.Faces = GetFaces(triangleIndices);

            var material = new Material() { Diffuse = GetMaterialColor(entity) };
            poly.Material = material;
            poly.Validate(true);
            polys.Add(poly);
        }
        return polys;
    }

    private Vertex[] GetVertexData(IShellEntity entity)
    {
        var vertices = entity.Mesh.Verticies;
        var result = new Vertex[vertices.Count];
        for (var i = 0; i < vertices.Count; i++)
        {
            var nsPoint = vertices[i];
            // Each coordinate is narrowed to float for SharpGL.
            result[i] = new Vertex((float)nsPoint.X, (float)nsPoint.Y, (float)nsPoint.Z);
        }
        return result;
    }

    private List<Face> GetFaces(IReadOnlyList<int> triangleIndices)
    {
        var result = new List<Face>();
        // Consecutive triples form one triangle: indices [0,1,2,2,1,3] give faces (0,1,2) and
        // (2,1,3).
        for (var i = 0; i < triangleIndices.Count; i += 3)
        {
            var face = new Face
            {
                Indices = new List<Index>
                {
                    new Index(triangleIndices[i]),
                    new Index(triangleIndices[i + 1]),
                    new Index(triangleIndices[i + 2]),
                }
            };
            result.Add(face);
        }

        return result;
    }

    public Color GetMaterialColor(IShellEntity entity)
    {
        if (entity != null)
        { 
            // Create has already checked entity for null, so the light-gray fallback below only
            // serves other callers of this public method.
            return GetBrush(entity.Color);
        }

        return LightGray();
    }

    private static Color GetBrush(EntityColor color)
    {
        Guard.ThrowIf.Argument.IsNull(color);

        if (color.IsByLayer)
            return LightGray();

        // Rgba is passed to Color.FromArgb(int), which reads it as a packed ARGB value.
        return Color.FromArgb(color.Rgba);
    }

    private static Color LightGray()
    {
        return Color.LightGray;
    }
}
