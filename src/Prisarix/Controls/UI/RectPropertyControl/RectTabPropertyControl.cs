using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Controls.UI.RectPropertyControl
{
    /// <summary>
    /// Свойства объекта на вкладках: для <see cref="IRectPropertyItem"/> сверху вкладка самого
    /// объекта и по вкладке на каждый дочерний элемент, под ними грид свойств выбранной вкладки
    /// (<see cref="IRectPropertyItem.RectPropertyObject"/>). Объект, не являющийся
    /// <see cref="IRectPropertyItem"/>, показывается в гриде целиком, без вкладок.
    /// </summary>
    public class RectTabPropertyControl : UserControl, IRectPropertyControl
    {
        private readonly WrapPanel _tabs = new WrapPanel();
        private readonly PropertyGridView _grid = new PropertyGridView();
        private readonly List<IRectPropertyItem> _items = new List<IRectPropertyItem>();

        public RectTabPropertyControl()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(_tabs, Dock.Top);
            panel.Children.Add(_tabs);
            panel.Children.Add(_grid);
            Content = panel;
        }

        /// <summary>
        /// Происходит, когда свойство изменено в гриде.
        /// </summary>
        public event PropertyGridValueChangedEventHandler PropertyValueChanged
        {
            add { _grid.PropertyValueChanged += value; }
            remove { _grid.PropertyValueChanged -= value; }
        }

        /// <summary>
        /// Описатель объекта, показанного в гриде (ObjectTypeDescriptor); null, если грид пуст.
        /// </summary>
        public object SelectedObject => _grid.SelectedItem;

        /// <summary>
        /// Показывает объект: строит вкладки и открывает вкладку самого объекта. null очищает
        /// вкладки и грид.
        /// </summary>
        public void SelectObject(object obj)
        {
            _items.Clear();
            _tabs.Children.Clear();

            if (obj is IRectPropertyItem rectItem)
            {
                _items.Add(rectItem);
                _items.AddRange(rectItem.RectChildren ?? Enumerable.Empty<IRectPropertyItem>());
                foreach (var item in _items)
                {
                    var tab = new ToggleButton { Content = item.RectTitle, Tag = item, Margin = new System.Windows.Thickness(1) };
                    tab.Click += (_, _) => SelectItem((IRectPropertyItem)tab.Tag);
                    _tabs.Children.Add(tab);
                }

                SelectItem(rectItem);
                return;
            }

            _grid.Select(obj);
        }

        /// <summary>
        /// Открывает вкладку элемента и показывает в гриде его объект свойств.
        /// </summary>
        public void SelectItem(IRectPropertyItem item)
        {
            foreach (var tab in _tabs.Children.OfType<ToggleButton>())
            {
                tab.IsChecked = ReferenceEquals(tab.Tag, item);
            }

            foreach (var rectItem in _items)
            {
                rectItem.IsPropPageOpened = ReferenceEquals(rectItem, item);
            }

            _grid.Select(item?.RectPropertyObject);
        }

        /// <summary>
        /// Перечитывает значения свойств в гриде.
        /// </summary>
        public void RefreshPropertyGrid()
        {
            _grid.RefreshPropertyGrid();
        }
    }
}
