/*
 * Swaps the PropertyViewModel that arrives as data context for a DataSourceEditorViewModel
 * wrapping it, and writes the combo box selection back to the bound source only when the drop-down
 * closes or Enter or Right is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Data.Editor
{
    /// <summary>
    /// Interaction logic for DataSourcesEditor.xaml
    /// </summary>
    public partial class DataSourcesEditor
    {
        /// <summary>
        /// Редактор источников данных
        /// </summary>
        public DataSourcesEditor()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Реакция на изменение контекста данных
        /// </summary>
        /// <param name="sender">Объект вызвавший событие</param>
        /// <param name="dependencyPropertyChangedEventArgs">Аргументы</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Assigning DataContext here raises this event again, but the new value is a
            // DataSourceEditorViewModel, so the pattern match fails and the wrapping happens only
            // once.
            if (dependencyPropertyChangedEventArgs.NewValue is PropertyViewModel viewModel)
                DataContext = new DataSourceEditorViewModel(viewModel);
        }

        private static void UpdateComboboxSelectedDataSource(object sender)
        {
            // Only a ComboBox sender is handled; the SelectedItem binding expression is pushed to
            // the source, which ends up in DataSourceEditorViewModel.DataSource.
            if (sender is ComboBox comboBox)
                comboBox.GetBindingExpression(Selector.SelectedItemProperty).UpdateSource();
        }

        private void UIElement_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter and Right commit the selection; any other key leaves the source untouched
            // by this handler.
            if (e.Key == Key.Enter || e.Key == Key.Right)
                UpdateComboboxSelectedDataSource(sender);
        }

        private void ComboBox_OnDropDownClosed(object sender, System.EventArgs e)
        {
            UpdateComboboxSelectedDataSource(sender);
        }
    }
}
