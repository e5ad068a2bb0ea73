// Stand-in for HelixToolkit's Element3D, GroupModel3D and the mesh models: plain elements that keep what they are given.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;
using HelixToolkit.SharpDX.Core;
using SharpDX.Direct3D11;

namespace HelixToolkit.Wpf.SharpDX
{
    /// <summary>An element of a 3D scene.</summary>
    public abstract class Element3D : FrameworkElement
    {
    }

    /// <summary>The elements of a group.</summary>
    public class ObservableElement3DCollection : ObservableCollection<Element3D>
    {
    }

    /// <summary>A group of scene elements.</summary>
    [ContentProperty(nameof(Children))]
    public class GroupModel3D : Element3D
    {
        public ObservableElement3DCollection Children { get; } = new ObservableElement3DCollection();
    }

    /// <summary>A model drawn from a geometry with a material.</summary>
    public abstract class MaterialGeometryModel3D : Element3D
    {
        public static readonly DependencyProperty GeometryProperty = DependencyProperty.Register(
            nameof(Geometry), typeof(Geometry3D), typeof(MaterialGeometryModel3D));

        public static readonly DependencyProperty MaterialProperty = DependencyProperty.Register(
            nameof(Material), typeof(Material), typeof(MaterialGeometryModel3D));

        public static readonly DependencyProperty IsTransparentProperty = DependencyProperty.Register(
            nameof(IsTransparent), typeof(bool), typeof(MaterialGeometryModel3D), new PropertyMetadata(false));

        public Geometry3D Geometry
        {
            get => (Geometry3D)GetValue(GeometryProperty);
            set => SetValue(GeometryProperty, value);
        }

        public Material Material
        {
            get => (Material)GetValue(MaterialProperty);
            set => SetValue(MaterialProperty, value);
        }

        /// <summary>Whether the model is drawn after the opaque ones, blended.</summary>
        public bool IsTransparent
        {
            get => (bool)GetValue(IsTransparentProperty);
            set => SetValue(IsTransparentProperty, value);
        }
    }

    /// <summary>A triangle mesh model.</summary>
    public class MeshGeometryModel3D : MaterialGeometryModel3D
    {
        public static readonly DependencyProperty CullModeProperty = DependencyProperty.Register(
            nameof(CullMode), typeof(CullMode), typeof(MeshGeometryModel3D), new PropertyMetadata(CullMode.None));

        /// <summary>Which faces are left out: none, the front or the back ones.</summary>
        public CullMode CullMode
        {
            get => (CullMode)GetValue(CullModeProperty);
            set => SetValue(CullModeProperty, value);
        }
    }
}
