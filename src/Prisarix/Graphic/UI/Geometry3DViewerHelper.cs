/*
 * Provides the shared materials, view-cube texture, effects manager and pan binding used by the 3D
 * viewer, and derives the overlay geometry from a viewer's graphic bounds. GetGridSize and
 * GetGridHeight turn the bounding box into two scene extents. The wall and floor rectangles, the
 * axis cylinders and cones, the arrowhead length and the shaft diameter are all fractions of those
 * two extents, so every overlay scales together with the model. The static constructor builds the
 * shared resources once, and every viewer reuses the same instances.
 */
using System;
using System.IO;
using HelixToolkit.SharpDX.Core;
using HelixToolkit.Wpf.SharpDX;
using JetBrains.Annotations;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using SharpDX;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using Prisarix.Common.Guard;
using Color4 = SharpDX.Color4;
using Material = HelixToolkit.Wpf.SharpDX.Material;
using DiffuseMaterial = HelixToolkit.Wpf.SharpDX.DiffuseMaterial;
using PhongMaterials = HelixToolkit.Wpf.SharpDX.PhongMaterials;

namespace Prisarix.Graphic.UI
{
    /// <summary>
    /// Class helper for graphic ui.
    /// </summary>
    public static class Geometry3DViewerHelper
    {
        /// <summary>
        /// DefaultViewerSize applies when there is no view or the bounding box is invalid. Computed
        /// sizes are scaled by 1.75 and then capped at 1e9.
        /// </summary>
        private const double DefaultViewerSize = 10.0;
        private const double ViewerSizeScaleFactor = 1.75;
        private const double MaxViewerSize = 1.0e+9;

        /// <summary>
        /// The figure material.
        /// </summary>
        [NotNull]
        public static readonly Material FigureMaterial = PhongMaterials.Gray ?? throw new NullReferenceException();

        /// <summary>
        /// The X axis material.
        /// </summary>
        [NotNull]
        public static readonly Material AxisXMaterial = PhongMaterials.Red ?? throw new NullReferenceException();

        /// <summary>
        /// The Y axis material.
        /// </summary>
        [NotNull]
        public static readonly Material AxisYMaterial = PhongMaterials.Green ?? throw new NullReferenceException();

        /// <summary>
        /// The Z axis material.
        /// </summary>
        [NotNull]
        public static readonly Material AxisZMaterial = PhongMaterials.Blue ?? throw new NullReferenceException();

        static Geometry3DViewerHelper()
        {
            // Green floor and blue wall, each with alpha 0.1, so they stay translucent over the
            // model.
            FloorMaterial = new DiffuseMaterial { DiffuseColor = new Color4(0.0f, 0.4f, 0.0f, 0.1f) };
            WallMaterial = new DiffuseMaterial { DiffuseColor = new Color4(0.0f, 0.0f, 0.4f, 0.1f) };

            // The resource bitmap is written as BMP into memory for the texture. If the resource
            // is null, the stream stays empty.
            Bitmap bitmap = Properties.Resources.CubeTexture;
            MemoryStream ms = new MemoryStream();
            bitmap?.Save(ms, ImageFormat.Bmp);

            CustomViewCubeTexture = new TextureModel(ms);
            EffectsManager = new DefaultEffectsManager();

            // Maps a left click to the viewport pan command.
            PanLeftClickBinding = new MouseBinding(ViewportCommands.Pan, new MouseGesture(MouseAction.LeftClick));
        }

        public static EffectsManager EffectsManager { get; }

        public static MouseBinding PanLeftClickBinding { get; }

        public static Material FloorMaterial { get; }

        public static Material WallMaterial { get; }

        public static TextureModel CustomViewCubeTexture { get; }

