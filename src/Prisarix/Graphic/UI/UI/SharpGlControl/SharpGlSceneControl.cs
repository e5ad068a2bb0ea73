using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Cameras;
using SharpGL.SceneGraph.Primitives;

namespace Prisarix.Graphic.UI.UI.SharpGlControl;

/// <summary>
/// Shows a <see cref="SharpGlScene"/> of polygons; the camera looks at their middle from a
/// distance that takes them all in.
/// </summary>
public class SharpGlSceneControl : UserControl
{
    private List<Polygon> _polygons = new();

    /// <summary>
    /// The scene the control shows.
    /// </summary>
    public SharpGlScene Scene { get; } = new();

    /// <summary>
    /// The polygons of the scene. Setting them places the camera anew and asks for a redraw.
    /// </summary>
    public List<Polygon> Polygons
    {
        get => _polygons;
        set
        {
            _polygons = value ?? new List<Polygon>();
            CameraPositionChange();
        }
    }

    /// <summary>
    /// Points the camera at the middle of the polygons, from the direction it looks now, far
    /// enough for their bounds to fit the field of view, and asks for a redraw.
    /// </summary>
    public void CameraPositionChange()
    {
        var vertices = _polygons.Where(p => p?.Vertices != null).SelectMany(p => p.Vertices).ToList();
        if (vertices.Count > 0 && Scene.CurrentCamera is LookAtCamera camera)
        {
            float minX = vertices.Min(v => v.X), maxX = vertices.Max(v => v.X);
            float minY = vertices.Min(v => v.Y), maxY = vertices.Max(v => v.Y);
            float minZ = vertices.Min(v => v.Z), maxZ = vertices.Max(v => v.Z);
            var target = new Vertex((minX + maxX) / 2, (minY + maxY) / 2, (minZ + maxZ) / 2);
            double dx = maxX - minX, dy = maxY - minY, dz = maxZ - minZ;
            double radius = Math.Max(Math.Sqrt(dx * dx + dy * dy + dz * dz) / 2, 1e-3);
            double distance = radius / Math.Sin(camera.FieldOfView * Math.PI / 360);

            // The camera keeps its viewing direction; a camera sitting on its target looks from (-1, -1, -1).
            double ex = camera.Position.X - camera.Target.X, ey = camera.Position.Y - camera.Target.Y, ez = camera.Position.Z - camera.Target.Z;
            double length = Math.Sqrt(ex * ex + ey * ey + ez * ez);
            if (length < 1e-9)
            {
                ex = ey = ez = -1;
                length = Math.Sqrt(3);
            }
            double scale = distance / length;
            camera.Target = target;
            camera.Position = new Vertex((float)(target.X + ex * scale), (float)(target.Y + ey * scale), (float)(target.Z + ez * scale));
        }
        Scene.Render = true;
    }
}
