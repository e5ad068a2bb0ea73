/*
 * Hosts a navigation view over an INavigationItem hierarchy. Setting ItemSource builds a new view
 * model rooted at that item and makes it the DataContext. The UI handlers pass double-clicks, back
 * clicks, breadcrumb clicks and popup clicks on to the view model's path methods. Selection
 * changes in the inner list or tree are raised again as this control's OnSelectionChanged event.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Prisarix.Kit.NavigationControl;

namespace Prisarix.Controls.UI.NavigationControl
{
    public partial class NavigationControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registered under the name ItemSource to match the CLR wrapper below; the change callback
        /// replaces the view model whenever a new item is assigned.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemSource", typeof(INavigationItem), typeof(NavigationControl), 
                                        new UIPropertyMetadata(null, OnItemsSourcePropertyChanged));

        /// <summary>
        /// With Direct routing, only handlers attached to this control receive the event; it does
        /// not bubble to ancestors.
        /// </summary>
        public static readonly RoutedEvent OnSelectionChangedEvent =
            EventManager.RegisterRoutedEvent("OnSelectionChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(NavigationControl));

        private NavigationControlViewModel _viewModel;

        public NavigationControl()
        {
            InitializeComponent();
            // Starts with an empty path so the XAML bindings have a DataContext before any
            // ItemSource is set.
            ViewModel = new NavigationControlViewModel();
        }

        private NavigationControlViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                // Assigning a view model also resets DataContext, so every binding in the XAML
                // switches to the new path together.
                _viewModel = value;
                DataContext = _viewModel;
            }
        }

        public INavigationItem ItemSource
        {
            get => (INavigationItem) GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null or non-item new value is ignored, and the current view model and its path
            // stay in place.
            if (d is not NavigationControl navigationPanel || e.NewValue is not INavigationItem navigationRootItem)
                return;

            ((NavigationControl) d).ViewModel = new NavigationControlViewModel(navigationRootItem);
        }

        public event RoutedEventHandler OnSelectionChanged
        {
            add => AddHandler(OnSelectionChangedEvent, value);
            remove => RemoveHandler(OnSelectionChangedEvent, value);
        }

        private void ListViewSelectionChanged(object sender, RoutedEventArgs e)
        {
            // The inner control that raised the change becomes the event's Source, so listeners
            // can read that control's selection.
            RaiseEvent(new RoutedEventArgs(OnSelectionChangedEvent, sender));
        }

        private void TreeControlSelectionChanged(object sender, EventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(OnSelectionChangedEvent, sender));
        }

        private void OnNavigationItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Descends into whatever the view model holds as LastSelectedItem; nothing happens if
            // that is null.
            ViewModel.GoNext();
        }

        private void BackMouseClick(object sender, RoutedEventArgs routedEventArgs)
        {
            ViewModel.GoBack();
        }

        private void OnNavigationButtonClick(object sender, RoutedEventArgs e)
        {
            // Expects the click to arrive with NavigationPanelRoutedEventArgs, since any other
            // args type makes the cast throw; the path is trimmed until the clicked item is last.
            ViewModel.GoBack(((NavigationPanelRoutedEventArgs) e).NavigationItem);   
        }

        private void OnPopupChildClick(object sender, RoutedEventArgs e)
        {
            // Uses the same args type as the breadcrumb handler, but jumps to the popup's child
            // instead of trimming back.
            ViewModel.GoTo(((NavigationPanelRoutedEventArgs) e).NavigationItem);
        }
    }
}