        /// <summary>
        /// For each axis, adds the largest absolute coordinate to the extent, takes the largest of
        /// the three, multiplies by 1.75 and caps the result. For example, X from -2 to 4 gives 4 +
        /// 6 = 10, Y from 0 to 1 gives 2, and Z from 0 to 3 gives 6, so the result is 17.5.
        /// </summary>
        public static double GetGridSize([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            if (viewer.GraphicView is null) return DefaultViewerSize;

            BoundBox3d boundBox = viewer.GraphicView.BoundBox;
            if (boundBox.IsInvalid()) return DefaultViewerSize;

            double maxAbsX = Math.Max(Math.Abs(boundBox.Min.X), Math.Abs(boundBox.Max.X));
            double sizeX = boundBox.Max.X - boundBox.Min.X;
            double maxAbsY = Math.Max(Math.Abs(boundBox.Min.Y), Math.Abs(boundBox.Max.Y));
            double sizeY = boundBox.Max.Y - boundBox.Min.Y;
            double maxAbsZ = Math.Max(Math.Abs(boundBox.Min.Z), Math.Abs(boundBox.Max.Z));
            double sizeZ = boundBox.Max.Z - boundBox.Min.Z;

            return Math.Min(ViewerSizeScaleFactor * Math.Max(Math.Max(maxAbsX + sizeX, maxAbsY + sizeY), maxAbsZ + sizeZ), MaxViewerSize);
        }

        /// <summary>
        /// Applies the same formula to Z only; Z from 0 to 3 gives 6 × 1.75 = 10.5.
        /// </summary>
        public static double GetGridHeight([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            if (viewer.GraphicView is null) return DefaultViewerSize;

            BoundBox3d boundBox = viewer.GraphicView.BoundBox;
            if (boundBox.IsInvalid()) return DefaultViewerSize;

            double maxAbsZ = Math.Max(Math.Abs(boundBox.Min.Z), Math.Abs(boundBox.Max.Z));
            double sizeZ = boundBox.Max.Z - boundBox.Min.Z;

            return Math.Min(ViewerSizeScaleFactor * (maxAbsZ + sizeZ), MaxViewerSize);
        }

        /// <summary>
        /// Builds a rectangle in the XZ plane at y = 0, centred on the origin. With a size of 17.5
        /// and a height of 10.5, it spans x ±8.75 and z ±5.25. Outside editor mode it returns an
        /// empty collection.
        /// </summary>
        [NotNull]
        public static Point3DCollection GetWallPoints([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            Point3DCollection collection = new Point3DCollection();
            if (!viewer.IsEditor) return collection;

            double size = GetGridSize(viewer) / 2.0;
            double height = GetGridHeight(viewer) / 2.0;
            collection.Add(new Point3D(-size, 0, -height));
            collection.Add(new Point3D(size, 0, -height));
            collection.Add(new Point3D(size, 0, height));
            collection.Add(new Point3D(-size, 0, height));
            return collection;
        }

        /// <summary>
        /// Builds a square in the XY plane at z = 0 spanning ±size/2 on both axes; the grid height
        /// plays no part.
        /// </summary>
        [NotNull]
        public static Point3DCollection GetFloorPoints([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            Point3DCollection collection = new Point3DCollection();
            if (!viewer.IsEditor) return collection;

            double size = GetGridSize(viewer) / 2.0;
            double height = size;
            collection.Add(new Point3D(-size, -height, 0));
            collection.Add(new Point3D(size, -height, 0));
            collection.Add(new Point3D(size, height, 0));
            collection.Add(new Point3D(-size, height, 0));
            return collection;
        }

        /// <summary>
        /// Fans the four corners into two triangles, 0-1-2 and 0-2-3, in their listed order. Any
        /// other count, including the empty sets returned outside editor mode, gives null.
        /// </summary>
        [CanBeNull]
        public static HelixToolkit.SharpDX.Core.Geometry3D BuildRectangleGeometry([NotNull] Point3DCollection points)
        {
            Guard.ThrowIf.Argument.IsNull(points, nameof(points));

            if (points.Count == 4)
            {
                MeshBuilder builder = new MeshBuilder();
                Point3D p0 = points[0];
                Point3D p1 = points[1];
                Point3D p2 = points[2];
                Point3D p3 = points[3];
                builder.AddTriangle(
                    new Vector3((float)p0.X, (float)p0.Y, (float)p0.Z),
                    new Vector3((float)p1.X, (float)p1.Y, (float)p1.Z),
                    new Vector3((float)p2.X, (float)p2.Y, (float)p2.Z));

                builder.AddTriangle(
                    new Vector3((float)p0.X, (float)p0.Y, (float)p0.Z),
                    new Vector3((float)p2.X, (float)p2.Y, (float)p2.Z),
                    new Vector3((float)p3.X, (float)p3.Y, (float)p3.Z));
                return builder.ToMesh();
            }

            return null;
        }

        /// <summary>
        /// The half extents place the axis endpoints so that each axis runs from -max to +max.
        /// </summary>
        private static float GetMaxX([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            return (float)GetGridSize(viewer) / 2;
        }

        private static float GetMaxY([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            return (float)GetGridSize(viewer) / 2;
        }

        private static float GetMaxZ([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            return (float)GetGridHeight(viewer) / 2;
        }

        /// <summary>
        /// The arrowhead is 5% of the larger half extent, for example max(8.75, 5.25) × 0.05 =
        /// 0.4375.
        /// </summary>
        private static float GetArrowLength([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            return Math.Max((float)GetGridSize(viewer) / 2, (float)GetGridHeight(viewer) / 2) * 0.05f;
        }

        /// <summary>
        /// The shaft is 1/400 of the larger half extent, for example 8.75 / 400 = 0.021875. The
        /// cone base passed below is four times this value.
        /// </summary>
        private static float GetDiameter([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            float maxX = (float)GetGridSize(viewer) / 2;
            float maxZ = (float)GetGridHeight(viewer) / 2;
            return Math.Max(maxX, maxZ) / 400.0f;
        }

        /// <summary>
        /// Draws a capped 32-segment cylinder from -maxX to the start of the arrowhead, then a
        /// 10-segment cone from there to +maxX. Returns null when any of the inputs is NaN or
        /// infinite.
        /// </summary>
        [CanBeNull]
        public static HelixToolkit.SharpDX.Core.Geometry3D GetAxisXGeometry(IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            float maxX = GetMaxX(viewer);
            float diameter = GetDiameter(viewer);
            float length = GetArrowLength(viewer);
            
            if (float.IsFinite(maxX) && float.IsFinite(diameter) && float.IsFinite(length))
            {
                MeshBuilder builder = new MeshBuilder();
                builder.AddCylinder(new Vector3(-maxX, 0.0f, 0.0f), new Vector3(maxX - length, 0.0f, 0.0f), diameter, 32, true, true);
                builder.AddCone(new Vector3(maxX - length, 0.0f, 0.0f), new Vector3(maxX, 0.0f, 0.0f), diameter * 4, false, 10);
                return builder.ToMesh();
            }

            return null;
        }
        
        /// <summary>
        /// Same construction as the X axis, laid along Y and using the grid size.
        /// </summary>
        [CanBeNull]
        public static HelixToolkit.SharpDX.Core.Geometry3D GetAxisYGeometry([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            float maxY = GetMaxY(viewer);
            float diameter = GetDiameter(viewer);
            float length = GetArrowLength(viewer);
            
            if (float.IsFinite(maxY) && float.IsFinite(diameter) && float.IsFinite(length))
            {
                MeshBuilder builder = new MeshBuilder();
                builder.AddCylinder(new Vector3(0.0f, -maxY, 0.0f), new Vector3(0.0f, maxY - length, 0.0f), diameter, 32, true, true);
                builder.AddCone(new Vector3(0.0f, maxY - length, 0.0f), new Vector3(0.0f, maxY, 0.0f), diameter * 4, false, 10);
                return builder.ToMesh();
            }

            return null;
        }
        
        /// <summary>
        /// Same construction along Z, but its reach comes from the grid height, while the diameter
        /// and arrowhead still use the larger of the two extents.
        /// </summary>
        [CanBeNull]
        public static HelixToolkit.SharpDX.Core.Geometry3D GetAxisZGeometry([NotNull] IGeometry3DViewer viewer)
        {
            Guard.ThrowIf.Argument.IsNull(viewer, nameof(viewer));
            float maxZ = GetMaxZ(viewer);
            float diameter = GetDiameter(viewer);
            float length = GetArrowLength(viewer);
            
            if (float.IsFinite(maxZ) && float.IsFinite(diameter) && float.IsFinite(length))
            {
                MeshBuilder builder = new MeshBuilder();
                builder.AddCylinder(new Vector3(0.0f, 0.0f, -maxZ), new Vector3(0.0f, 0.0f, maxZ - length), diameter, 32, true, true);
                builder.AddCone(new Vector3(0.0f, 0.0f, maxZ - length), new Vector3(0.0f, 0.0f, maxZ), diameter * 4, false, 10);
                return builder.ToMesh();
            }

            return null;
        }
    }
}
