/*
 * Shows a project model as a tree in a WPF window, edits the selected items in a property grid,
 * and hands the user's chosen action back to whoever showed the window. Most toolbar commands do
 * no work here: their Executed handlers store a DlgResultEnum value in DlgResult and hide the
 * window, and the caller reads DlgResult and carries the action out. Only the height recalculation
 * runs inside the window. Selection changes feed the property grid and the ModelWizardCoordinator,
 * and property edits are saved back through the selected items and the coordinator. SetData fills
 * the tree, and closing resets DlgResult to Cancel and disposes the coordinator.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel.IFaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;
using Prisarix.Kit.ContextMenu;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF;
using Prisarix.Studio.WPF.PropertyGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prisarix.CAE.Module.BuildingModel.GUI
{
    using TreeControl = Prisarix.Studio.WPF.TreeControl;

    /// <summary>
    /// Логика взаимодействия для BuildingModelWizard.xaml
    /// </summary>
    public sealed partial class BuildingModelWizard
    {
        /// <summary>
        /// The DlgResultEnum enum.
        /// </summary>
        public enum DlgResultEnum 
        {
            /// <summary>
            /// The cancel.
            /// </summary>
            Cancel,

            /// <summary>
            /// The external action.
            /// </summary>
            ExternalAction,

            /// <summary>
            /// The number rooms.
            /// </summary>
            NumberRooms,

            /// <summary>
            /// The attach custom floor.
            /// </summary>
            AttachCustomFloor,

            /// <summary>
            /// The attach manual custom floor.
            /// </summary>
            AttachManualCustomFloor,

            /// <summary>
            /// The spds room import action.
            /// </summary>
            SpdsRoomImport,

            IfcFloorImport,

            EvosFloorImport,
            
            RevitFloorImport,
            
            RevitFromPipeFloorImport
        }

        /// <summary>
        /// Static, so every wizard instance shares these same command objects; each is paired with
        /// an Executed and a CanExecute handler below.
        /// </summary>
        public static RoutedCommand AutoAttachRoomsCommand { get; } = new ();
        public static RoutedCommand AttachCustomFloorCommand { get; } = new ();
        public static RoutedCommand ManualAttachCommand { get; } = new ();
        public static RoutedCommand SpdsRoomImportCommand { get; } = new ();
        public static RoutedCommand IfcFloorImportCommand { get; } = new ();
        public static RoutedCommand EvosFloorImportCommand { get; } = new ();
        public static RoutedCommand CalcHeightCommand { get; } = new ();
        public static RoutedCommand RevitFloorImportCommand { get; } = new ();
        public static RoutedCommand RevitFloorFromPipeImportCommand { get; } = new ();

        /// <summary>
        /// Интерфейс для COM-объекта CAcadDBSetter
        /// </summary>
        private readonly IAcadDBSetter _acadDBSetter;

        /// <summary>
        /// Интерфейс для COM-объекта CEngProjectService
        /// </summary>
        private readonly IEngProjectService _engProjectService;

        /// <summary>
        /// Интерфейс для COM-объекта CCwCadDrawManager
        /// </summary>
        private readonly ICwCadDrawManager _cwCadDrawManager;

        /// <summary>
        /// Последний выбранный элемент
        /// </summary>
        private IItem _lastSelectedItem;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="BuildingModelWizard"/>.
        /// </summary>
        /// <param name="acadDBSetter">ССылка на объект <see cref="CAcadDBSetter"/></param>
        /// <param name="engProjectService">ССылка на объект <see cref="CEngProjectService"/></param>
        /// <param name="cwCadDrawManager">ССылка на объект <see cref="CCwCadDrawManager"/></param>
        /// <exception cref="ArgumentNullException"></exception> 
        public BuildingModelWizard(IAcadDBSetter acadDBSetter, IEngProjectService engProjectService, ICwCadDrawManager cwCadDrawManager)
        {
            // The services are checked here so that the CanExecute handlers can call them later
            // without null tests.
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));

            _acadDBSetter = acadDBSetter;
            _engProjectService = engProjectService;
            _cwCadDrawManager = cwCadDrawManager;
            // InitializeComponent must run before TreeView or PropertyGridTabView is used, because
            // both properties read fields that it fills in and throw otherwise.
            InitializeComponent();

            PropertyGridTabView.ParentForm = this;
            // The coordinator steers the tree through its events: it can ask for an item to be
            // reselected, and it brackets structural changes so expand state is synchronized
            // before and everything is expanded after.
            Coordinator             = new ModelWizardCoordinator();
            Coordinator.SelectionRestoreRequested += item => TreeView.SelectItem(item);
            Coordinator.BeforeStructureChanged    += () => TreeView.SynchronizeExpandState();
            Coordinator.AfterStructureChanged     += () => TreeView.ExpandAll();
        }

        /// <summary>
        /// Throws rather than returning null; SelectedItem and SelectedContour read _treeView
        /// directly with ?. so that they return null instead.
        /// </summary>
        private TreeControl.TreeControl TreeView => _treeView
            ?? throw new NullReferenceException();
        
        private PropertyGridTabView PropertyGridTabView => _propertyGridTabView
            ?? throw new NullReferenceException();

        /// <summary>
        /// Диспетчер контекстных меню
        /// </summary>
        public IContextMenuManager ContextMenuManager
        {
            // Write-only; the manager is passed straight to the tree.
            set => TreeView.ContextMenuManager = value;
        }

        /// <summary>
        /// Таблица сортировки
        /// </summary>
        public ISortTableItem SortTable
        {
            get => TreeView.SortTable;
            // Assigning a sort table switches the tree's own sorting to NoSort and then expands
            // every node.
            set
            {
                TreeView.SortTable = value;
                TreeView.Sorting = TreeControl.SortOrder.NoSort;
                TreeView.ExpandAll();
            }
        }
        
        /// <summary>
        /// Устанавливает дерево сгенерированных элементов
        /// </summary>
        /// <param name="model">Контейнер с элементами модели</param>
        /// <exception cref="ArgumentNullException"></exception> 
        public void SetData(IProjectModel model)
        {
            Guard.ThrowIf.Argument.IsNull(model, nameof(model));

            // Every existing root is removed, so after this call the tree holds only the given
            // model.
            foreach (var item in TreeView.RootList)
            {
                TreeView.RemoveRoot(item);
            }

            //добавляем НОВОГО ПРОЕКТА
            TreeView.AddRoot(model);

            // Window bindings resolve against the model from here on.
            DataContext = model;

            TreeView.ExpandAll();
        }

        /// <summary>
        /// Получить выбранные элементы
        /// </summary>
        public IItem SelectedItem => _treeView?.SelectedItems.FirstOrDefault();

        /// <summary>
        /// Выбирает элемент в дереве
        /// </summary>
        /// <param name="item">Элемент</param>
        public void SelectItem(IItem item)
        {
            TreeView.SelectItem(item);
        }

        public ModelWizardCoordinator Coordinator { get; }

        /// <summary>
        /// Gathers PropertyItems from every selected item that implements
        /// IBuildingPropertyViewItem, so a floor and a contour selected together show the union of
        /// their items. The first selected item is remembered for OnPropertyChanged and reported to
        /// the coordinator. An empty selection clears the grid and reports null.
        /// </summary>
        private void TreeViewOnSelectionChanged(object sender, EventArgs e)
        {
            if (TreeView.SelectedItems.Length > 0)
            {
                List<object> propertyGridItems = new();

                foreach (var item in TreeView.SelectedItems)
                {
                    if (item is IBuildingPropertyViewItem propItem)
                    {
                        propertyGridItems.AddRange(propItem.PropertyItems);
                    }
                }

                // If no selected item supplies property items, the grid is left unchanged and
                // keeps showing the previous objects.
                if (propertyGridItems.Any())
                {
                    PropertyGridTabView.SelectObjects(propertyGridItems.ToArray(), null);
                }

                _lastSelectedItem = TreeView.SelectedItems[0];
                Coordinator.NotifySelectionChanged(TreeView.SelectedItems[0]);
            }
            else
            {
                PropertyGridTabView.Select(null);
                Coordinator.NotifySelectionChanged(null);
            }
        }
        
        private void CloseBtnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnPropertyChanged(object s, PropertyGridValueChangedEventArgs e)
        {
            // With nothing selected, the tree is reloaded with its expand state saved before and
            // restored after, and the last remembered item is selected again.
            if (TreeView.SelectedItems.Length == 0)
            {
                var lastSelectedContour = _lastSelectedItem;
                TreeView.SaveCurrentExpandState();
                TreeView.ReloadTree();
                TreeView.LoadLastExpandState();
                TreeView.SelectItem(lastSelectedContour);
                return;
            }

            // For each selected item the area contour is saved, the coordinator handles the grid's
            // object and the changed property name, and the item saves itself. The handler
            // therefore runs once per selected item with the same arguments, and the name is null
            // when the event or its descriptor is missing.
            foreach (var item in TreeView.SelectedItems)
            {
                (item as IBimAreaContourViewModel)?.AreaContour.Save();
                var modelEditItem = item as IModelWizardCoordinatorItem;

                Coordinator.Handler(PropertyGridTabView.SelectedObject, new(e?.PropertyDescriptor?.Name));
                modelEditItem?.Save();
            }
        }

        private void AutoAttach_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The expand state is synchronized before hiding. Hide rather than Close keeps the
            // window and its coordinator in place for the caller, which reads DlgResult.
            DlgResult = DlgResultEnum.NumberRooms;
            TreeView.SynchronizeExpandState();
            Hide();
        }

        private void AutoAttach_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, whatever the selection.
            e.CanExecute = true;
        }

        private void AttachCustomFloor_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DlgResult = DlgResultEnum.AttachCustomFloor;
            TreeView.SynchronizeExpandState();
            Hide();
        }

        private void AttachCustomFloor_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when the first selected item is a floor whose contour is on the current
            // paper. For any other first item CanExecute is not assigned, so it stays at its
            // default of false.
            if (TreeView.SelectedItems.Length == 0)
            {
                e.CanExecute = false;
            }
            else
            {
                if (TreeView.SelectedItems[0] is BuildingModelFloorWrapper floor)
                {
                    e.CanExecute = _acadDBSetter.GetCurrentPaperId() == floor.Contour.AcId.paperId;
                }
            }
        }

        /// <summary>
        /// Accepts a single selected floor, or a contour that is selected first and whose parent is
        /// a floor. Example: one floor gives that floor; a floor plus a contour gives null; a
        /// contour followed by two other items gives the contour's parent floor.
        /// </summary>
        private BuildingModelFloorWrapper GetFloorForCalcHeight()
        {
            if (_treeView is null || _treeView.SelectedItems.Length == 0)
            {
                return null;
            }
            
            var floor = TreeView.SelectedItems[0] as BuildingModelFloorWrapper;
            // A floor selected first together with other items is rejected.
            if (floor is not null && TreeView.SelectedItems.Length > 1)
            {
                return null;
            }
    
            // Reached with a non-floor first item; a contour whose parent is not a floor gives
            // null.
            floor ??= (TreeView.SelectedItems[0] as BuildingModelContourWrapper)?.Parent as BuildingModelFloorWrapper;
            return floor;
        }
        
        /// <summary>
        /// A null floor, or a parent that is not a BuildingModel, yields null.
        /// </summary>
        private BuildingModel GetBuildingForCalcHeight(IItem floorContour)
        {
            return floorContour?.Parent as BuildingModel;
        }
            
        /// <summary>
        /// The only command that acts inside the window. If no floor or no building is found,
        /// nothing happens.
        /// </summary>
        private void CalcHeight_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var floor = GetFloorForCalcHeight();
            var building = GetBuildingForCalcHeight(floor);
            building?.RecalcAllHeightsOverFloor(floor);
        }

        private void CalcHeight_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only the floor is checked, so the command can be enabled while the floor's parent is
            // not a BuildingModel, and then it does nothing.
            e.CanExecute = GetFloorForCalcHeight() is not null;
        }
        
        private void ManualAttach_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DlgResult = DlgResultEnum.AttachManualCustomFloor;
            TreeView.SynchronizeExpandState();
            Hide();
        }

        /// <summary>
        /// Same rule as AttachCustomFloor_CanExecute: the first selected item must be a floor on
        /// the current paper, otherwise disabled.
        /// </summary>
        private void ManualAttach_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (TreeView.SelectedItems.Length == 0)
            {
                e.CanExecute = false;
            }
            else
            {
                if (TreeView.SelectedItems[0] is BuildingModelFloorWrapper floor)
                {
                    e.CanExecute = _acadDBSetter.GetCurrentPaperId() == floor.Contour.AcId.paperId;
                }
            }
        }

        private void SpdsRoomImportCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Unlike the attach commands, the imports hide without synchronizing the tree's expand
            // state.
            DlgResult = DlgResultEnum.SpdsRoomImport;
            Hide();
        }

        /// <summary>
        /// The draw manager is queried on every read; nothing is cached.
        /// </summary>
        public bool CanConvertSpdsRooms => _cwCadDrawManager.HasSpdsRoomsSupport();
        
        private void SpdsRoomImportCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs both SPDS room support in the draw manager and the current page being part of
            // the project.
            e.CanExecute = CanConvertSpdsRooms && _engProjectService.isCurrentPageInProject();
        }
        
        private void IfcFloorImportCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DlgResult = DlgResultEnum.IfcFloorImport;
            Hide();
        }

        private void IfcFloorImportCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The IFC, Evos and Revit imports share one rule: the current page must belong to the
            // project.
            e.CanExecute = _engProjectService.isCurrentPageInProject();
        }
        
        private void EvosFloorImportCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DlgResult = DlgResultEnum.EvosFloorImport;
            Hide();
        }

        private void EvosFloorImportCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _engProjectService.isCurrentPageInProject();
        }
        
        private void RevitFloorImportCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DlgResult = DlgResultEnum.RevitFloorImport;
            Hide();
        }

        private void RevitFromPipeFloorImportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DlgResult = DlgResultEnum.RevitFromPipeFloorImport;
            Hide();
        }

        private void RevitFloorImportCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _engProjectService.isCurrentPageInProject();
        }

        /// <summary>
        /// Starts as Cancel, is set by the command handlers before hiding, and is reset when the
        /// window closes, so a window the user simply closes reports Cancel.
        /// </summary>
        public DlgResultEnum DlgResult { get; set; } = DlgResultEnum.Cancel;

        /// <summary>
        /// Non-null only for exactly one selected item whose area contour is an AcadContour; null
        /// before the tree exists.
        /// </summary>
        public AcadContour SelectedContour => 
            _treeView?.SelectedItems.Length == 1
                ? (TreeView.SelectedItems[0] as IBimAreaContourViewModel)?.AreaContour as AcadContour
                : null;

        /// <summary>
        /// Expand state is synchronized first, then the coordinator is disposed, so it must not be
        /// used after this.
        /// </summary>
        private void BuildingModelWizard_OnClosed(object sender, EventArgs e)
        {
            TreeView.SynchronizeExpandState();
            Coordinator.Dispose();
        }

        /// <summary>
        /// Hides the toolbar's overflow grid and removes the main panel border's margin, finding
        /// both by their template part names. A part that is not found is skipped.
        /// </summary>
        private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is not ToolBar toolBar)
            {
                return;
            }

            if (toolBar.Template.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }

            if (toolBar.Template.FindName("MainPanelBorder", toolBar) is FrameworkElement mainPanelBorder)
            {
                mainPanelBorder.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Any close, including the close button, overwrites a result a command set earlier, so
        /// only a hidden window reports a non-Cancel result.
        /// </summary>
        private void BuildingModelWizard_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DlgResult = DlgResultEnum.Cancel;
        }
    }
}
