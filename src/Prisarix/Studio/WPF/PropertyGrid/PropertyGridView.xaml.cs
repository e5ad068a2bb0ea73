/*
 * Hosts a property grid whose state lives in a PropertyGridViewModel that the constructor creates
 * and uses as the DataContext. Callers pick what to edit in two ways. The SelectedObject and
 * ItemSource properties and Select wrap one object in a cached ObjectTypeDescriptor. SelectObjects
 * and the SelectedItems collection wrap several objects and hand them to the view model to merge.
 * A weak PropertyChanged listener reacts to the view model's SelectedItem changing by rebuilding
 * the toolbar from button attributes on the selected properties and from the resolved toolbar
 * filler. Mouse, focus and thumb-drag handlers select properties, forward double-clicks and keep
 * the first column within the control's width.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Guard;
using JetBrains.Annotations;
using Prisarix.Controls.UI.PropertyPage;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Wpf;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Представление для PropertyGrid.
    /// </summary>
    public partial class PropertyGridView : IPropertyGridControl, ICwWeakEventListener, IPropertyGridViewCrutch
    {
        /// <summary>
        /// Lower bound for the first column when the splitter thumb is dragged, so it can shrink to
        /// nothing but never go negative.
        /// </summary>
        const double MIN_WIDTH_FIRST_COLUMN = 0;

        /// <summary>
        /// Width kept free for the value column when the first column is widened or the control
        /// shrinks.
        /// </summary>
        const double MIN_WIDTH_SECOND_COLUMN = 50;

        /// <summary>
        /// Обрабатывать ли событие гребенки мыши, передавая его в контейдер.
        /// </summary>
        bool _handleMouseWheelByParent;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public PropertyGridView()
        {
            // The view model must exist and be the DataContext before InitializeComponent, so that
            // XAML bindings resolve against it.
            PropertyGrid = new PropertyGridViewModel();
            PropertyGrid.ReloadToolbar += ReloadToolbar;
            DataContext = PropertyGrid;
            InitializeComponent();
            // Passing true also receives wheel events the ScrollViewer has already marked handled,
            // which MouseWheelEventHandled can then release to parent containers.
            _scrollViewer.AddHandler(MouseWheelEvent, new MouseWheelEventHandler(MouseWheelEventHandled), true);
            // The weak listener keeps the view model's PropertyChanged subscription from holding
            // this view alive, and its callbacks arrive through ReceiveWeakEvent.
            PropertyChangedWeakEventManager.AddListener(PropertyGrid, this);
        }

        /// <summary>
        /// Обрабатывать ли событие гребенки мыши, передавая его в контейдер.
        /// </summary>
        [UsedImplicitly]
        public string HandleMouseWheelByParent
        {
            // Exposed as a string so it can be set from markup; the getter yields "True" or
            // "False".
            get { return _handleMouseWheelByParent.ToString(); }
            set
            {
                // A null value leaves the flag unchanged, while any text bool.Parse rejects throws
                // a FormatException.
                if (value != null)
                {
                    _handleMouseWheelByParent = bool.Parse(value);
                }
            }
        }

        /// <summary>
        /// Событие изменения колеса мыши.
        /// </summary>
        void MouseWheelEventHandled(object sender, MouseWheelEventArgs e)
        {
            // Clearing Handled lets the wheel event keep bubbling, so an enclosing scroll
            // container scrolls instead of only the inner grid.
            if (_handleMouseWheelByParent && e != null)
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Событие изменения свойства объекта грида.
        /// </summary>
        void PropertyGridPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedItem changes rebuild the toolbar, and every other view model property
            // change is ignored.
            if (e?.PropertyName != "SelectedItem")
            {
                return;
            }

            var objDesc = PropertyGrid.SelectedItem;
            // The toolbar is emptied first, so a null selection or objects of mixed types leave it
            // empty.
            PropertyGrid.ToolbarItems.Clear();
            if (objDesc == null)
            {
                return;
            }

            if (!IsSameType(objDesc))
            {
                return;
            }

            // Edited objects are read back from the descriptor; with none left, no toolbar items
            // are built.
            var objs = ObjectTypeDescriptor.GetEditedObjects(objDesc);
            if (objs.Count == 0)
            {
                PropertyGrid.ToolbarItems.Clear();
                return;
            }

            // CreateToolbarItems clears the toolbar again and then refills it from attributes and
            // the filler.
            CreateToolbarItems(objs);
        }

        /// <summary>
        /// Проверяет, что редактируемые объекты одного типа.
        /// </summary>
        internal static bool IsSameType(ICustomTypeDescriptor objDesc)
        {
            // Returns false for an empty selection, so toolbars are never built for nothing.
            var objects = ObjectTypeDescriptor.GetEditedObjects(objDesc);
            if (objects.Count <= 0)
            {
                return false;
            }

            // Null entries are skipped, and the first non-null entry fixes the expected runtime
            // type. For example, [A, null, A] gives true and [A, B] gives false; a list holding
            // only nulls also gives true.
            Type commonType = null;
            foreach (var obj in objects)
            {
                if (obj != null)
                {
                    if (commonType == null)
                    {
                        commonType = obj.GetType();
                    }

                    if (commonType != obj.GetType())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        List<PropertyGridButtonCommandItem> GetToolStripItems(ICustomTypeDescriptor objDesc)
        {
            var list = new List<PropertyGridButtonCommandItem>();
            if (objDesc == null)
            {
                return list;
            }

            // Buttons are only offered when all edited objects share one runtime type, matching
            // the check in PropertyGridPropertyChanged.
            if (!IsSameType(objDesc))
            {
                return list;
            }

            // Properties come from the descriptor, so for merged descriptors these are whatever
            // properties the merge exposes.
            var propCol = objDesc.GetProperties();
            return PropertyGridButtonCommandItems(propCol);
        }

        List<PropertyGridButtonCommandItem> PropertyGridButtonCommandItems(PropertyDescriptorCollection properties)
        {
            var list = new List<PropertyGridButtonCommandItem>();
            foreach (PropertyDescriptor propDesc in properties)
            {
                foreach (var attr in propDesc.Attributes)
                {
                    if (attr is PropPageButtonAttribute buttonAttrubute)
                    {
                        // One handler is created per PropPageButtonAttribute on each property, so
                        // a property carrying two such attributes yields two buttons.
                        var handler = _handlerFactory.CreateButtonHandler(
                            buttonAttrubute.HandlerType,
                            propDesc,
                            PropertyGrid.SelectedItem);

                        // The factory may return null, and then no button is added for that
                        // attribute.
                        if (handler != null)
                        {
                            var itemCommand = new PropertyGridButtonCommandItem(
                                buttonAttrubute.Name,
                                buttonAttrubute.Text,
                                buttonAttrubute.Icon as Enum);
                            var propDescForValueHandler = propDesc;
                            // After the handler runs, PropertyValueChanged is raised for the
                            // button's property so listeners see the edit as a normal value
                            // change.
                            itemCommand.Click += (_, e) =>
                            {
                                handler.OnClick(e);
                                PropertyGrid.InvokePropertyValueChanged(
                                    new PropertyGridValueChangedEventArgs {PropertyDescriptor = propDescForValueHandler});
                            };
                            list.Add(itemCommand);
                        }
                    }
                }
            }

            return list;
        }

        void ReloadToolbar(object sender, EventArgs e)
        {
            // Raised by the view model through its ReloadToolbar event, this rebuilds the toolbar
            // for the current selection without a selection change.
            CreateToolbarItems(ObjectTypeDescriptor.GetEditedObjects(PropertyGrid.SelectedItem));
        }

        internal void CreateToolbarItems(List<object> objs)
        {
            // Attribute buttons are added first, and the filler then adds its items after them
            // using the raw edited objects and the view model.
            PropertyGrid.ToolbarItems.Clear();
            GetToolStripItems(PropertyGrid.SelectedItem).ForEach(PropertyGrid.ToolbarItems.Add);
            _toolbarFiller.FillToolbar(objs, PropertyGrid);
        }

        /// <summary>
        /// The first column starts 230 units wide; ThumbDragDelta and OnStackPanelSizeChanged keep
        /// it within the control's width.
        /// </summary>
        public static readonly DependencyProperty FirstColumnWidthProperty =
            DependencyProperty.Register("FirstColumnWidth", typeof(double), typeof(PropertyGridView),
                new PropertyMetadata(230.0));

        /// <summary>
        /// Read when descriptors are created, so a change affects only descriptors made afterwards.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(PropertyGridView),
                new PropertyMetadata(false));

        public static RoutedCommand EditValueCommand { get; } = new RoutedCommand();

        /// <summary>
        /// Resolved once per view from the platform container; construction fails if no
        /// implementation is registered.
        /// </summary>
        readonly IPropertyGridToolbarFiller _toolbarFiller = CwPlatform.ResolveNotNull<IPropertyGridToolbarFiller>();

        /// <summary>
        /// Maps each selected object to a weakly held descriptor. A reselected object reuses its
        /// descriptor while it is alive and gets a fresh one once it has been collected.
        /// </summary>
        readonly Dictionary<object, WeakReference> _descriptors = new Dictionary<object, WeakReference>();

        readonly IPropertyPageButtonHandlerFactory _handlerFactory =
            CwPlatform.ResolveNotNull<IPropertyPageButtonHandlerFactory>();

        /// <summary>
        /// Модель для PropertyGrid.
        /// </summary>
        public PropertyGridViewModel PropertyGrid { get; set; }

        #region IPropertyGridControl

        /// <inheritdoc />
        public bool IsOnTab
        {
            // Reports true while no view model is set.
            get => PropertyGrid == null || PropertyGrid.IsOnTab;
            set
            {
                if (PropertyGrid != null)
                {
                    PropertyGrid.IsOnTab = value;
                }
            }
        }

        /// <inheritdoc />
        public string PropertyTab
        {
            get
            {
                if (PropertyGrid != null)
                {
                    return PropertyGrid.Tab;
                }

                // With no view model, the tab reads as an empty string and assignments are
                // dropped.
                return string.Empty;
            }
            set
            {
                if (PropertyGrid != null)
                {
                    PropertyGrid.Tab = value;
                }
            }
        }

        #endregion

        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        /// <inheritdoc />
        object IPropertyGridControl.SelectedObject
        {
            // The interface getter returns the descriptor wrapping the object, not the object
            // itself.
            get { return PropertyGrid.SelectedItem; }
            // The interface setter calls Select directly, bypassing the SelectedObject dependency
            // property and its callback.
            set { Select(value); }
        }

        /// <summary>
        /// Редактируемый объект в гриде.
        /// </summary>
        public ICustomTypeDescriptor SelectedItem => PropertyGrid.SelectedItem;

        /// <inheritdoc />
        public PropertyDescriptor SelectedPropertyDescriptor => PropertyGrid.SelectedProperty?.Property;

        /// <inheritdoc />
        public IPropertyImageProvider PropertyImageProvider
        {
            get { return PropertyGrid.PropertyImageProvider; }
            set { PropertyGrid.PropertyImageProvider = value; }
        }

        /// <inheritdoc />
        public AdvancedMenuItemAttribute AdvancedOptionsMenu
        {
            get { return PropertyGrid.AdvancedOptionsMenu; }
            set { PropertyGrid.AdvancedOptionsMenu = value; }
        }

        public double FirstColumnWidth
        {
            get
            {
                var value = GetValue(FirstColumnWidthProperty);
                // Guards the unboxing cast; the metadata default of 230.0 keeps the value set
                // under normal use.
                ThrowIf.Variable.IsNull(value, "value");
                return (double)value;
            }
            set { SetValue(FirstColumnWidthProperty, value); }
        }

        /// <summary>
        /// Reads the items control's rendered width, so it is 0 before layout and throws if the
        /// control part is absent.
        /// </summary>
        public double TotalGridWidth => CategoriesControlInner.ActualWidth;

        void ThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            // The drag change is applied and capped so the value column keeps
            // MIN_WIDTH_SECOND_COLUMN. For example, a width of 230, a change of +100 and an actual
            // width of 300 give min(330, 250) = 250. An actual width of 40 gives min(..., -10),
            // which the floor then raises to 0.
            var lastWidth = Math.Min(FirstColumnWidth + e.HorizontalChange,
                CategoriesControlInner.ActualWidth - MIN_WIDTH_SECOND_COLUMN);
            FirstColumnWidth = Math.Max(MIN_WIDTH_FIRST_COLUMN, lastWidth);
        }

        public bool IsReadOnly
        {
            get
            {
                var value = GetValue(IsReadOnlyProperty);
                ThrowIf.Variable.IsNull(value, "value");
                return (bool)value;
            }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public bool ShowDescription
        {
            get { return PropertyGrid.ShowDescription; }
            set { PropertyGrid.ShowDescription = value; }
        }

        public bool ShowToolbar
        {
            get { return PropertyGrid.ShowToolbar; }
            set { PropertyGrid.ShowToolbar = value; }
        }

        public void SelectObjects(object[] obj, Type typeDescriptor)
        {
            // A null descriptor type falls back to ObjectTypeDescriptor, the same type the
            // non-generic overload passes.
            if (typeDescriptor == null)
            {
                typeDescriptor = typeof(ObjectTypeDescriptor);
            }

            // An empty array clears the selection via Select(null), whose descriptor lookup
            // returns null.
            if (obj.Length == 0)
            {
                Select(null);
                return;
            }

            var sw = new Stopwatch();
            sw.Start();
            var collection = new ICustomTypeDescriptor[obj.GetLength(0)];
            int i = 0;
            ImageSource commonImage = null;
            var isHaveCommonImage = true;
            foreach (var val in obj)
            {
                // The descriptor type must have a constructor taking the object and a bool
                // read-only flag. Each object gets a new descriptor here and the GetDescriptor
                // cache is not used.
                collection[i] = Activator.CreateInstance(typeDescriptor, val, IsReadOnly) as ICustomTypeDescriptor;
                i++;
                if (isHaveCommonImage)
                {
                    var value = val;
                    // An item wrapper that is not itself an image provider is looked through to
                    // the object it wraps.
                    if (value is IItemObject itemObject && !(itemObject is IPropertyGridImageProvider)
                    )
                    {
                        value = itemObject.Object;
                    }

                    if (value is IPropertyGridImageProvider provider)
                    {
                        // This compares each provider's image source with the first one seen.
                        // After the first mismatch, the flag stops image checks for the remaining
                        // objects.
                        if (commonImage != null &&
                            commonImage != provider.PropertyGridImage?.ToImageSource())
                        {
                            isHaveCommonImage = false;
                            continue;
                        }

                        commonImage = provider.PropertyGridImage?.ToImageSource();
                    }
                }
            }

            // The per-object descriptors are merged by the view model into one selection, using
            // the current read-only flag.
            PropertyGrid.SetMergeTypeDescriptor(collection, IsReadOnly);
        }

        public void SelectObjects(object[] objs)
        {
            SelectObjects(objs, typeof(ObjectTypeDescriptor));
        }

        public void SelectObjects<T>(object[] objs)
            where T : ObjectTypeDescriptor
        {
            SelectObjects(objs, typeof(T));
        }

        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems",
                typeof(IList),
                typeof(PropertyGridView),
                new UIPropertyMetadata(null, SelectedItemsPropertyChanged));

        public static IList GetSelectedItems(DependencyObject obj)
        {
            return (IList)obj.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject obj, IList value)
        {
            obj.SetValue(SelectedItemsProperty, value);
        }

        static void SelectedItemsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is PropertyGridView pgv))
            {
                return;
            }

            // Moving the handler from the old collection to the new one ensures that only the
            // currently bound list drives the selection.
            if (e.OldValue != null)
            {
                if (e.OldValue is INotifyCollectionChanged notifyCollection)
                {
                    notifyCollection.CollectionChanged -= pgv.SelectedItemsChanged;
                }
            }

            if (e.NewValue != null)
            {
                if (e.NewValue is INotifyCollectionChanged notifyCollection)
                {
                    // Assigning the list only subscribes to it; the grid updates on the list's
                    // first collection change, not on assignment.
                    notifyCollection.CollectionChanged += pgv.SelectedItemsChanged;
                }
            }
        }

        public object ItemSource
        {
            get { return GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }

        public static readonly DependencyProperty ItemSourceProperty =
            DependencyProperty.Register("ItemSource",
                typeof(object),
                typeof(PropertyGridView),
                new UIPropertyMetadata(null, ItemSourcePropertyChanged));

        public static IList GetItemSource(DependencyObject obj)
        {
            return (IList)obj.GetValue(ItemSourceProperty);
        }

        public static void SetItemSource(DependencyObject obj, IList value)
        {
            obj.SetValue(ItemSourceProperty, value);
        }

        static void ItemSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PropertyGridView)?.Select(e.NewValue);
        }

        /// <summary>
        /// Обработка события добавления и удаления отображаемых объектов.
        /// </summary>
        void SelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!(sender is IList list))
            {
                return;
            }

            // Any add, remove or reset reselects the whole current list through SelectObjects,
            // ignoring which items changed.
            var selectListArg = list.Cast<Object>().ToArray();
            SelectObjects(selectListArg);
        }

        ObjectTypeDescriptor GetDescriptor(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            // The first request for an object creates and caches its descriptor using the current
            // IsReadOnly value.
            if (!_descriptors.TryGetValue(obj, out var wr))
            {
                wr = new WeakReference(new ObjectTypeDescriptor(obj, IsReadOnly), false);
                _descriptors.Add(obj, wr);
            }

            // When the cached descriptor has been collected, a new one is stored in the same weak
            // reference.
            if (!wr.IsAlive)
            {
                wr.Target = new ObjectTypeDescriptor(obj, IsReadOnly);
            }

            return wr.Target as ObjectTypeDescriptor;
        }

        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register(
            "SelectedObject",
            typeof(object),
            typeof(PropertyGridView),
            new UIPropertyMetadata(null, SelectedObjectChangedCallback));

        static void SelectedObjectChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            (dependencyObject as PropertyGridView)?.Select(dependencyPropertyChangedEventArgs.NewValue);
        }


        /// <summary>
        /// Guards access to the named items control that InitializeComponent supplies.
        /// </summary>
        ItemsControl CategoriesControlInner => _categoriesControl ?? throw new NullReferenceException();


        public void Select(object selectedItem)
        {
            // Null or any object goes through the descriptor cache, and a null selection becomes a
            // null SelectedItem.
            PropertyGrid.SelectedItem = GetDescriptor(selectedItem);
        }

        /// <summary>
        /// Обработка события <see cref="FrameworkElement.GotFocus" />.
        /// В данном случае редактируемое свойство становиться выделенным.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргумент события.</param>
        void EditorContainerGotFocus(object sender, RoutedEventArgs e)
        {
            TrySelectProperty(e?.Source as FrameworkElement);
        }

        void DockPanelMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A second click within the system double-click interval reports ClickCount 2, and
            // that click is forwarded as a double-click.
            if (e?.ClickCount == 2)
            {
                TryDoubleClickProperty(e);
            }
        }

        void DockPanelMouseUp(object sender, MouseButtonEventArgs e)
        {
            TrySelectProperty(e.Source as FrameworkElement);
        }

        /// <summary>
        /// Обрабатывает двойное нажатие.
        /// </summary>
        /// <param name="e"></param>
        void TryDoubleClickProperty(MouseButtonEventArgs e)
        {
            ((e?.Source as FrameworkElement)?.DataContext as PropertyViewModel)?.InvokeDoubleClick(e);
        }

        /// <summary>
        /// Пытается выделить свойство.
        /// </summary>
        static void TrySelectProperty(FrameworkElement frameworkElement)
        {
            // Elements whose DataContext is not a PropertyViewModel, such as category headers,
            // select nothing.
            var property = frameworkElement?.DataContext as PropertyViewModel;
            if (property != null)
            {
                property.IsSelected = true;
            }
        }

        /// <summary>
        /// Происходит, когда мы изменяем свойство с помощью грида.
        /// Событие возвращает ссылку на нашу структуру-значение.
        /// </summary>
        public event PropertyGridValueChangedEventHandler PropertyValueChanged
        {
            add { PropertyGrid.PropertyValueChanged += value; }
            remove { PropertyGrid.PropertyValueChanged -= value; }
        }

        /// <summary>
        /// Происходит, до изменения нашего свойства в гриде.
        /// Событие возвращает ссылку на нашу структуру-значение.
        /// </summary>
        public event PropertyGridValueChangedEventHandler BeforePropertyValueChanged
        {
            add { PropertyGrid.BeforePropertyValueChanged += value; }
            remove { PropertyGrid.BeforePropertyValueChanged -= value; }
        }

        public object ParentForm { get; set; }

        public void RefreshPropertyGrid()
        {
            PropertyGrid?.RefreshPropertyGrid();
        }

        void IPropertyGridControl.SelectObject(IItemObject itemObject)
        {
            Select(itemObject);
        }

        void _toolbarBtn_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the toolbar item it was templated from, so clicks on
            // other buttons are ignored.
            var propertyGridCommand = (sender as Button)?.DataContext as PropertyGridButtonCommandItem;

            if (propertyGridCommand == null)
            {
                return;
            }

            var objs = ObjectTypeDescriptor.GetEditedObjects(PropertyGrid.SelectedItem);
            Type type = null;
            if (objs.Count != 0)
            {
                // The first edited object's type is passed to GetLogCommandName and stays null
                // when nothing is edited.
                type = objs[0].GetType();
            }

            // The click and the following grid refresh both run inside the CommandStart scope,
            // which is disposed when both finish.
            using (new CommandStart(propertyGridCommand.GetLogCommandName(type)))
            {
                propertyGridCommand.InvokeClick(new PropertyGridButtonEventArg(objs, this));
                RefreshPropertyGrid();
            }
        }

        /// <inheritdoc />
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only PropertyChanged events from the weak manager are consumed; returning false
            // tells the manager the event was not handled.
            if (managerType == typeof(PropertyChangedWeakEventManager))
            {
                PropertyGridPropertyChanged(sender, e as PropertyChangedEventArgs);
                return true;
            }

            return false;
        }
        
        void OnStackPanelSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // This only shrinks the first column so the value column keeps its minimum width; a
            // wider control never widens it. For example, 230 and a new width of 200 give 150.
            FirstColumnWidth = Math.Min(FirstColumnWidth, CategoriesControlInner.ActualWidth - MIN_WIDTH_SECOND_COLUMN);
        }

        void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is ToolBar toolBar))
            {
                return;
            }

            // Template parts are looked up by name, and any that the current template lacks are
            // skipped.
            var overFlowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overFlowGrid != null)
            {
                overFlowGrid.Visibility = Visibility.Collapsed;
            }

            // Zeroing the main panel border's margin removes the template's default spacing around
            // the toolbar items.
            var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
            if (mainPanelBorder != null)
            {
                mainPanelBorder.Margin = new Thickness(0);
            }
        }
    }
}
