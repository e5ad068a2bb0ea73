/*
 * View model for the graphic editor. It holds the selected DbGraphic, its bounding box, per-colour
 * groups and an optional simplified preview. The move, rotate, scale, size and simplify parts all
 * change the selected graphic and then call SaveChanges, which redraws the 3D control and rebuilds
 * the derived box, colour groups and availability flags. The displayed view is the preview when
 * one exists, otherwise the main view. Selecting a graphic resets the undo history and the
 * preview.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Guard;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.UI;
using Prisarix.Graphic.UI.Services;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using Prisarix.Utils.Geometry3d;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Graphic.Db
{
    public sealed partial class GraphicViewerViewModel : INotifyPropertyChanged
    {
        #region Constructors and destructors

        /// <summary>
        /// Parameterless form resolves its container from the platform.
        /// </summary>
        public GraphicViewerViewModel()
            : this(CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        public GraphicViewerViewModel(IContainer container)
        {
            Guard.ThrowIf.Argument.IsNull(container, nameof(container));
            // The block extractor is optional; when it is not registered it stays null and
            // IsDwgEnabled is false.
            _cadGraphicExtractor = container.IsRegistered<ICadGraphicExtractorFromBlock>()
                ? container.Resolve<ICadGraphicExtractorFromBlock>()
                : null;

            var viewControlResolver = container.Resolve<IGeometry3DViewerControlResolver>();
            Guard.ThrowIf.Variable.IsNull(viewControlResolver, nameof(viewControlResolver));
            // The control is created through the resolver, which is given a callback that turns on
            // editor mode.
            GeometryControl = viewControlResolver.Resolve(ConfigureGeometry3D);              

            var undoService = container.Resolve<IUndoService<IGraphicView>>();
            Guard.ThrowIf.Argument.IsNull(undoService, nameof(undoService));
            _undoService = undoService;
        }

        private static void ConfigureGeometry3D(IGeometry3DViewerControl viewerControl)
        {
            viewerControl.IsEditor = true;
        }

        #endregion

        #region Other

        public bool IsDwgEnabled => _cadGraphicExtractor != null;

        private bool _isEditingAvailable;

        private double _moveOz;

        private double _moveOy;
        private double _moveOx;

        /// <summary>
        /// Never null: a null assignment becomes a new empty box, so the Size getters' null checks
        /// pass. Every assignment refreshes all three size texts.
        /// </summary>
        private Utils.Geometry3d.BoundBox3d Box3d
        {
            get => _box3d;
            set
            {
                _box3d = value ?? new Utils.Geometry3d.BoundBox3d();

                OnPropertyChanged(nameof(SizeXText));
                OnPropertyChanged(nameof(SizeYText));
                OnPropertyChanged(nameof(SizeZText));
            }
        }
        
        /// <summary>
        /// Setting null skips the reset and the flag notices but still clears the box and rebuilds
        /// the colour groups.
        /// </summary>
        public IDbGraphic SelectedDbGraphic
        {
            private get => _selectedDbGraphic;
            set
            {
                _selectedDbGraphic = value;
                if (_selectedDbGraphic != null)
                {
                    _undoService.Purge();
                    _selectedDbGraphic.SimplifiedGraphicView = null;

                    OnPropertyChanged(nameof(IsApplyGraphicAvailable));
                    OnPropertyChanged(nameof(IsCancelGraphicAvailable));
                    OnPropertyChanged(nameof(IsUndoSimplifiedGraphicAvailable));
                }

                Box3d = GraphicView?.BoundBox;

                ColorViewModels = ColorViewModelHelper.Generate(SelectedDbGraphic, this);
            }
        }

        /// <summary>
        /// Prefers the preview, so the box, size texts and undo snapshots follow the preview while
        /// one is set.
        /// </summary>
        public IGraphicView GraphicView => _selectedDbGraphic?.SimplifiedGraphicView ?? SelectedDbGraphic?.GraphicView;        

        /// <summary>
        /// Signature matches EntityColorViewModel.ColorChanged. Collects the entities of every
        /// non-null colour group in list order into one new GraphicView; with no colour groups
        /// nothing changes.
        /// </summary>
        public void OnModelChanged(object sender, System.EventArgs e)
        {
            var newEntities = ColorViewModels
                ?.WhereNotNull()
                .SelectMany(c => c.Entities).ToList();

            if (newEntities != null && SelectedDbGraphic != null)
            {
                SelectedDbGraphic.GraphicView = new GraphicView(newEntities);                
                SaveChanges(false);
            }
        }

        public IReadOnlyList<EntityColorViewModel> ColorViewModels
        {
            get => _colorViewModels;
            private set
            {
                _colorViewModels = value;
                OnPropertyChanged();
            }
        }

        public IGeometry3DViewerControl GeometryControl { get; set; }

        private bool _isReadOnly;

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                _isReadOnly = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Colors

        #region ChangeColorMode

        private bool _isLock = true;

        /// <summary>
        /// IsLock only raises the lock image notice, not a notice for IsLock itself.
        /// </summary>
        public void ChangeLockMode() => IsLock = !IsLock;

        public bool IsLock
        {
            get => _isLock;
            set
            {
                _isLock = value;
                OnPropertyChanged(nameof(LockImageSource));
            }
        }

        public string LockImageSource => IsLock ? "Resources/3d_edit_lock.png" : "Resources/3d_edit_unlock.png";

        public bool IsEditingAvailable
        {
            get => _isEditingAvailable;
            set
            {
                _isEditingAvailable = value;
                OnPropertyChanged();
            }
        }

        private bool _isImportBlockAvailable;

        public bool IsImportBlockAvailable
        {
            get => _isImportBlockAvailable;
            set
            {
                _isImportBlockAvailable = value;
                OnPropertyChanged();
            }
        }

        #endregion            

        #region Private fields

        private Utils.Geometry3d.BoundBox3d _box3d = new Utils.Geometry3d.BoundBox3d();

        #endregion
        #endregion
                
        #region Simplified graphic

        public bool IsApplyGraphicAvailable => SelectedDbGraphic?.SimplifiedGraphicView != null;

        public bool IsCancelGraphicAvailable => SelectedDbGraphic?.SimplifiedGraphicView != null;

        public bool IsUndoSimplifiedGraphicAvailable => !_undoService.IsEmpty();

        /// <summary>
        /// Rebuilds the colour groups on every save, so EntityColorViewModel instances obtained
        /// earlier are replaced.
        /// </summary>
        private void SaveChanges(bool fullUpdate)
        {
            if (fullUpdate)
            {
                GeometryControl?.UpdateViewAndEnvironment();
            }
            else
            {
                GeometryControl?.UpdateView();
            }

            Box3d = GraphicView?.BoundBox;

            ColorViewModels = ColorViewModelHelper.Generate(SelectedDbGraphic, this);

            OnPropertyChanged(nameof(IsApplyGraphicAvailable));
            OnPropertyChanged(nameof(IsCancelGraphicAvailable));
            OnPropertyChanged(nameof(IsUndoSimplifiedGraphicAvailable));
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Default factor for both scale directions: up by 10 and down to 0.1.
        /// </summary>
        private double _increaseScale = 10;
        
        private double _reduceScale = 10;

        /// <summary>
        /// Upper limit for the largest absolute coordinate after scaling; see WouldExceedMaxExtent.
        /// </summary>
        private const double MaxBoundBoxExtent = 1e9;

        private readonly ICadGraphicExtractorFromBlock _cadGraphicExtractor;

        private double _rotateOx;

        private double _rotateOy;

        private double _rotateOz;

        private readonly IUndoService<IGraphicView> _undoService;

        private IDbGraphic _selectedDbGraphic;

        private IReadOnlyList<EntityColorViewModel> _colorViewModels;

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
