/*
 * Shows an object's properties as a row of tabs, a row of provider buttons and a property grid.
 * SelectObject collects the tab items from the object and its expanded children and opens one.
 * SelectItem marks that item as the open page, rebuilds the tabs and hands the item's property
 * object to ShowObject. ShowObject fills the grid and rebuilds the buttons from the provider
 * attributes on that object's type. Grid edits and button clicks both raise PropertyChanged. Tabs
 * and buttons are recreated on every selection rather than updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prisarix.Kit;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Controls.UI.RectPropertyControl
{
    /// <summary>
    /// Свойства объекта окна состава структуры: сверху прямоугольники (вкладки) объекта
    /// <see cref="IRectPropertyItem"/> и его дочерних элементов, под ними кнопки провайдера
    /// <see cref="RectPropertyGridMenuProviderAttribute"/>, ниже грид свойств выбранной вкладки.
    /// Объект, не являющийся <see cref="IRectPropertyItem"/>, показывается в гриде целиком.
    /// </summary>
    public class RectPropertyControl : UserControl, IStructureComposePropertyCustomControl, IRectPropertyControl
    {
        private readonly WrapPanel _tabs = new WrapPanel();
        private readonly ToolBar _toolBar = new ToolBar();
        private readonly PropertyGridView _grid = new PropertyGridView();
        /// <summary>
        /// Items shown as tabs, in tab order: optionally the root, then its children depth first.
        /// Refilled by each SelectObject.
        /// </summary>
        private readonly List<IRectPropertyItem> _items = new List<IRectPropertyItem>();
        private bool _isReadOnly;

        public RectPropertyControl()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(_tabs, Dock.Top);
            DockPanel.SetDock(_toolBar, Dock.Top);
            panel.Children.Add(_tabs);
            panel.Children.Add(_toolBar);
            panel.Children.Add(_grid);
            // Edits in the grid are passed on as PropertyChanged.
            _grid.PropertyValueChanged += (_, _) => OnPropertyChanged();
            Content = panel;
        }

        /// <summary>
        /// Происходит после изменения свойства в гриде или нажатия кнопки провайдера.
        /// </summary>
        public event EventHandler<EventArgs> PropertyChanged;

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                // Read-only makes the grid read-only and disables the provider buttons. Tabs stay
                // clickable, so other items can still be viewed.
                _isReadOnly = value;
                _grid.IsReadOnly = value;
                _toolBar.IsEnabled = !value;
            }
        }

        /// <summary>
        /// Показывает объект: вкладки его элементов и свойства первой открытой (или первой) вкладки.
        /// </summary>
        public void SelectObject(object itemObject)
        {
            // A grid item wrapper is replaced by the object it holds; a wrapper with no object is
            // used as it is.
            var target = itemObject is Prisarix.Reflection.IItemObject item && item.Object != null ? item.Object : itemObject;
            _items.Clear();
            if (target is IRectPropertyItem root)
            {
                // The root gets its own tab only when its class, or a base class, carries the
                // attribute.
                if (root.GetType().GetCustomAttribute<ShowTabOnRectControlAttribute>(true) != null)
                    _items.Add(root);
                AddChildren(root);
                // With no attribute and no children, the root still gets one tab, so its
                // properties are shown.
                if (_items.Count == 0)
                    _items.Add(root);
            }

            // The item whose page was open last is reopened; otherwise the first tab is.
            var opened = _items.FirstOrDefault(x => x.IsPropPageOpened) ?? _items.FirstOrDefault();
            if (opened != null)
            {
                SelectItem(opened);
                return;
            }

            // Reached only when the target is not an IRectPropertyItem, null included: no tabs are
            // shown, and the grid shows the target itself.
            BuildTabs(null);
            ShowObject(target);
        }

        /// <summary>
        /// Открывает свойства элемента; у остальных элементов свойства закрываются.
        /// </summary>
        public void SelectItem(IRectPropertyItem item)
        {
            // Exactly one item keeps IsPropPageOpened, so the next SelectObject reopens this tab.
            foreach (var other in _items)
                other.IsPropPageOpened = ReferenceEquals(other, item);

            // Tabs are rebuilt so that only the selected one is checked, whatever the click itself
            // toggled.
            BuildTabs(item);
            // The grid shows the item's property object when it has one, and the item otherwise.
            ShowObject(item?.RectPropertyObject ?? item);
        }

        private void AddChildren(IRectPropertyItem parent)
        {
            // Children come in pre-order: each child is followed by its own children when it is
            // expanded. A null list counts as empty.
            foreach (var child in parent.RectChildren ?? Array.Empty<IRectPropertyItem>())
            {
                // An item already in the list is skipped and not descended into. A child reachable
                // twice, or through a cycle, is added once and the recursion ends.
                if (child == null || _items.Contains(child))
                    continue;
                _items.Add(child);
                if (child.IsChildrenExpanded)
                    AddChildren(child);
            }
        }

        private void BuildTabs(IRectPropertyItem selected)
        {
            _tabs.Children.Clear();
            foreach (var item in _items)
            {
                var tab = new ToggleButton
                {
                    Content = item.RectTitle,
                    IsChecked = ReferenceEquals(item, selected),
                    Margin = new Thickness(2),
                    Padding = new Thickness(6, 2, 6, 2)
                };
                var current = item;
                tab.Click += (_, _) => SelectItem(current);
                _tabs.Children.Add(tab);
            }

            // The tab row is hidden when there are no items.
            _tabs.Visibility = _items.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void ShowObject(object obj)
        {
            _grid.Select(obj);
            BuildButtons(obj);
        }

        /// <summary>
        /// Кнопки всех провайдеров, названных атрибутами класса объекта и его интерфейсов.
        /// </summary>
        private void BuildButtons(object obj)
        {
            _toolBar.Items.Clear();
            if (obj != null)
            {
                var type = obj.GetType();
                // Attributes come from the class and its base classes, and from each interface the
                // class implements. On interfaces, only attributes declared on the interface
                // itself count.
                var attributes = type.GetCustomAttributes<RectPropertyGridMenuProviderAttribute>(true)
                    .Concat(type.GetInterfaces().SelectMany(i => i.GetCustomAttributes<RectPropertyGridMenuProviderAttribute>(false)));
                // Each provider type is used once, even if several attributes name it, and is
                // created through its parameterless constructor. A type that is not an
                // IRectPropertyGridMenuProvider is dropped.
                foreach (var provider in attributes.Select(a => a.Provider).Distinct()
                             .Select(t => Activator.CreateInstance(t) as IRectPropertyGridMenuProvider)
                             .Where(p => p != null))
                {
                    // A null command list adds no buttons.
                    foreach (var command in provider.GetToolStripItems(obj) ?? new List<RectPropertyGridButtonCommandItem>())
                    {
                        var button = new Button { Content = command.Text, ToolTip = command.ToolTip };
                        var current = command;
                        button.Click += (_, _) =>
                        {
                            current.InvokeClick();
                            // After a command runs, the grid is refreshed, since the command may
                            // have changed the object's values, and listeners are told of the
                            // change.
                            _grid.RefreshPropertyGrid();
                            OnPropertyChanged();
                        };
                        _toolBar.Items.Add(button);
                    }
                }
            }

            _toolBar.Visibility = _toolBar.Items.Count == 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void OnPropertyChanged()
        {
            PropertyChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
