// Stand-in for WPF's PresentationCore at run time under Mono, which has no WPF: the types that loading the
// library's types and their signatures needs (kind and base type), without members. No rendering.

namespace System.Windows
{
    public class ContentElement : global::System.Windows.DependencyObject { }
    public class DataObjectEventArgs : global::System.Windows.RoutedEventArgs { }
    public class DataObjectPastingEventArgs : global::System.Windows.DataObjectEventArgs { }
    public delegate void DataObjectPastingEventHandler(global::System.Object sender, global::System.Windows.DataObjectPastingEventArgs e);
    public struct DpiScale { }
    public class DragEventArgs : global::System.Windows.RoutedEventArgs { }
    public struct FontStyle { }
    public struct FontWeight { }
    public class PresentationSource : global::System.Windows.Threading.DispatcherObject { }
    public class RoutedEvent { }
    public class RoutedEventArgs : global::System.EventArgs { }
    public delegate void RoutedEventHandler(global::System.Object sender, global::System.Windows.RoutedEventArgs e);
    public class UIElement : global::System.Windows.Media.Visual { }
}

namespace System.Windows.Input
{
    public class CanExecuteRoutedEventArgs : global::System.Windows.RoutedEventArgs { }
    public class Cursor { }
    public class ExecutedRoutedEventArgs : global::System.Windows.RoutedEventArgs { }
    public class InputBinding : global::System.Windows.Freezable { protected override global::System.Windows.Freezable CreateInstanceCore() => null; }
    public class InputEventArgs : global::System.Windows.RoutedEventArgs { }
    public class KeyboardEventArgs : global::System.Windows.Input.InputEventArgs { }
    public class KeyboardFocusChangedEventArgs : global::System.Windows.Input.KeyboardEventArgs { }
    public class KeyEventArgs : global::System.Windows.Input.KeyboardEventArgs { }
    public delegate void KeyEventHandler(global::System.Object sender, global::System.Windows.Input.KeyEventArgs e);
    public class MouseBinding : global::System.Windows.Input.InputBinding { }
    /// <summary>
    /// This enum has no named values, unlike WPF's Left, Middle, Right, XButton1 and XButton2;
    /// values cast from integers still load.
    /// </summary>
    public enum MouseButton { }
    public class MouseButtonEventArgs : global::System.Windows.Input.MouseEventArgs { }
    public delegate void MouseButtonEventHandler(global::System.Object sender, global::System.Windows.Input.MouseButtonEventArgs e);
    public enum MouseButtonState { }
    public class MouseEventArgs : global::System.Windows.Input.InputEventArgs { }
    public class MouseWheelEventArgs : global::System.Windows.Input.MouseEventArgs { }
    public class RoutedCommand { }
    public class TextCompositionEventArgs : global::System.Windows.Input.InputEventArgs { }
}

namespace System.Windows.Interop
{
    public class HwndSource : global::System.Windows.PresentationSource { }
    public delegate global::System.IntPtr HwndSourceHook(global::System.IntPtr hwnd, global::System.Int32 msg, global::System.IntPtr wParam, global::System.IntPtr lParam, ref global::System.Boolean handled);
}

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// Concrete here, with CreateInstanceCore returning null; in WPF Animatable is abstract, and
    /// each concrete Freezable subclass returns a new instance of itself.
    /// </summary>
    public class Animatable : global::System.Windows.Freezable { protected override global::System.Windows.Freezable CreateInstanceCore() => null; }
}

namespace System.Windows.Media
{
    /// <summary>
    /// Brush, Drawing, Geometry, GeneralTransform, Transform and ImageSource are abstract in WPF
    /// but are plain classes that can be instantiated here.
    /// </summary>
    public class Brush : global::System.Windows.Media.Animation.Animatable { }
    /// <summary>
    /// This struct has no channels, unlike WPF's Color with its A, R, G and B members.
    /// </summary>
    public struct Color { }
    public class DoubleCollection : global::System.Windows.Freezable { protected override global::System.Windows.Freezable CreateInstanceCore() => null; }
    public class Drawing : global::System.Windows.Media.Animation.Animatable { }
    public class DrawingContext : global::System.Windows.Threading.DispatcherObject { }
    public class DrawingGroup : global::System.Windows.Media.Drawing { }
    public class DrawingImage : global::System.Windows.Media.ImageSource { }
    public class FontFamily { }
    public class FormattedText { }
    public class GeneralTransform : global::System.Windows.Media.Animation.Animatable { }
    public class Geometry : global::System.Windows.Media.Animation.Animatable { }
    public class HitTestResult { }
    public enum HitTestResultBehavior { }
    public class ImageSource : global::System.Windows.Media.Animation.Animatable { }
    public class LineGeometry : global::System.Windows.Media.Geometry { }
    public class MatrixTransform : global::System.Windows.Media.Transform { }
    public class PathFigure : global::System.Windows.Media.Animation.Animatable { }
    public class PathSegment : global::System.Windows.Media.Animation.Animatable { }
    public class Pen : global::System.Windows.Media.Animation.Animatable { }
    public class PointCollection : global::System.Windows.Freezable { protected override global::System.Windows.Freezable CreateInstanceCore() => null; }
    public class PolyLineSegment : global::System.Windows.Media.PathSegment { }
    public class RectangleGeometry : global::System.Windows.Media.Geometry { }
    public class SolidColorBrush : global::System.Windows.Media.Brush { }
    public class Transform : global::System.Windows.Media.GeneralTransform { }
    public class Typeface { }
    /// <summary>
    /// Visual is abstract in WPF; here it is a plain class with no members, so UIElement inherits
    /// no layout, input or rendering.
    /// </summary>
    public class Visual : global::System.Windows.DependencyObject { }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : global::System.Windows.Media.ImageSource { }
}

namespace System.Windows.Media.Media3D
{
    public class DiffuseMaterial : global::System.Windows.Media.Media3D.Material { }
    public class Geometry3D : global::System.Windows.Media.Animation.Animatable { }
    public class Material : global::System.Windows.Media.Animation.Animatable { }
    public class MeshGeometry3D : global::System.Windows.Media.Media3D.Geometry3D { }
    public class Model3D : global::System.Windows.Media.Animation.Animatable { }
    public class Model3DGroup : global::System.Windows.Media.Media3D.Model3D { }
    public class ModelVisual3D : global::System.Windows.Media.Media3D.Visual3D { }
    public struct Point3D { }
    public class Point3DCollection : global::System.Windows.Freezable { protected override global::System.Windows.Freezable CreateInstanceCore() => null; }
    public struct Rect3D { }
    public struct Vector3D { }
    public class Visual3D : global::System.Windows.DependencyObject { }
}
