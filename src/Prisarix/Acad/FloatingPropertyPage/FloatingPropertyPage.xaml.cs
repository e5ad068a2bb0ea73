/*
 * Code-behind for a floating WPF window that shows a FloatingPropertyPageViewModel in a property
 * grid, with a toolbar and a menu of recently used configurations. The constructor binds the model
 * as DataContext, fills the grid and toolbar, and wires handlers. Grid value changes and
 * mouse-leave hand activation back to the CAD window through CadWindowHelper, so drawing input
 * continues there. Toolbar clicks and menu picks are routed to the view model, and the grid is
 * refreshed after a stored configuration is applied.
 */
using Prisarix.Studio.Forms;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform;
using Prisarix.Platform.UI;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using static System.Windows.WindowState;

namespace Prisarix.Acad.FloatingPropertyPage
{
    public partial class FloatingPropertyPage
    {
        private readonly IEngProjectService _engProjectService;

        public FloatingPropertyPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext is set before InitializeComponent so XAML bindings resolve against the model
        /// on load. The toolbar is refilled and all properties announced again here because
        /// FillToolbar replaces ToolbarItems without raising a change.
        /// </summary>
        public FloatingPropertyPage(FloatingPropertyPageViewModel settings, IEngProjectService engProjectService)
        {
            Guard.ThrowIf.Argument.IsNull(settings);
            Guard.ThrowIf.Argument.IsNull(engProjectService);

            _engProjectService = engProjectService;

            ViewModel = settings;

            InitializeComponent();

            PropertyGrid.Select(settings);

            PropertyGrid.PropertyValueChanged += PropertyGridOnPropertyValueChanged;

            MouseLeave += OnMouseLeave;

            settings.FillToolbar();

            settings.NotifyAllProperties();
        }

        /// <summary>
        /// Wraps the field generated from XAML. Reading it while that field is still null throws
        /// instead of returning null.
        /// </summary>
        private PropertyGridView PropertyGrid => _propertyGrid ?? throw new System.NullReferenceException();

        private MenuItem SelectLastConfigMnu => _selectLastConfigMnu ?? throw new System.NullReferenceException();

        private void PropertyGridOnPropertyValueChanged(object o, PropertyGridValueChangedEventArgs propertyGridValueChangedEventArgs)
        {
            if(!PropertyGrid.IsFocused)

            CadWindowHelper.ActivateCadWindow(_engProjectService);
        }

        /// <summary>
        /// Bindings are updated before activation moves back to CAD. Activation is handed over only
        /// when this window is active, so leaving an inactive page does not take activation.
        /// </summary>
        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if(sender is not Window window) return;

            FloatingWindowHelper.UpdateBindings(window);

            if(window.IsActive)
                CadWindowHelper.ActivateCadWindow(_engProjectService);
        }
        public FloatingPropertyPageViewModel ViewModel
        {
            get => DataContext as FloatingPropertyPageViewModel;
            set => DataContext = value;
        }

        public void RefreshPropertyPage()
        {
            PropertyGrid.RefreshPropertyGrid();
        }

        /// <summary>
        /// Lets the user drag the window by holding the left button on this panel.
        /// </summary>
        private void DockPanelMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Any minimize or maximize is undone at once, so the page stays in normal state.
        /// </summary>
        private void Window_StateChanged(object sender, System.EventArgs e)
        {
            WindowState = Normal;
        }

        /// <summary>
        /// The clicked button's DataContext is its toolbar command item. The click passes the
        /// page's view model as the single target object and null as the second argument.
        /// </summary>
        private void _toolbarBtn_Click(object sender, RoutedEventArgs e)
        {
            var buttonCommand = sender as Button;

            var buttonCommandItem = buttonCommand?.DataContext as PropertyGridButtonCommandItem;

            buttonCommandItem?.InvokeClick(new PropertyGridButtonEventArg(new List<object> { DataContext }, null));
        }

        /// <summary>
        /// Hides the toolbar's overflow area, but only when its template contains an element named
        /// OverflowGrid.
        /// </summary>
        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            var toolBar = sender as ToolBar;

            if (toolBar?.Template?.FindName("OverflowGrid", toolBar) is FrameworkElement overflowGrid)

                overflowGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Maps the clicked container back to its data item and applies that item to the model. The
        /// grid is then refreshed so it shows the applied values.
        /// </summary>
        private void OnSelectLastConfiguration(object sender, RoutedEventArgs e)
        {
            if (!(sender is MenuItem menuItem)) return;

            var item = SelectLastConfigMnu.ItemContainerGenerator.ItemFromContainer(menuItem);

            if (!(item is LastSelectedMenuItem lastSelectedMenuItem)) return;

            ViewModel?.SetFromLastUsedData(lastSelectedMenuItem);

            RefreshPropertyPage();
        }

        /// <summary>
        /// Buttons inside a configuration entry are shown only while the mouse is over the entry.
        /// Hidden, unlike Collapsed, keeps their layout space, so the entry does not resize.
        /// </summary>
        private void OnMouseEnterConfiguration(object sender, MouseEventArgs e)
        {
            if (sender is MenuItem mnuItem)

                mnuItem.FindChildrenOfType<Button>()?.ToList().ForEach(b => b.Visibility = Visibility.Visible);
        }

        private void OnMouseLeaveConfiguration(object sender, MouseEventArgs e)
        {
            if (sender is MenuItem mnuItem)

                mnuItem.FindChildrenOfType<Button>()?.ToList().ForEach(b => b.Visibility = Visibility.Hidden);
        }

        /// <summary>
        /// The delete button sits inside a menu item container. Walking up the visual tree finds
        /// that container, which is then mapped back to the stored entry to remove.
        /// </summary>
        private void OnDelClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button del)) return;

            var menuItem = this.GetParent<MenuItem>(del);

            if (menuItem is null) return;

            var item = SelectLastConfigMnu.ItemContainerGenerator.ItemFromContainer(menuItem);
            
            if (!(item is LastSelectedMenuItem lastSelectedMenuItem)) return;

            ViewModel?.RemoveLastUsed(lastSelectedMenuItem);
        }

        /// <summary>
        /// Walks visual parents starting from obj without testing obj itself. Returns the first
        /// ancestor of type T, or null once the root has been passed.
        /// </summary>
        private DependencyObject GetParent<T>(DependencyObject obj) where T : DependencyObject
        {
            DependencyObject current;

            while ((current = VisualTreeHelper.GetParent(obj)) is not null)
            {
                if (current is T)
                    return current;

                obj = current;
            }

            return null;
        }
    }
}
