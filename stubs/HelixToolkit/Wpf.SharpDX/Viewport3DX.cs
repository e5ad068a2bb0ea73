// Stand-in for HelixToolkit's Viewport3DX: an items control that keeps its scene elements, camera and settings, drawing nothing.
using System;
using System.Windows;
using System.Windows.Controls;
using HelixToolkit.SharpDX.Core;

namespace HelixToolkit.Wpf.SharpDX
{
    /// <summary>
    /// A 3D viewport. Its items are the scene's lights and models; the camera, effects manager and
    /// view cube settings are kept as given. No picture is rendered.
    /// </summary>
    public class Viewport3DX : ItemsControl, IDisposable
    {
        public static readonly DependencyProperty CameraProperty = DependencyProperty.Register(
            nameof(Camera), typeof(Camera), typeof(Viewport3DX));

        public static readonly DependencyProperty EffectsManagerProperty = DependencyProperty.Register(
            nameof(EffectsManager), typeof(EffectsManager), typeof(Viewport3DX));

        public static readonly DependencyProperty ViewCubeTextureProperty = DependencyProperty.Register(
            nameof(ViewCubeTexture), typeof(TextureModel), typeof(Viewport3DX));

        public static readonly DependencyProperty ShowViewCubeProperty = DependencyProperty.Register(
            nameof(ShowViewCube), typeof(bool), typeof(Viewport3DX), new PropertyMetadata(true));

        public static readonly DependencyProperty ViewCubeSizeProperty = DependencyProperty.Register(
            nameof(ViewCubeSize), typeof(double), typeof(Viewport3DX), new PropertyMetadata(1.0));

        public static readonly DependencyProperty ViewCubeHorizontalPositionProperty = DependencyProperty.Register(
            nameof(ViewCubeHorizontalPosition), typeof(double), typeof(Viewport3DX), new PropertyMetadata(0.8));

        public static readonly DependencyProperty ViewCubeVerticalPositionProperty = DependencyProperty.Register(
            nameof(ViewCubeVerticalPosition), typeof(double), typeof(Viewport3DX), new PropertyMetadata(-0.8));

        public static readonly DependencyProperty UseDefaultGesturesProperty = DependencyProperty.Register(
            nameof(UseDefaultGestures), typeof(bool), typeof(Viewport3DX), new PropertyMetadata(true));

        public Camera Camera
        {
            get => (Camera)GetValue(CameraProperty);
            set => SetValue(CameraProperty, value);
        }

        public EffectsManager EffectsManager
        {
            get => (EffectsManager)GetValue(EffectsManagerProperty);
            set => SetValue(EffectsManagerProperty, value);
        }

        /// <summary>The picture on the faces of the view cube.</summary>
        public TextureModel ViewCubeTexture
        {
            get => (TextureModel)GetValue(ViewCubeTextureProperty);
            set => SetValue(ViewCubeTextureProperty, value);
        }

        public bool ShowViewCube
        {
            get => (bool)GetValue(ShowViewCubeProperty);
            set => SetValue(ShowViewCubeProperty, value);
        }

        /// <summary>The scale of the view cube; 1 is its usual size.</summary>
        public double ViewCubeSize
        {
            get => (double)GetValue(ViewCubeSizeProperty);
            set => SetValue(ViewCubeSizeProperty, value);
        }

        /// <summary>Where the view cube's centre is across the viewport, from -1 (left) to 1 (right).</summary>
        public double ViewCubeHorizontalPosition
        {
            get => (double)GetValue(ViewCubeHorizontalPositionProperty);
            set => SetValue(ViewCubeHorizontalPositionProperty, value);
        }

        /// <summary>Where the view cube's centre is up the viewport, from -1 (bottom) to 1 (top).</summary>
        public double ViewCubeVerticalPosition
        {
            get => (double)GetValue(ViewCubeVerticalPositionProperty);
            set => SetValue(ViewCubeVerticalPositionProperty, value);
        }

        /// <summary>Whether the viewport's own mouse gestures move the camera.</summary>
        public bool UseDefaultGestures
        {
            get => (bool)GetValue(UseDefaultGesturesProperty);
            set => SetValue(UseDefaultGesturesProperty, value);
        }

        /// <summary>Lets go of the scene elements.</summary>
        public void Dispose()
        {
            Items.Clear();
        }
    }
}
