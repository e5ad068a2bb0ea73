// Stand-in for HelixToolkit's cameras: where the viewer stands and looks, as bindable properties.
using System.Windows;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf.SharpDX
{
    /// <summary>A camera of a viewport.</summary>
    public abstract class Camera : DependencyObject
    {
    }

    /// <summary>A camera at a position, looking along a direction.</summary>
    public abstract class ProjectionCamera : Camera
    {
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(
            nameof(Position), typeof(Point3D), typeof(ProjectionCamera), new PropertyMetadata(new Point3D(0, 0, 5)));

        public static readonly DependencyProperty LookDirectionProperty = DependencyProperty.Register(
            nameof(LookDirection), typeof(Vector3D), typeof(ProjectionCamera), new PropertyMetadata(new Vector3D(0, 0, -5)));

        public static readonly DependencyProperty UpDirectionProperty = DependencyProperty.Register(
            nameof(UpDirection), typeof(Vector3D), typeof(ProjectionCamera), new PropertyMetadata(new Vector3D(0, 1, 0)));

        public static readonly DependencyProperty FarPlaneDistanceProperty = DependencyProperty.Register(
            nameof(FarPlaneDistance), typeof(double), typeof(ProjectionCamera), new PropertyMetadata(1e5));

        public Point3D Position
        {
            get => (Point3D)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        /// <summary>From the position to the point looked at.</summary>
        public Vector3D LookDirection
        {
            get => (Vector3D)GetValue(LookDirectionProperty);
            set => SetValue(LookDirectionProperty, value);
        }

        public Vector3D UpDirection
        {
            get => (Vector3D)GetValue(UpDirectionProperty);
            set => SetValue(UpDirectionProperty, value);
        }

        public double FarPlaneDistance
        {
            get => (double)GetValue(FarPlaneDistanceProperty);
            set => SetValue(FarPlaneDistanceProperty, value);
        }
    }

    /// <summary>A camera with a perspective projection.</summary>
    public class PerspectiveCamera : ProjectionCamera
    {
        public static readonly DependencyProperty FieldOfViewProperty = DependencyProperty.Register(
            nameof(FieldOfView), typeof(double), typeof(PerspectiveCamera), new PropertyMetadata(45.0));

        /// <summary>The horizontal field of view, in degrees.</summary>
        public double FieldOfView
        {
            get => (double)GetValue(FieldOfViewProperty);
            set => SetValue(FieldOfViewProperty, value);
        }
    }
}
