/*
 * A WPF user control for editing a tree of illumination schemes. SetRoot supplies the settings
 * root that the tree shows. Four relay commands add an entry, delete one, add a standard scheme,
 * and place the selected scheme's legend on the CAD drawing. Tree selection drives everything:
 * SelectedItem is the first selected node, and SelectedScheme maps it to its scheme. The selection
 * handler passes the node to the property grid, raises SelectedSchemeChanged and makes WPF
 * re-check every command. Property grid edits re-sort and reload the tree, keeping expansion and
 * selection, and then raise PropertyValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Utils;
using ICommand = System.Windows.Input.ICommand;

namespace Prisarix.Electrica.Calc.LightCalcPM
{
    /// <summary>
    /// Представляет компонент-редактор деревьев освещенности.
    /// </summary>
    public sealed partial class LegendEditorControl : UserControl
    {
        /// <summary>
        /// Places the legend of a chosen scheme on the drawing; only InstallOnPlan uses it.
        /// </summary>
        private readonly IIlluminationMapLegendSetter _legendSetter;
        /// <summary>
        /// Queried both by the InstallOnPlan command's canExecute and by InstallOnPlan itself, and
        /// it wraps the legend placement call.
        /// </summary>
        private readonly Acad.ICadInteractionFromDialogService _cadInteractionFromDialogService;

        /// <summary>
        /// Инициализирует экземпляр <see cref="LegendEditorControl"/>.
        /// </summary>
        public LegendEditorControl()
        {
            InitializeComponent();

            // Both services are resolved from the platform container here, because the control has
            // only a parameterless constructor for XAML.
            _legendSetter = CwPlatform.ResolveNotNull<IIlluminationMapLegendSetter>();
            _cadInteractionFromDialogService = CwPlatform.ResolveNotNull<Acad.ICadInteractionFromDialogService>();

            // Add stays enabled unless a leaf illumination entry is selected. With nothing
            // selected, the settings root or a scheme selected, Add has something to create.
            AddCommand = new RelayCommand(
                execute: delegate { Add(); },
                canExecute: delegate { return SelectedItem is not IlluminationItem; });

            // The settings root itself can never be deleted; only a scheme or an illumination
            // entry can.
            DeleteCommand = new RelayCommand(
                execute: delegate { Delete(); },
                canExecute: delegate
                {
                    var selected = SelectedItem;
                    return selected is IlluminationRootItem || selected is IlluminationItem;
                });

            AddStandardCommand = new RelayCommand(
                execute: delegate { AddStandard(); },
                canExecute: delegate { return CanExecuteAddStandardCommand(); });

            // A null SelectedScheme makes the lifted comparison false, so the command is disabled
            // with no selection. It is also disabled for an empty scheme or when the CAD window
            // cannot be reached.
            InstallOnPlanCommand = new RelayCommand(
                execute: delegate { InstallOnPlan(); },
                canExecute: delegate { return SelectedScheme?.Items.Count > 0 && _cadInteractionFromDialogService.CanAccessCadWindow(); });

            // Every grid edit refreshes the tree before outside listeners are told, so sorting
            // reflects the new value when they react.
            PropertyGridControl.PropertyValueChanged += delegate(object _, PropertyGridValueChangedEventArgs args)
            {
                Guard.ThrowIf.Argument.IsNull(args, nameof(args));

                RefreshTree();
                PropertyValueChanged?.Invoke(this, args);
            };
        }

        /// <summary>
        /// Событие, возникающее при выборе схемы. Может быть <see langword="null"/>.
        /// </summary>
        public event EventHandler<IlluminationRootItem>? SelectedSchemeChanged;

        /// <summary>
        /// Событие, возникающее при изменении данных схем. Может быть <see langword="null"/>.
        /// </summary>
        public event EventHandler? PropertyValueChanged;

        /// <summary>
        /// Получает команду добавления схемы освещенности.
        /// </summary>
        public ICommand AddCommand { get; }

        /// <summary>
        /// Получает команду удаления схемы освещенности.
        /// </summary>
        public ICommand DeleteCommand { get; }

        /// <summary>
        /// Получает команду добавления стандартной схемы освещенности.
        /// </summary>
        public ICommand AddStandardCommand { get; }

        /// <summary>
        /// Получает команду установки легенды интенсивности освещенности на чертеж.
        /// </summary>
        public ICommand InstallOnPlanCommand { get; }

        /// <summary>
        /// Null until SetRoot is called. Until then, root-level Add and AddStandard do nothing and
        /// AddStandardCommand stays disabled.
        /// </summary>
        private IlluminationRootItemBase? IlluminationSettings { get; set; }

        /// <summary>
        /// Example: selecting an entry under scheme A yields A. Selecting A yields A. Selecting the
        /// settings root or nothing yields null.
        /// </summary>
        private IlluminationRootItem? SelectedScheme => SelectedItem switch
        {
            IlluminationRootItem schemeItem => schemeItem,
            IlluminationItem illuminationItem => illuminationItem.Parent as IlluminationRootItem,
            _ => null
        };

        /// <summary>
        /// Only the first selected node counts, even when several are selected.
        /// </summary>
        private IItem? SelectedItem => SchemeTree.SelectedItems.FirstOrDefault();

        /// <summary>
        /// Устанавливает корневой тег.
        /// </summary>
        public void SetRoot(IlluminationRootItemBase root)
        {
            IlluminationSettings = root;
            SchemeTree.SingleRoot = root;
        }

        /// <summary>
        /// Выбирает указанную схему.
        /// </summary>
        public void SelectScheme(IlluminationRootItem scheme)
        {
            SchemeTree.SelectItem(scheme);
        }

        /// <summary>
        /// Обновляет дерево, сохраняя текущий выделенный элемент.
        /// </summary>
        private void RefreshTree()
        {
            var selected = SelectedItem;
            // The refresh runs only when the selection's parent is a scheme, that is, when an
            // illumination entry is selected. In every other case the tree is left as is.
            if (selected?.Parent is IlluminationRootItem root)
            {
                // The order matters. The expand state is saved before the reload and restored
                // after it, and the entry is reselected, so the rebuilt tree shows the same view.
                SchemeTree.SaveCurrentExpandState();

                root.SortChildren();
                SchemeTree.ReloadTree();

                SchemeTree.LoadLastExpandState();
                SchemeTree.SelectItem(selected);
            }
        }

        /// <summary>
        /// Добавляет схему освещенности к текущей.
        /// </summary>
        private void Add()
        {
            var selected = SelectedItem;
            // Worked cases: no selection or the root selected adds an empty scheme to the root, a
            // scheme selected adds an entry via AddUniqueIllumination, and any other composite
            // gets a plain IlluminationItem.
            if (selected == null || Equals(selected, IlluminationSettings))
            {
                if (IlluminationSettings == null)
                {
                    return;
                }
                IlluminationSettings.Children.Add(new IlluminationRootItem());
                return;
            }

            if (selected is IlluminationRootItem schemeItem)
            {
                schemeItem.AddUniqueIllumination();
                return;
            }

            if (selected is IItemComposite composite)
            {
                composite.Children.Add(new IlluminationItem());
            }
        }

        /// <summary>
        /// Удаляет схему освещенности.
        /// </summary>
        private void Delete()
        {
            var selected = SelectedItem;
            // Nodes without a parent, such as the root or an empty selection, are ignored.
            if (selected?.Parent is not { } parent)
            {
                return;
            }

            parent.Children.Remove(selected);

            // Raised here directly, because a removal does not go through the property grid's
            // change event.
            PropertyValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void AddStandard()
        {
            if (IlluminationSettings == null)
            {
                return;
            }

            var newScheme = StandardIlluminationScheme.Create();
            IlluminationSettings.Children.Add(newScheme);
            // The new scheme is selected and expanded so that its entries are visible at once.
            SchemeTree.SelectItem(newScheme);
            SchemeTree.ExpandSelected();
        }

        /// <summary>
        /// Устанавлиет легенду на план.
        /// </summary>
        private void InstallOnPlan()
        {
            // These guards repeat the canExecute checks, because Execute can be invoked without
            // them.
            var scheme = SelectedScheme;
            if (scheme == null)
            {
                return;
            }

            if (!_cadInteractionFromDialogService.CanAccessCadWindow())
            {
                return;
            }

            // The scheme is captured before the call, so the placement uses the scheme that was
            // selected when the command ran.
            _cadInteractionFromDialogService.RunWithCadAccess(() => _legendSetter.InstallByUser(scheme));
        }

        private bool CanExecuteAddStandardCommand()
        {
            if (IlluminationSettings == null)
            {
                return false;
            }

            // True only if every root child is a scheme and none is standard. An empty root gives
            // true, and any non-scheme child disables the command.
            return IlluminationSettings.Children.All(item => item is IlluminationRootItem rootItem && !StandardIlluminationScheme.IsStandard(rootItem));
        }

        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            // For removing overflow button from list of used buttons.
            if (sender is not ToolBar toolbar)
            {
                return;
            }

            // Template parts are looked up by name, and any part that is missing is simply
            // skipped.
            var overflowGrid = toolbar.Template.FindName("OverflowGrid", toolbar) as FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }

            var mainPanelBorder = toolbar.Template.FindName("MainPanelBorder", toolbar) as FrameworkElement;
            if (mainPanelBorder != null)
            {
                mainPanelBorder.Margin = new Thickness(0);
            }
        }

        #region Tree event handlers

        private void _treeControl_SelectedItemChanged(object sender, EventArgs eventArgs)
        {
            var selectedItem = SelectedItem;
            var selectedScheme = SelectedScheme;

            if (selectedScheme != null)
            {
                // Raised only when a scheme can be derived; selecting the root or clearing the
                // selection does not raise it.
                SelectedSchemeChanged?.Invoke(this, selectedScheme);
            }

            // The property grid receives the selected node even when it is null.
            PropertyGridControl.Select(selectedItem);
            // Every canExecute depends on the selection, so WPF is asked to re-query all commands.
            CommandManager.InvalidateRequerySuggested();
        }

        #endregion
    }
}
