/*
 * Dialog that edits an ImportProfileBase bound as its DataContext. Both buttons save the profile,
 * and DialogResult tells the caller whether Import or Close was pressed. The strategy button
 * collects candidate import strategies for a column's data type, puts the column's current
 * strategy first and lets the user pick one. The grid handlers give single-click editing: a click
 * on an editable cell commits the row of the previously clicked cell, then focuses and selects the
 * new one. They share _previousCell and isManualEditCommit for that purpose.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Microsoft.Win32;
using Prisarix.Data.ExcelImpoter.ImportStrategies;
using Prisarix.Data.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data.ExcelImpoter
{
    public sealed partial class ImportProfileWindow : Window
    {
        /// <summary>
        /// Set only while CommitPrevCellValue runs its own CommitEdit, so a nested call during that
        /// commit does nothing.
        /// </summary>
        private bool isManualEditCommit;

        /// <summary>
        /// Last editable cell that was clicked; null until the first click, so the first click
        /// commits nothing.
        /// </summary>
        private DataGridCell? _previousCell;
        private ImportProfileBase ImportProfile { get; }

        public ImportProfileWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// DataContext is assigned after InitializeComponent so the XAML bindings resolve against
        /// the profile.
        /// </summary>
        public ImportProfileWindow(ImportProfileBase importProfile)
        {
            ImportProfile = importProfile;
            InitializeComponent();
            DataContext = ImportProfile;
            ImportProfile.AutoSet();

        }

        /// <summary>
        /// The profile is saved even on Close, so edits survive a cancelled dialog; only
        /// DialogResult differs from ImportClick.
        /// </summary>
        private void CloseClick(object sender, RoutedEventArgs e)
        {
            ImportProfile.Save();
            DialogResult = false;
            Close();
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            ImportProfile.Save();
            DialogResult = true;
            Close();
        }

        public void Init()
        {
        }

        /// <summary>
        /// Only buttons whose DataContext is a column profile are handled; others are ignored.
        /// </summary>
        private void EditStrategyClickClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button?.DataContext is not ColumnDataFieldImportProfile columnProfile) return;

            var strategiesResolver = StrategiesResolverCreator.GetStrategiesResolver(columnProfile.DataType);
            List<IColumnImportStrategy> strategies = strategiesResolver!.GetColumnStrategiesByType(columnProfile, ImportProfile);
            // An existing strategy goes to index 0. If a candidate of the same type exists, that
            // candidate is replaced by the existing instance so its settings are kept; if none
            // matches, all candidates are dropped and only the current strategy is offered.
            if (columnProfile.ImportStrategy != null)
            {
                var currentStrategyType = columnProfile.ImportStrategy.GetType();
                if (strategies.All(strategy => strategy.GetType() != currentStrategyType))
                {
                    strategies.Clear();
                }
                else
                {
                    strategies.RemoveAll(strategy => strategy.GetType() == currentStrategyType);
                }
                strategies.Insert(0, columnProfile.ImportStrategy);
            }

            // No candidates and no current strategy leaves nothing to choose, so no dialog is
            // shown.
            if (strategies.Count == 0)
            {
                return;
            }

            var strategyCustomiseForm = new StrategyCustomiseForm(strategies);
            strategyCustomiseForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
            // The dialog's selection is assigned unconditionally once the dialog returns.
            columnProfile.ImportStrategy = strategyCustomiseForm.SelectedStrategy;
        }

        /// <summary>
        /// Commits the whole row, not only the cell, of the last clicked cell.
        /// </summary>
        void CommitPrevCellValue(DataGrid dataGrid)
        {
            if (_previousCell != null && !isManualEditCommit)
            {
                isManualEditCommit = true;
                dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
                isManualEditCommit = false;
            }
        }

        void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Read-only cells and cells already in edit mode keep the grid's default click
            // behaviour.
            if (sender is not DataGridCell { IsReadOnly: false, IsEditing: false } cell)
            {
                return;
            }

            var dataGrid = FindVisualParent<DataGrid>(cell);
            // The earlier cell's pending edit is written before _previousCell moves to the new
            // cell.
            CommitPrevCellValue(dataGrid!);

            _previousCell = cell;
            if (!cell.IsFocused)
            {
                cell.Focus();
            }

            if (dataGrid == null)
            {
                return;
            }

            // In full-row mode the row is selected, otherwise just the cell; a target that is
            // already selected is left as it is.
            if (dataGrid.SelectionUnit == DataGridSelectionUnit.FullRow)
            {
                var row = FindVisualParent<DataGridRow>(cell);
                if (row is not { IsSelected: false }) return;
                row.IsSelected = true;
            }
            else
            {
                if (cell.IsSelected) return;
                cell.IsSelected = true;
            }
        }

        /// <summary>
        /// Walks up the visual tree starting at element itself, so element is returned when it is
        /// already a T; returns null at the root or when a parent is not a UIElement.
        /// </summary>
        private static T? FindVisualParent<T>(UIElement element)
            where T : UIElement
        {
            UIElement? parent = element;
            while (parent != null)
            {
                if (parent is T correctlyTyped)
                {
                    return correctlyTyped;
                }

                parent = VisualTreeHelper.GetParent(parent) as UIElement;
            }

            return null;
        }
    }

}
