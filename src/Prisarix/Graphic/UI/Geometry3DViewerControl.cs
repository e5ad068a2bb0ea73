/*
 * Shows a graphic's 3D model in a Helix SharpDX viewport, with a translucent floor and wall and
 * three axis arrows all sized from the model's bounding box, and exposes localized size and
 * coordinate strings for data binding. Setting SelectedDbGraphic, calling SetGraphic, or a
 * GraphicChanged event from the selected graphic runs UpdateViewAndEnvironment. That method
 * rebuilds the scene in BuildSolid through the injected factory and Geometry3DViewerHelper, then
 * raises change notifications so bindings re-read the derived properties. GraphicView is
 * recomputed on every read from SelectedDbGraphic and ObjectWithDimensions, so the derived
 * properties reflect whatever those hold at that moment. Dispose releases the viewport and the
 * effects manager.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using JetBrains.Annotations;
using Prisarix.Graphic.Interfaces;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using HelixToolkit.SharpDX.Core;
using HelixToolkit.Wpf.SharpDX;
using SharpDX;
using Point = System.Windows.Point;
using Material = HelixToolkit.Wpf.SharpDX.Material;
using PerspectiveCamera = HelixToolkit.Wpf.SharpDX.PerspectiveCamera;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace Prisarix.Graphic.UI
{
    public sealed partial class Geometry3DViewerControl : UserControl, INotifyPropertyChanged, IGeometry3DViewerControl, IDisposable, IGeometry3DViewer, ICwWeakEventListener
    {
        /// <summary>
        /// Holds the view being displayed; while it is null, SetGraphic does nothing and
        /// GraphicView is null.
        /// </summary>
        private IDbGraphic _selectedDbGraphic;
        /// <summary>
        /// When false, the helper returns empty wall and floor point sets, so no floor or wall mesh
        /// is built.
        /// </summary>
        private bool _isEditor;

        /// <summary>
        /// Resolved once in the constructor; BuildSolid uses it to turn the current graphic view
        /// into the group model that is displayed.
        /// </summary>
        private readonly IGeometry3DFactory _geometry3DFactory;
        private HelixToolkit.SharpDX.Core.Geometry3D _axisXGeometry;
        private HelixToolkit.SharpDX.Core.Geometry3D _axisYGeometry;
        private HelixToolkit.SharpDX.Core.Geometry3D _axisZGeometry;
        private TextureModel _customViewCubeTexture;

        public Geometry3DViewerControl()
        {
            // Must run before the input binding is added below, because it creates _viewport.
            InitializeComponent();
            _geometry3DFactory = CwPlatform.ResolveNotNull<IGeometry3DFactory>();
            // Each control has its own effects manager, which Dispose releases.
            EffectsManager = new DefaultEffectsManager();

            FloorMaterial = Geometry3DViewerHelper.FloorMaterial;
            WallMaterial = Geometry3DViewerHelper.WallMaterial;
            AxisXMaterial = Geometry3DViewerHelper.AxisXMaterial;
            AxisYMaterial = Geometry3DViewerHelper.AxisYMaterial;
            AxisZMaterial = Geometry3DViewerHelper.AxisZMaterial;

            // Camera is still null while this initializer runs, so the default-position getters
            // only compute values and do not move a camera. With no graphic, GridSize is 10, which
            // gives a position of (9, 9, 9) looking along (-9, -9, -9). The Z axis is up, and the
            // unbounded far plane keeps large models from being clipped.
            Camera = new PerspectiveCamera
            {
                Position = DefaultCameraPosition,
                LookDirection = DefaultCameraDirection,
                FarPlaneDistance = double.MaxValue,
                UpDirection = new Vector3D(0, 0, 1)
            };

            CustomViewCubeTexture = Geometry3DViewerHelper.CustomViewCubeTexture;

            // Bindings in the markup resolve against this control's own properties.
            DataContext = this;

            // Left click pans, using one binding instance shared through the helper.
            _viewport.InputBindings.Add(Geometry3DViewerHelper.PanLeftClickBinding);
        }

        #region Camera settings

        /// <summary>
        ///     Gets or sets the camera.
        /// </summary>
        /// <value>The camera.</value>
        public PerspectiveCamera Camera { get; set; }

        public EffectsManager EffectsManager { get; private set; }

        #endregion

        #region Geometry

        /// <summary>
        /// Each axis setter raises a notification so the viewport picks up the replaced mesh.
        /// </summary>
        public HelixToolkit.SharpDX.Core.Geometry3D AxisXGeometry
        {
            get { return _axisXGeometry; }
            set
            {
                _axisXGeometry = value;
                OnPropertyChanged(nameof(AxisXGeometry));
            }
        }

        public HelixToolkit.SharpDX.Core.Geometry3D AxisYGeometry
        {
            get { return _axisYGeometry; }
            set
            {
                _axisYGeometry = value;
                OnPropertyChanged(nameof(AxisYGeometry));
            }
        }

        public HelixToolkit.SharpDX.Core.Geometry3D AxisZGeometry
        {
            get { return _axisZGeometry; }
            set
            {
                _axisZGeometry = value;
                OnPropertyChanged(nameof(AxisZGeometry));
            }
        }

        /// <summary>
        /// Floor and wall setters raise no notification; bindings see their new values only when
        /// ViewChanged notifies them.
        /// </summary>
        public HelixToolkit.SharpDX.Core.Geometry3D FloorGeometry { get; set; }

        public HelixToolkit.SharpDX.Core.Geometry3D WallGeometry { get; set; }

        #endregion

        #region Material

        /// <summary>
        /// The materials are shared static instances taken from the helper in the constructor.
        /// </summary>
        public Material FloorMaterial { get; }

        public Material WallMaterial { get; }

        public Material AxisXMaterial { get; }

        public Material AxisYMaterial { get; }

        public Material AxisZMaterial { get; }

        #endregion

        #region Texture

        [NotNull]
        public TextureModel CustomViewCubeTexture
        {
            get => _customViewCubeTexture;
            set
            {
                _customViewCubeTexture = value;
                OnPropertyChanged(nameof(CustomViewCubeTexture));
            }
        }

        #endregion

        #region Viewer sizes

        /// <summary>
        /// Gets grid size used to fit the graphic in view.
        /// </summary>
        public double GridSize => Geometry3DViewerHelper.GetGridSize(this);

        /// <summary>
        /// Gets grid height used to fit the graphic in view along the Z axis.
        /// </summary>
        public double GridHeight => Geometry3DViewerHelper.GetGridHeight(this);

        /// <summary>
        /// Gets wall rectangle points.
        /// </summary>
        public Point3DCollection WallPoints => Geometry3DViewerHelper.GetWallPoints(this);

        /// <summary>
        /// Gets floor rectangle points.
        /// </summary>
        public Point3DCollection FloorPoints => Geometry3DViewerHelper.GetFloorPoints(this);

        #endregion

        #region Editor interfaces

        /// <summary>
        /// Gives the X extent rounded to two decimals in the localized format, for example Min.X
        /// -1.234 and Max.X 3.5 give 4.73. The value is passed as a double, so string.Format uses
        /// the current culture to render it. Returns an empty string when no view is shown.
        /// </summary>
        public string SizeXStr
        {
            get
            {
                if (GraphicView is null) return string.Empty;
                BoundBox3d boundBox = GraphicView.BoundBox;
                return string.Format(PrisarixGraphicLocalizationDictionary.SizeX.GetLocalizedString(), Math.Round(boundBox.Max.X - boundBox.Min.X, 2));
            }
        }

        public string SizeYStr
        {
            get
            {
                if (GraphicView == null) return string.Empty;
                BoundBox3d boundBox = GraphicView.BoundBox;
                return string.Format(PrisarixGraphicLocalizationDictionary.SizeY.GetLocalizedString(), Math.Round(boundBox.Max.Y - boundBox.Min.Y, 2));
            }
        }

        public string SizeZStr
        {
            get
            {
                if (GraphicView == null) return string.Empty;
                BoundBox3d boundBox = GraphicView.BoundBox;
                return string.Format(PrisarixGraphicLocalizationDictionary.SizeZ.GetLocalizedString(), Math.Round(boundBox.Max.Z - boundBox.Min.Z, 2));
            }
        }

        /// <summary>
        /// Passes the minimum and then the maximum, each rounded to two decimals and converted with
        /// the invariant culture, into the localized format. For example, -1.234 and 3.5 become
        /// "-1.23" and "3.5".
        /// </summary>
        public string CoordXStr
        {
            get
            {
                if (GraphicView == null) return string.Empty;
                BoundBox3d boundBox = GraphicView.BoundBox;
                return string.Format(PrisarixGraphicLocalizationDictionary.CoordX.GetLocalizedString(), Math.Round(boundBox.Min.X,2).ToString(CultureInfo.InvariantCulture), Math.Round(boundBox.Max.X, 2).ToString(CultureInfo.InvariantCulture));
            }
        }

        public string CoordYStr
        {
            get
            {
                if (GraphicView == null) return string.Empty;
                BoundBox3d boundBox = GraphicView.BoundBox;
                return string.Format(PrisarixGraphicLocalizationDictionary.CoordY.GetLocalizedString(), Math.Round(boundBox.Min.Y, 2).ToString(CultureInfo.InvariantCulture), Math.Round(boundBox.Max.Y, 2).ToString(CultureInfo.InvariantCulture));
            }
        }

        public string CoordZStr
        {
            get
            {
                if (GraphicView == null) return string.Empty;
                BoundBox3d boundBox = GraphicView.BoundBox;
                return string.Format(PrisarixGraphicLocalizationDictionary.CoordZ.GetLocalizedString(), Math.Round(boundBox.Min.Z,2).ToString(CultureInfo.InvariantCulture), Math.Round(boundBox.Max.Z, 2).ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The setter only raises a notification; the floor and wall change when the scene is next
        /// rebuilt.
        /// </summary>
        public bool IsEditor
        {
            get => _isEditor;
            set
            {
                _isEditor = value;
                OnPropertyChanged(nameof(IsEditor));
            }
        }
        #endregion

        #region IGeometry3DViewer's

        /// <summary>
        /// Geometry is assigned first so that the notifications raised in ViewChanged carry the new
        /// meshes.
        /// </summary>
        public void UpdateViewAndEnvironment()
        {
            UpdateView();
            ViewChanged();
        }

        public void UpdateView()
        {
            OnSizeChanged();
            BuildSolid();
        }

        /// <summary>
        /// Clears the group and adds the one model the factory builds for the current view. When
        /// there is no view, it also clears every overlay mesh.
        /// </summary>
        private void BuildSolid()
        {
            GroupModel3D.Children.Clear();

            if (GraphicView is null)
            {
                FloorGeometry = null;
                WallGeometry = null;
                AxisXGeometry = null;
                AxisYGeometry = null;
                AxisZGeometry = null;
                return;
            }

            GroupModel3D d = _geometry3DFactory.GetGroupModel3D(GraphicView);
            GroupModel3D.Children.Add(d);

            // Outside editor mode the point sets are empty, so both rectangles come back as null.
            FloorGeometry = Geometry3DViewerHelper.BuildRectangleGeometry(FloorPoints);
            WallGeometry = Geometry3DViewerHelper.BuildRectangleGeometry(WallPoints);
            AxisXGeometry = Geometry3DViewerHelper.GetAxisXGeometry(this);
            AxisYGeometry = Geometry3DViewerHelper.GetAxisYGeometry(this);
            AxisZGeometry = Geometry3DViewerHelper.GetAxisZGeometry(this);
        }

        /// <summary>
        /// The string getters recompute from GraphicView on each read, so raising the notification
        /// is enough to refresh them.
        /// </summary>
        private void OnSizeChanged()
        {
            OnPropertyChanged(nameof(SizeXStr));
            OnPropertyChanged(nameof(SizeYStr));
            OnPropertyChanged(nameof(SizeZStr));
            OnPropertyChanged(nameof(CoordXStr));
            OnPropertyChanged(nameof(CoordYStr));
            OnPropertyChanged(nameof(CoordZStr));
        }

        /// <summary>
        /// When bindings read DefaultCameraPosition and DefaultCameraDirection after these
        /// notifications, the camera is reset to the default view.
        /// </summary>
        private void ViewChanged()
        {
            OnSizeChanged();
            OnPropertyChanged(nameof(DefaultCameraPosition));
            OnPropertyChanged(nameof(DefaultCameraDirection));
            OnPropertyChanged(nameof(IsAutoSize));
            OnPropertyChanged(nameof(AxisXGeometry));
            OnPropertyChanged(nameof(AxisYGeometry));
            OnPropertyChanged(nameof(AxisZGeometry));
            OnPropertyChanged(nameof(FloorGeometry));
            OnPropertyChanged(nameof(WallGeometry));
            OnPropertyChanged(nameof(WallMaterial));
            OnPropertyChanged(nameof(FloorMaterial));
            OnPropertyChanged(nameof(GroupModel3D));
        }

        /// <summary>
        /// Writes the view into the selected graphic and refreshes. It does nothing when no graphic
        /// is selected.
        /// </summary>
        public void SetGraphic([CanBeNull] IGraphicView graphicView)
        {
            if (_selectedDbGraphic == null) return;
            _selectedDbGraphic.GraphicView = graphicView;
            OnPropertyChanged(nameof(IsEditorEnabled));
            UpdateViewAndEnvironment();
        }

        private PrisarixWeakEventManager<IDbGraphic, EventArgs, Geometry3DViewerControl> _graphicChangedEventManager;

        /// <summary>
        /// Created on first use. Its delegates attach and detach handlers on
        /// IDbGraphic.GraphicChanged, and this control acts as the listener.
        /// </summary>
        private PrisarixWeakEventManager<IDbGraphic, EventArgs, Geometry3DViewerControl> GraphicChangedEventManager => _graphicChangedEventManager
            ?? (_graphicChangedEventManager = PrisarixWeakEventManager<IDbGraphic, EventArgs, Geometry3DViewerControl>.GetMgr(
                new CwWeakEventManager<IDbGraphic, EventArgs, Geometry3DViewerControl>.AddRemoveHandler(
                    (s, h) => s.GraphicChanged += h),
                new CwWeakEventManager<IDbGraphic, EventArgs, Geometry3DViewerControl>.AddRemoveHandler(
                    (s, h) => s.GraphicChanged -= h)));

        /// <summary>
        /// In the setter, the value is stored before the refresh, so the rebuild uses the new
        /// graphic. The control then subscribes for later changes to it.
        /// </summary>
        [CanBeNull]
        public IDbGraphic SelectedDbGraphic
        {
            get => _selectedDbGraphic;
            set
            {
                _selectedDbGraphic = value;
                OnPropertyChanged(nameof(IsEditorEnabled));
                UpdateViewAndEnvironment();
                if (_selectedDbGraphic != null) GraphicChangedEventManager.AddListener(_selectedDbGraphic, this);
            }
        }

        /// <summary>
        /// There are three cases. Without ObjectWithDimensions, the internal view is used as is.
        /// With ObjectWithDimensions and AutoSelectSize true, a scaled view is built on each read.
        /// Otherwise the internal view is used.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Reviewed")]
        [CanBeNull]
        public IGraphicView GraphicView => ObjectWithDimensions == null
            ? InternalGraphicView
            : SelectedDbGraphic?.AutoSelectSize == true
                ? InternalGraphicView?.GetScaledView3D(ObjectWithDimensions)
                : InternalGraphicView;

        /// <summary>
        /// Prefers the simplified view and falls back to the full view.
        /// </summary>
        private IGraphicView InternalGraphicView => SelectedDbGraphic?.SimplifiedGraphicView ?? SelectedDbGraphic?.GraphicView;

        public bool IsEditorEnabled => GraphicView != null;

        public bool IsAutoSize => SelectedDbGraphic?.AutoSelectSize == true;

        /// <summary>
        /// Places the camera 0.9 × GridSize along each axis, for example a GridSize of 17.5 gives
        /// (15.75, 15.75, 15.75). Reading this property also moves an existing camera to that
        /// point.
        /// </summary>
        public Point3D DefaultCameraPosition
        {
            get
            {
                double cameraDistance = 0.9 * GridSize;
                Point3D point = new Point3D(cameraDistance, cameraDistance, cameraDistance);
                if (Camera != null)
                {
                    Camera.Position = point;
                }
                return point;
            }
        }

        /// <summary>
        /// Negates the position so the camera looks at the origin. Each of the three reads of
        /// DefaultCameraPosition also sets the camera position.
        /// </summary>
        public Vector3D DefaultCameraDirection
        {
            get
            {
                Vector3D vector = new Vector3D(
                    -DefaultCameraPosition.X,
                    -DefaultCameraPosition.Y,
                    -DefaultCameraPosition.Z);
                if (Camera != null)
                {
                    Camera.LookDirection = vector;
                }
                return vector;
            }
        }

        /// <summary>
        /// Setting this does not refresh anything; it takes effect at the next update.
        /// </summary>
        [CanBeNull]
        public IObjectWithDimensions ObjectWithDimensions { get; set; }
        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([NotNull] string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region IWeakEventListener

        /// <summary>
        /// Treats any delivered event as a change to the graphic, rebuilds everything, and reports
        /// it as handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            UpdateViewAndEnvironment();
            return true;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// The fields are nulled after disposal, so the null-conditional calls make a second
        /// Dispose do nothing.
        /// </summary>
        public void Dispose()
        {
            _viewport?.Dispose();
            EffectsManager?.Dispose();
            _viewport = null;
            EffectsManager = null;
        }

        #endregion
    }
}
