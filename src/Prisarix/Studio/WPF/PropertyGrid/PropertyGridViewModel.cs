/*
 * Turns the properties of one edited object into grouped rows for a WPF property grid and passes
 * row events on to the grid's owner. Changing the object, the tab mode, the tab name, the image
 * provider or the action menu calls Reload. Reload detaches and resets the old rows, builds a
 * PropertyViewModel for each browsable property on this tab, groups the rows into categories and
 * sorts those categories. Selection is driven by the rows: a row's IsSelected change sets
 * SelectedProperty, which in turn unselects the previous row. Several descriptors are edited
 * together through a MergeTypeDescriptor whose properties are filled before it is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Prisarix.Kit.CategoryOrderService;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.PropertyGrid.Merge;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Модель для PropertyGrid: строки свойств редактируемого объекта, собранные по категориям,
    /// выделенное свойство, кнопки панели инструментов и события изменения значений.
    /// <para>
    /// Грид на вкладке (<see cref="IsOnTab"/>) показывает только свойства своей вкладки
    /// (<see cref="Tab"/>), грид без вкладок – все свойства.
    /// </para>
    /// </summary>
    public sealed class PropertyGridViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all rows of the current object. Reload cleans it before building new rows.
        /// </summary>
        private readonly EditorManager _editorManager = new EditorManager();
        /// <summary>
        /// The same rows as in Categories, kept flat in the order the descriptor returned them.
        /// </summary>
        private readonly List<PropertyViewModel> _rows = new List<PropertyViewModel>();

        private ICustomTypeDescriptor _selectedItem;
        private PropertyViewModel _selectedProperty;
        private bool _isOnTab;
        private string _tab = string.Empty;
        private bool _showDescription = true;
        private bool _showToolbar = true;
        private IPropertyImageProvider _propertyImageProvider;
        private AdvancedMenuItemAttribute _advancedOptionsMenu;

        /// <summary>
        /// Категории свойств в порядке показа.
        /// </summary>
        public ObservableCollection<PropertyCategory> Categories { get; } = new ObservableCollection<PropertyCategory>();

        /// <summary>
        /// Строки всех показанных свойств в порядке показа.
        /// </summary>
        public IReadOnlyList<PropertyViewModel> Properties => _rows;

        /// <summary>
        /// Кнопки панели инструментов грида.
        /// </summary>
        public ObservableCollection<object> ToolbarItems { get; } = new ObservableCollection<object>();

        /// <summary>
        /// Редактируемый объект (описатель его свойств); null – грид пуст.
        /// </summary>
        public ICustomTypeDescriptor SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Assigning even the same object rebuilds every row and drops the selected row.
                _selectedItem = value;
                Reload();
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Выделенная строка свойства.
        /// </summary>
        public PropertyViewModel SelectedProperty
        {
            get => _selectedProperty;
            private set
            {
                if (ReferenceEquals(_selectedProperty, value))
                {
                    return;
                }

                var old = _selectedProperty;
                _selectedProperty = value;
                // Clearing the old row's IsSelected raises its PropertyChanged, which reaches
                // RowPropertyChanged. Because _selectedProperty already holds the new row, that
                // callback leaves it alone.
                if (old != null && !ReferenceEquals(old, value))
                {
                    old.IsSelected = false;
                }

                OnPropertyChanged(nameof(SelectedProperty));
            }
        }

        /// <summary>
        /// Грид стоит на вкладке и показывает только свойства вкладки <see cref="Tab"/>.
        /// </summary>
        public bool IsOnTab
        {
            get => _isOnTab;
            set
            {
                if (_isOnTab == value)
                {
                    return;
                }

                _isOnTab = value;
                Reload();
                OnPropertyChanged(nameof(IsOnTab));
            }
        }

        /// <summary>
        /// Вкладка, свойства которой показывает грид на вкладке.
        /// </summary>
        public string Tab
        {
            get => _tab;
            set
            {
                // Null is stored as empty text, so null and empty name the same tab. A changed tab
                // rebuilds rows only while the grid is on a tab.
                var tab = value ?? string.Empty;
                if (_tab == tab)
                {
                    return;
                }

                _tab = tab;
                if (IsOnTab)
                {
                    Reload();
                }

                OnPropertyChanged(nameof(Tab));
            }
        }

        /// <summary>
        /// Показывать описание выделенного свойства.
        /// </summary>
        public bool ShowDescription
        {
            get => _showDescription;
            set
            {
                _showDescription = value;
                OnPropertyChanged(nameof(ShowDescription));
            }
        }

        /// <summary>
        /// Показывать панель инструментов.
        /// </summary>
        public bool ShowToolbar
        {
            get => _showToolbar;
            set
            {
                _showToolbar = value;
                OnPropertyChanged(nameof(ShowToolbar));
            }
        }

        /// <summary>
        /// Источник пиктограмм свойств; задается до выбора объекта.
        /// </summary>
        public IPropertyImageProvider PropertyImageProvider
        {
            get => _propertyImageProvider;
            set
            {
                // Rows receive the provider only when they are built, so the rebuild here is what
                // applies the change.
                _propertyImageProvider = value;
                Reload();
            }
        }

        /// <summary>
        /// Общее меню действий для строк свойств.
        /// </summary>
        public AdvancedMenuItemAttribute AdvancedOptionsMenu
        {
            get => _advancedOptionsMenu;
            set
            {
                _advancedOptionsMenu = value;
                Reload();
            }
        }

        /// <summary>
        /// Происходит после изменения значения свойства в гриде.
        /// </summary>
        public event PropertyGridValueChangedEventHandler PropertyValueChanged;

        /// <summary>
        /// Происходит перед изменением значения свойства в гриде.
        /// </summary>
        public event PropertyGridValueChangedEventHandler BeforePropertyValueChanged;

        /// <summary>
        /// Просит представление заново собрать панель инструментов.
        /// </summary>
        public event EventHandler ReloadToolbar;

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Сообщает об изменении значения свойства.
        /// </summary>
        public void InvokePropertyValueChanged(PropertyGridValueChangedEventArgs e)
        {
            PropertyValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Выбирает объединение описателей: один описатель выбирается как есть, несколько
        /// редактируются вместе (показываются их общие свойства).
        /// </summary>
        public void SetMergeTypeDescriptor(ICustomTypeDescriptor[] descriptors, bool isReadOnly)
        {
            // Null entries are dropped. If nothing is left, the grid is cleared. One remaining
            // descriptor is shown directly, and two or more are merged.
            var live = descriptors?.Where(d => d != null).ToArray() ?? new ICustomTypeDescriptor[0];
            if (live.Length == 0)
            {
                SelectedItem = null;
                return;
            }

            if (live.Length == 1)
            {
                SelectedItem = live[0];
                return;
            }

            // isReadOnly is passed only to the merge, so a single descriptor is shown without it.
            var merge = new MergeTypeDescriptor(live, isReadOnly);
            // Properties are filled before the merge is selected because Reload reads them
            // immediately.
            merge.FillProperties(CancellationToken.None);
            SelectedItem = merge;
        }

        /// <summary>
        /// Заново строит строки свойств текущего объекта (состав свойств мог измениться) и
        /// просит обновить панель инструментов.
        /// </summary>
        public void RefreshPropertyGrid()
        {
            // A merge keeps its own property list, so it is refilled before rows are rebuilt from
            // it.
            if (_selectedItem is MergeTypeDescriptor merge)
            {
                merge.FillProperties(CancellationToken.None);
            }

            // The selection is remembered by property name because Reload creates new row objects.
            // If a row with the same name is still there, it is selected again through IsSelected,
            // which sets SelectedProperty.
            var selectedName = _selectedProperty?.Property?.Name;
            Reload();
            if (selectedName != null)
            {
                var row = _rows.FirstOrDefault(r => r.Property?.Name == selectedName);
                if (row != null)
                {
                    row.IsSelected = true;
                }
            }

            ReloadToolbar?.Invoke(this, EventArgs.Empty);
        }

        private void Reload()
        {
            // Handlers are detached before the rows are reset, so old rows can no longer reach
            // this model's events.
            foreach (var row in _rows)
            {
                row.PropertyChanged -= RowPropertyChanged;
                row.InstanceValueChanged -= RowInstanceValueChanged;
                row.BeforeInstanceValueChanged -= RowBeforeInstanceValueChanged;
                row.Reset();
            }

            _rows.Clear();
            _editorManager.Clean();
            Categories.Clear();
            // The old rows are already detached, so unselecting one here does not come back
            // through RowPropertyChanged.
            SelectedProperty = null;

            var descriptor = _selectedItem;
            if (descriptor == null)
            {
                OnPropertyChanged(nameof(Properties));
                return;
            }

            var categories = new Dictionary<string, PropertyCategory>();
            foreach (PropertyDescriptor property in descriptor.GetProperties())
            {
                // Null, non-browsable and other-tab properties get no row.
                if (property == null || !property.IsBrowsable || !IsOnThisTab(property))
                {
                    continue;
                }

                var row = new PropertyViewModel(_editorManager, _propertyImageProvider) { IsVisible = true };
                row.Load(descriptor, property, true, _advancedOptionsMenu);
                row.PropertyChanged += RowPropertyChanged;
                row.InstanceValueChanged += RowInstanceValueChanged;
                row.BeforeInstanceValueChanged += RowBeforeInstanceValueChanged;

                // Properties without a category share the category with an empty name.
                var categoryName = property.Category ?? string.Empty;
                if (!categories.TryGetValue(categoryName, out var category))
                {
                    category = new PropertyCategory(categoryName);
                    categories.Add(categoryName, category);
                }

                row.PropertyCategory = category;
                category.Properties.Add(row);
                _rows.Add(row);
            }

            var comparison = GetCategoryComparison();
            // Categories are shown in the order given by the comparison, not in the order
            // properties were read. Rows inside a category keep the read order.
            foreach (var category in categories.Values.OrderBy(c => c.Name, Comparer<string>.Create(comparison)))
            {
                Categories.Add(category);
            }

            OnPropertyChanged(nameof(Properties));
        }

        /// <summary>
        /// Свойство показывается на гриде: грид без вкладок показывает все свойства, грид на
        /// вкладке – свойства с той же вкладкой.
        /// </summary>
        private bool IsOnThisTab(PropertyDescriptor property)
        {
            if (!IsOnTab)
            {
                return true;
            }

            // Tab names are compared exactly, case included. A property with no tab appears only
            // on a grid whose tab is empty or null.
            return (GetTab(property) ?? string.Empty) == (Tab ?? string.Empty);
        }

        private static string GetTab(PropertyDescriptor property)
        {
            switch (property)
            {
                case CustomPropertyDescriptor custom:
                    return ((IItem)custom.ItemProperty)?.Tab;
                case MergePropertyDescriptor merge:
                    // A merged property takes the tab of its first descriptor, followed
                    // recursively when that descriptor is itself merged.
                    return merge.FirstDescriptor == null ? null : GetTab(merge.FirstDescriptor);
                default:
                    return null;
            }
        }

        private static Comparison<string> GetCategoryComparison()
        {
            // If the category order service resolves, it decides the order. Otherwise names are
            // sorted in the current culture, so, for example, Layout comes before Misc.
            var service = CwPlatform.Resolve<ICategoryOrderService>();
            if (service != null)
            {
                return service.CompareCategories;
            }

            return (a, b) => string.Compare(a, b, StringComparison.CurrentCulture);
        }

        private void RowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsSelected changes matter here; other row property changes are ignored.
            if (e.PropertyName != nameof(PropertyViewModel.IsSelected) || !(sender is PropertyViewModel row))
            {
                return;
            }

            // A newly selected row becomes SelectedProperty, which unselects the previous row.
            // Unselecting the current row clears the selection, while unselecting any other row
            // does nothing.
            if (row.IsSelected)
            {
                SelectedProperty = row;
            }
            else if (ReferenceEquals(_selectedProperty, row))
            {
                SelectedProperty = null;
            }
        }

        private void RowInstanceValueChanged(object sender, EventArgs e)
        {
            if (sender is PropertyViewModel row)
            {
                // The event arguments carry only the changed row's property descriptor.
                // InvokePropertyValueChanged raises this same event from outside.
                PropertyValueChanged?.Invoke(this, new PropertyGridValueChangedEventArgs { PropertyDescriptor = row.Property });
            }
        }

        private void RowBeforeInstanceValueChanged(object sender, EventArgs e)
        {
            if (sender is PropertyViewModel row)
            {
                BeforePropertyValueChanged?.Invoke(this, new PropertyGridValueChangedEventArgs { PropertyDescriptor = row.Property });
            }
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
