using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using HelixToolkit.Wpf.SharpDX;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// The light every rendered view is lit by.
/// </summary>
public static class SceneLights
{
    /// <summary>The colour of the key light, which follows the camera.</summary>
    private static readonly Color Key = Color.FromRgb(153, 153, 153);

    /// <summary>The colour of the ambient fill light.</summary>
    private static readonly Color Ambient = Color.FromRgb(102, 102, 102);

    /// <summary>The first angle the key light is turned from the view direction, in degrees.</summary>
    private const double Elevation = 30;

    /// <summary>The second angle the key light is turned from the view direction, in degrees.</summary>
    private const double Azimuth = 30;

    /// <summary>Puts a key light and a fill light in a 3D viewport, replacing any it had.</summary>
    public static void Put(Viewport3DX viewport)
    {
        Guard.ThrowIf.Argument.IsNull(viewport);

        // Copied to a list first, since removing from the items while walking them would break the
        // loop.
        foreach (var light in viewport.Items.OfType<Light3D>().ToList())
        {
            viewport.Items.Remove(light);
        }

        var key = new DirectionalLight3D { Color = Key };
        // The key light direction is bound to the camera, so it turns with every camera move
        // without further code.
        BindingOperations.SetBinding(key, DirectionalLight3D.DirectionProperty, new MultiBinding
        {
            Converter = new FromCamera(),
            Bindings =
            {
                new Binding("Camera.LookDirection") { Source = viewport },
                new Binding("Camera.UpDirection") { Source = viewport },
            },
        });

        viewport.Items.Add(new AmbientLight3D { Color = Ambient });
        viewport.Items.Add(key);
    }

    /// <summary>
    /// The light direction for the given view direction, bent by the fixed angles.
    /// </summary>
    public static Vector3D Direction(Vector3D look, Vector3D up)
    {
        // A look direction parallel to up gives no screen axes; the key light then shines straight
        // along the view.
        var (right, turned) = new SceneView(default, default(Point3D) + look, up).ScreenAxes();
        if (double.IsNaN(right.Length))
        {
            return look;
        }

        var elevation = Elevation * Math.PI / 180;
        var azimuth = Azimuth * Math.PI / 180;
        // Turned first toward the screen's right, then away from its up axis; with 30 and 30
        // degrees the light leaves the view direction by about 41 degrees.
        return (look / look.Length * Math.Cos(elevation) + right * Math.Sin(elevation)) * Math.Cos(azimuth) - turned * Math.Sin(azimuth);
    }

    /// <summary>Bends the view direction and up direction into the key light direction.</summary>
    private sealed class FromCamera : IMultiValueConverter
    {
        /// <inheritdoc/>
        public object Convert(object[] values, Type _, object __, System.Globalization.CultureInfo ___)
        {
            // Values still unset during binding leave the light as it is.
            return values is [Vector3D look, Vector3D up] ? Direction(look, up) : Binding.DoNothing;
        }

        /// <inheritdoc/>
        public object[] ConvertBack(object _, Type[] __, object ___, System.Globalization.CultureInfo ____) => throw new NotSupportedException();
    }
}
