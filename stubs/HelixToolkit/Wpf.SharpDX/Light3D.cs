// Stand-in for HelixToolkit's lights: elements that keep their colour and direction.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf.SharpDX
{
    /// <summary>A light of a 3D scene.</summary>
    public abstract class Light3D : Element3D
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            nameof(Color), typeof(Color), typeof(Light3D), new PropertyMetadata(Colors.Gray));

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }

    /// <summary>Light from every direction alike.</summary>
    public class AmbientLight3D : Light3D
    {
    }

    /// <summary>Light along one direction.</summary>
    public class DirectionalLight3D : Light3D
    {
        public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register(
            nameof(Direction), typeof(Vector3D), typeof(DirectionalLight3D), new PropertyMetadata(new Vector3D(0, 0, -1)));

        public Vector3D Direction
        {
            get => (Vector3D)GetValue(DirectionProperty);
            set => SetValue(DirectionProperty, value);
        }
    }
}
