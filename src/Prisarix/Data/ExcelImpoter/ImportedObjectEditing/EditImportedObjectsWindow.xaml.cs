/*
 * A dialog that shows imported objects in a tree and their properties in a grid whose advanced
 * menu is the conflict resolver. Selecting tree items feeds the grid. Before an edit, the importer
 * saves the current field values of the selected imported objects, and after the edit it clears
 * the conflict markers for that property on them. Unless the window was closed with OK or the
 * close button, closing cancels the import for every composite root in the tree.
 * SupportsContinuation raises change notifications so it can be bound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Prisarix.Common.Extensions;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExcelImpoter.ImportedObjectEditing
{
    /// <summary>
    /// Логика взаимодействия для EditImportedObjectsWindow.xaml
    /// </summary>
    public partial class EditImportedObjectsWindow : INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the three-argument constructor; the parameterless one leaves it null and
        /// subscribes no handlers.
        /// </summary>
        private readonly AdvancedExcelImporter _advancedExcelImporter;

        private bool _supportsContinuation;

        /// <summary>
        /// Set by the close button so that Window_Closed keeps the import even though DialogResult
        /// is not set.
        /// </summary>
        private bool saveAndExit;

        /// <summary>
        /// Инициализирует новый экземпляр окна EditImportedObjectsWindow
        /// </summary>
        public EditImportedObjectsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Инициализирует новый экземпляр окна EditImportedObjectsWindow
        /// </summary>
        /// <param name="resolverMenu">Меню</param>
        /// <param name="advancedExcelImporter"></param>
        /// <param name="supportsContinuation"></param>
        public EditImportedObjectsWindow(AdditionalResolveMenuAttribute resolverMenu, AdvancedExcelImporter advancedExcelImporter, bool supportsContinuation)
        {
            _advancedExcelImporter = advancedExcelImporter;
            // Must run before the subscriptions below, since TreeControl and DbPropertyPageControl
            // throw while their backing fields are unset.
            InitializeComponent();
            TreeControl.SelectionChanged += ExplorerSelectedItemChanged;
            DbPropertyPageControl.AdvancedOptionsMenu = resolverMenu;
            DbPropertyPageControl.PropertyValueChanged += OnPropertyChanged;
            DbPropertyPageControl.BeforePropertyValueChanged += OnBeforePropertyChanged;
            // Assigned through the property so a true value raises PropertyChanged.
            SupportsContinuation = supportsContinuation;
        }

        /// <summary>
        /// Дерево импортированных объектов
        /// </summary>
        private Studio.WPF.TreeControl.TreeControl TreeControl => _treeControl ?? throw new NullReferenceException();

        /// <summary>
        /// Таблица свойств выбранных объектов
        /// </summary>
        private Studio.WPF.PropertyGrid.PropertyGridView DbPropertyPageControl => _dbPropertyPageControl ?? throw new NullReferenceException();

        /// <summary>
        /// Поддерживает продолжение импорта
        /// </summary>
        public bool SupportsContinuation
        {
            get => _supportsContinuation;
            set
            {
                // Notification is raised only on an actual change.
                if (value != _supportsContinuation)
                {
                    _supportsContinuation = value;
                    OnPropertyChanged(nameof(SupportsContinuation));
                }
            }
        }

        /// <summary>
        /// Дерево объектов доступа к данным
        /// </summary>
        public void SetData(IEnumerable<ItemComposite> roots)
        {
            // All roots are added first, then the whole tree is expanded once.
            foreach (var root in roots) TreeControl.AddRoot(root);
            TreeControl.ExpandAll();
        }

        /// <summary>
        /// Событие изменения свойства объекта
        /// </summary>
        /// <param name="sender">таблица свойств</param>
        /// <param name="eventArgs">Аргументы</param>
        private void OnPropertyChanged(object sender, Studio.Forms.PropertyGridValueChangedEventArgs eventArgs)
        {
            // After an edit, the conflict markers for the edited property are removed from every
            // imported object in the selection.
            _advancedExcelImporter.RemoveConflictedFields(TreeControl.GetItemsInSelected<ImportedObject>(true).Select(ido => ido.Object), eventArgs.PropertyDescriptor.Name);
        }

        /// <summary>
        /// Событие перед изменением свойства объекта
        /// </summary>
        /// <param name="sender">таблица свойств</param>
        /// <param name="eventArgs">Аргументы</param>
        private void OnBeforePropertyChanged(object sender, Studio.Forms.PropertyGridValueChangedEventArgs eventArgs)
        {
            // Runs before the value changes, so the importer records the values as they were
            // before the edit for the same selection.
            _advancedExcelImporter.SaveCurrentFieldsValues(TreeControl.GetItemsInSelected<ImportedObject>(true).Select(ido => ido), eventArgs.PropertyDescriptor.Name);
        }

        /// <summary>
        /// Изменён выбор в эдиторе дерева доступа к данным
        /// </summary>
        /// <param name="sender">объект являющийся источником</param>
        /// <param name="e">Аргументы события</param>
        private void ExplorerSelectedItemChanged(object sender, EventArgs e)
        {
            // With an empty selection the grid is cleared, then control falls through to the else
            // branch, which calls SelectObjects with an empty array.
            if (TreeControl.SelectedItems.Length == 0)
            {
                DbPropertyPageControl.Select(null);
            }

            // A single ImportedObject shows its own Object; several items, or one item of another
            // kind, show every ImportedObject collected from the selection.
            if (TreeControl.SelectedItems.Length == 1 && TreeControl.SelectedItems[0] is ImportedObject)
            {
                var importedObject = (ImportedObject) TreeControl.SelectedItems[0];
                DbPropertyPageControl.Select(importedObject.Object);
            }
            else
            {
                var list = new List<IItem>();
                list.AddRange(TreeControl.GetItemsInSelected<ImportedObject>(true).Select(ido => ido.Object));
                DbPropertyPageControl.SelectObjects(list.ToArray());
            }
        }

        /// <summary>
        /// Обработчик кнопки закрытия формы
        /// </summary>
        /// <param name="sender">Объект - инициатор события</param>
        /// <param name="e">Аргументы события RoutedEventArgs</param>
        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            // Closes without setting DialogResult, so the flag is what stops Window_Closed from
            // cancelling.
            saveAndExit = true;
            Close();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // DialogResult true also makes Window_Closed keep the import.
            DialogResult = true;
            Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Neither flag is set, so Window_Closed cancels the import for all roots.
            Close();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (saveAndExit) return;

            // A DialogResult of false or unset falls through to cancellation.
            if (DialogResult.HasValue && DialogResult.Value) return;
            // Only roots that are IItemComposite are cancelled; others are skipped.
            foreach (var item in TreeControl.RootList.OfType<IItemComposite>())
            {
                _advancedExcelImporter.CancelImport(item);
            }
        }
    }
}
