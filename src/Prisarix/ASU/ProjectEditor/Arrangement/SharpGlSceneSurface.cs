/*
 * Adapts a SharpGL look-at camera and scene to the arrangement editor's camera and highlight
 * interfaces. Reading View builds a SceneView from the camera's position, target and up vertices.
 * Setting View writes all three back as single-precision vertices, then sets the scene's Render
 * flag so the new camera is drawn. Highlight fetches the currently drawn polygons on each call and
 * hands them, with the entity ids, to one SceneHighlight kept for the surface's lifetime.
 * TakesClickAt returns false for every point, so the surface claims no clicks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows;
using System.Windows.Media.Media3D;
using Prisarix.Graphic.UI.UI.SharpGlControl;
using SharpGL.SceneGraph.Cameras;
using SharpGL.SceneGraph.Primitives;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Холст обзора на основе SharpGL и подсветка на нём объектов сцены.</summary>
    public sealed class SharpGlSceneSurface : ISceneSurface
    {
        private readonly SharpGlScene _scene;
        private readonly LookAtCamera _camera;
        /// <summary>
        /// This is a callback rather than a stored list, so each Highlight call works on whatever
        /// polygons are drawn at that moment.
        /// </summary>
        private readonly Func<IReadOnlyList<Polygon>?> _drawn;
        /// <summary>
        /// Created with the surface and reused by every Highlight call.
        /// </summary>
        private readonly SceneHighlight _highlight = new();

        /// <summary>Холст обзора на SharpGL.</summary>
        /// <param name="surface">Элемент, на котором показана сцена.</param>
        /// <param name="scene">Сцена: перерисовывается при смене камеры.</param>
        /// <param name="camera">Камера, которую расстановка двигает мышью.</param>
        /// <param name="drawn">Нарисованные объекты сцены.</param>
        public SharpGlSceneSurface(FrameworkElement surface, SharpGlScene scene, LookAtCamera camera, Func<IReadOnlyList<Polygon>?> drawn)
        {
            // All four guards run before any field is assigned, so a null argument throws before
            // anything is stored.
            Guard.ThrowIf.Argument.IsNull(surface, nameof(surface));
            Guard.ThrowIf.Argument.IsNull(scene, nameof(scene));
            Guard.ThrowIf.Argument.IsNull(camera, nameof(camera));
            Guard.ThrowIf.Argument.IsNull(drawn, nameof(drawn));

            Surface = surface;
            _scene = scene;
            _camera = camera;
            _drawn = drawn;
        }

        /// <inheritdoc />
        public FrameworkElement Surface { get; }

        /// <inheritdoc />
        public double FieldOfView => _camera.FieldOfView;

        /// <inheritdoc />
        public SceneView View
        {
            get => new(PointOf(_camera.Position), PointOf(_camera.Target), new Vector3D(_camera.UpVector.X, _camera.UpVector.Y, _camera.UpVector.Z));
            set
            {
                // VertexOf narrows each double to float, so a View read back after this setter can
                // differ slightly from the value assigned.
                _camera.Position = VertexOf(value.Position.X, value.Position.Y, value.Position.Z);
                _camera.Target = VertexOf(value.Target.X, value.Target.Y, value.Target.Z);
                _camera.UpVector = VertexOf(value.Up.X, value.Up.Y, value.Up.Z);
                // Set only after all three vectors are written, so the redraw sees the complete
                // new camera.
                _scene.Render = true;
            }
        }

        /// <inheritdoc />
        public void Highlight(ImmutableArray<int> entities) => _highlight.Show(_drawn() ?? Array.Empty<Polygon>(), _scene, entities);

        /// <inheritdoc />
        public bool TakesClickAt(Point e) => false;

        /// <summary>
        /// Float coordinates widen to double without loss, so reading View adds no error of its
        /// own.
        /// </summary>
        private static Point3D PointOf(SharpGL.SceneGraph.Vertex vertex) => new(vertex.X, vertex.Y, vertex.Z);

        private static SharpGL.SceneGraph.Vertex VertexOf(double x, double y, double z) => new((float)x, (float)y, (float)z);
    }
}
