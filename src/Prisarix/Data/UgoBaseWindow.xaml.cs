/*
 * A picker window that shows the repository's categories as a sorted tree and the selected
 * category's items in a list. Clicking an item stores it in SelectedItem and closes the window
 * with DialogResult true. InitUgoBaseWnd must run first, because it supplies the repository that
 * the other members read. Update rebuilds the tree whenever the repository, filter or sort table
 * changes. Category paths, held as lists of names, let a caller save and restore the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.SaveFormPosition;
using Prisarix.Utils;

#pragma warning disable RECS0092 // Convert field to readonly

namespace Prisarix.Data
{
    /// <summary>
    /// Логика взаимодействия для UgoBaseWindow.xaml
    /// </summary>
    public sealed partial class UgoBaseWindow 
    {
        /// <summary>
        /// The filter the window was opened with; HasUgoFilter and HasDbFilter test its two
        /// non-None values.
        /// </summary>
        public enum UgoWindowFilterType
        {
            None = 0, FromUgo = 1, FromDB = 2
        }

        private readonly IUgoFileService _ugoFileService ;
        private readonly IUgoBaseComponent _ugoBaseComponent ;
        /// <summary>
        /// Assigned in InitUgoBaseWnd, which must be called before any member that reads the
        /// repository.
        /// </summary>
        private IUgoRepository _repository;
        
        public UgoBaseWindow()
        {
            _ugoFileService = CwPlatform.ResolveNotNull<IUgoFileService>();
            _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();

            InitializeComponent();

            EvviVelEscUnregistrator.UnregisterEscInEvviVel(_closeBtn);
            // Removed again in UgoBase_Closed; otherwise the sorter would still reference and call
            // into the closed window.
            _ugoFileService.UgoSorter.SortTableChanged += dbSorter_SortTableChanged;
        }

        #region Properties: ListBox, TreeControl

        private System.Windows.Controls.ListBox ListBox => _listBox ?? throw new NullReferenceException();
        private Studio.WPF.TreeControl.TreeControl TreeControl => _treeControl ?? throw new NullReferenceException();

        #endregion

        #region InitUgoBaseWnd(...)

        /// <summary>
        /// The repository is stored before Update, which reads its roots to rebuild the tree.
        /// </summary>
        internal void InitUgoBaseWnd(IUgoRepository repository, UgoWindowFilterType filterType)
        {
            FilterType = filterType;
            _repository = repository;
            LastUsedUgoList = repository.LastUsedUgoList;
            Update();
            TreeControl.ExpandAll();
        }

        #endregion

        #region IsBackable

        internal bool IsBackable { get; set; }

        #endregion

        #region IsUseDbFilters

        public bool IsUseDbFilters
        {
            get { return _ugoBaseComponent.IsUseDbFilters; }
            set
            {
                _ugoBaseComponent.IsUseDbFilters = value;
                // The selected path is captured before RegenTree and Update rebuild the tree, then
                // passed to SetLastSelected to select the node with the same names in the new
                // tree.
                var selectedCategory = GetSelectedCategory();
                _repository.RegenTree();
                Update();
                SetLastSelected(selectedCategory);
            }
        }

        #endregion

        #region FilterType

        public UgoWindowFilterType FilterType { get; private set;}

        #endregion
#pragma warning restore RECS0092 // Convert field to readonly

        #region HasUgoFilter

        public bool HasUgoFilter => FilterType == UgoWindowFilterType.FromUgo;

        #endregion

        #region HasDbFilter

        public bool HasDbFilter => FilterType == UgoWindowFilterType.FromDB;

        #endregion

        #region CloseButtonName

        public string CloseButtonName => IsBackable ? CadToolwareLocalizationDictionary.Назад.GetLocalizedString() : PlatformLocalizationDictionary.Закрыть.GetLocalizedString();

        #endregion

        #region _treeControl_SelectionChanged(...)
        private void _treeControl_SelectionChanged(object sender, EventArgs e)
        {
            // Cleared first so that every early return leaves no category selected; it is set only
            // after the list is refilled.
            SelectedCategory = null;
            if (!TreeControl.SelectedItems.Any()) return;
           
            if (!(TreeControl.SelectedItems[0] is CatalogItem catalogItem)) return;
            if (ListBox.ItemsSource == null) return;

            // The UgoList resource is refilled in place, so its collection-change notifications
            // update bound views; it receives the category's own items plus those of its nested
            // categories.
            var list = Resources["_ugoList"] as UgoList;
            list!.Clear();
            foreach (var tag in catalogItem.ChildrenTag)
            {
                list.Add(tag);
            }

            SelectedCategory = catalogItem;
        }
        #endregion

        #region SelectedCategory

        public IItem SelectedCategory { get; private set; }

        #endregion

        #region Update()
        /// <summary>
        /// Rebuilds from scratch: clears the tree, applies the sorter's current sort table, marks
        /// each repository root sorted before adding it, then expands every node.
        /// </summary>
        private void Update()
        {
            TreeControl.ClearTree();

            TreeControl.SortTable = _ugoFileService.UgoSorter.SortTable;
            TreeControl.Sorting = Studio.WPF.TreeControl.SortOrder.One;
            foreach (var root in _repository.Roots)
            {
                root.IsSorted = true;
                TreeControl.AddRoot(root);
            }

            TreeControl.ExpandAll();
        }
        #endregion

        #region _listBox_MouseClick(...)
        /// <summary>
        /// The item comes from the clicked element's DataContext; if that is not UgoItemData,
        /// SelectedItem becomes null and the window stays open. Setting DialogResult requires the
        /// window to be shown with ShowDialog.
        /// </summary>
        private void _listBox_MouseClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender is System.Windows.FrameworkElement fe)
            {
                SelectedItem = fe.DataContext as UgoItemData;
            }

            if (SelectedItem == null) return;
            
            DialogResult = true;
            Close();
        }
        #endregion

        #region SelectedItem

        internal UgoItemData SelectedItem { get; private set; }

        #endregion

        #region LastUsedUgoList

        public IEnumerable LastUsedUgoList { get; set; }

        #endregion

        #region _addFileItem_Click и _reloadItem_Click
        private void _addFileItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _ugoFileService.ShowWizard();
            _repository.Reload();
            Update();
        }

        private void _reloadItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _repository.Reload();
            Update();
            TreeControl.ExpandAll();
        }
        #endregion

        #region _updateMenuItem_Click(...)
        private void _updateMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Collects Data from whatever each root's ChildrenTag currently holds, covering its
            // nested categories, and hands the combined list to the base component.
            var ugoDataList = new List<Prisarix.Acad.WoUgoData>();

            foreach (var root in _repository.Roots)
            {
                ugoDataList.AddRange(root.ChildrenTag.Select(tag => tag.Data));
            }
            
            _ugoBaseComponent.ReloadUgo(ugoDataList);
        }
        #endregion

        #region SetLastSelected(...)
        /// <summary>
        /// A null or empty path skips the search; if SelectedCategory is still null afterwards and
        /// roots exist, the first root is selected instead.
        /// </summary>
        internal void SetLastSelected(List<string> lastSelectedPath)
        {
            if (lastSelectedPath is { Count: > 0 })
            {
                SelectTreeItem(lastSelectedPath, TreeControl.RootList);
            }

            if (SelectedCategory == null && _repository.Roots.Count > 0)
            {
                TreeControl.SelectItem(_repository.Roots[0]);
            }
        }
        
        /// <summary>
        /// Matches the path one name per tree level and consumes the caller's list by removing each
        /// matched head. Example: path [A, B] finds root A with count 2, so A is removed and the
        /// search recurses into A's children with [B], where a child named B is selected and stored
        /// as SelectedCategory. A name with no match leaves the selection unchanged.
        /// </summary>
        private void SelectTreeItem(IList<string> categoryName, IEnumerable<IItem> rootList)
        {
            if (categoryName.Count == 0) return;
            var searchTerm = categoryName[0];
            foreach (var item in rootList)
            {
                if (item.Text != searchTerm) continue;
                if (categoryName.Count == 1)
                {
                    TreeControl.SelectItem(item);
                    SelectedCategory = item;
                    return;
                }
                categoryName.RemoveAt(0);
                if (item is not IItemComposite composite) continue;
                SelectTreeItem(categoryName, composite.Children);
            }
        }

        internal List<string> GetSelectedCategory()
        {
            // Builds the path leaf-first by following Parent links while they are ItemComposite,
            // then reverses it. Example: B under A under R gives [B, A, R], returned as [R, A, B],
            // the form SetLastSelected expects.
            if (SelectedCategory == null) return new List<string>();
            var returnList = new List<string> { SelectedCategory.Text };
            if (SelectedCategory.Parent is ItemComposite parentComposite)
            {
                returnList.Add(parentComposite.Text);
                while (parentComposite.Parent is ItemComposite parParentComposite)
                {
                    parentComposite = parParentComposite;
                    returnList.Add(parentComposite.Text);
                }
            }
            returnList.Reverse();
            return returnList;
        }
        #endregion

        #region _sortUgoMenuItem_Click(...)
        private void _sortUgoMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        	_ugoFileService.EditUgoCategoriesOrder();
        }
        #endregion

        #region dbSorter_SortTableChanged(...)
        private void dbSorter_SortTableChanged(object sender, EventArgs e)
        {
            // The tree is rebuilt only when the user answers Yes to the localized prompt.
            if (CwPlatform.ResolveNotNull<IMessageBox>().Show(
                    CadToolwareLocalizationDictionary.ИзменилисьНастройкиСортировки_ПерестроитьОтображение_.GetLocalizedString(),
                    CadToolwareLocalizationDictionary.Сортировка.GetLocalizedString(),
                    Platform.PlatformIfaces.MessageBoxButton.YesNo,
                    Platform.PlatformIfaces.MessageBoxImage.Question) != Platform.PlatformIfaces.DialogResult.Yes) return;
           
            Update();
            TreeControl.ExpandAll();
        }
        #endregion

        private void UgoBase_Closed(object sender, EventArgs e)
        {
            _ugoFileService.UgoSorter.SortTableChanged-= dbSorter_SortTableChanged;
            _ugoBaseComponent.OnNeedSave();
        }

        private void FrameworkElement_OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only toolbars are changed: the overflow area is hidden and the main panel border
            // margin removed, each only if the template contains that named part.
            if (!(sender is System.Windows.Controls.ToolBar toolBar)) return;

            if (toolBar.Template.FindName("OverflowGrid", toolBar) is System.Windows.FrameworkElement overflowGrid)
            {
                overflowGrid.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (toolBar.Template.FindName("MainPanelBorder", toolBar) is System.Windows.FrameworkElement mainPanelBorder)
            {
                mainPanelBorder.Margin = new System.Windows.Thickness(0.0);
            }
        }

        private void UgoBaseWindow_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes without setting DialogResult, so no selection is confirmed.
            if (e != null && e.Key == System.Windows.Input.Key.Escape)
            {
                Close();
            }
        }
    }
}
