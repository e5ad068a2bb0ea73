using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prisarix.CAE.Project.Ifc
{
    /// <summary>
    /// Логика взаимодействия для IfcTypeUserSetupView.xaml
    /// </summary>
    public sealed partial class IfcTypeUserSetupView : UserControl
    {
        /// <summary>
        /// True while the view writes the committed value into the search box
        /// itself; the text-changed handler must ignore these writes.
        /// </summary>
        private bool _suppressTextChanged;

        /// <summary>
        /// True while the view moves focus back to the search box
        /// programmatically; the got-focus handler must not re-open the popup.
        /// </summary>
        private bool _suppressFocusOpen;

        /// <summary>
        /// Window hosting the view; its mouse-down events close the search
        /// when the user clicks outside of the search UI.
        /// </summary>
        private Window _hostWindow;

        /// <summary>
        /// Конструктор
        /// </summary>
        public IfcTypeUserSetupView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private IfcTypeUserSetupViewModel ViewModel => DataContext as IfcTypeUserSetupViewModel;


        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A new DataContext means another type is being edited, so any open search from the
            // previous one is discarded.
            ProductPopup.IsOpen = false;
            ResetSearch();
            ShowCommittedProductText();
        }

        /// <summary>
        /// Subscribes to mouse-down events of the host window.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The host window is resolved once and kept, so a later unload can still unsubscribe
            // from the same window.
            _hostWindow ??= Window.GetWindow(this);
            if (_hostWindow is null)
                return;

            // Loaded can fire more than once; removing first keeps the handler from being attached
            // twice.
            _hostWindow.PreviewMouseDown -= OnHostWindowPreviewMouseDown;
            _hostWindow.PreviewMouseDown += OnHostWindowPreviewMouseDown;
        }

        /// <summary>
        /// Unsubscribes from mouse-down events of the host window.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_hostWindow is not null)
                _hostWindow.PreviewMouseDown -= OnHostWindowPreviewMouseDown;
        }

        /// <summary>
        /// Handles mouse down outside of the search UI.
        /// A focused search box loses its focus; otherwise an open popup is
        /// closed and the committed value is restored.
        /// </summary>
        private void OnHostWindowPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks inside the search box or the list are left to their own handlers.
            if (e.OriginalSource is DependencyObject source
                && (ProductSearchBox.IsAncestorOf(source) || ProductList.IsAncestorOf(source)))
            {
                return;
            }

            // Clearing focus triggers the lost-focus handler, which closes the popup and restores
            // the committed text.
            if (ProductSearchBox.IsKeyboardFocusWithin)
            {
                Keyboard.ClearFocus();
                return;
            }

            // Reached when the popup is open but focus is elsewhere, for example on a list item
            // after pressing Down.
            if (ProductPopup.IsOpen)
            {
                ProductPopup.IsOpen = false;
                ResetSearch();
                ShowCommittedProductText();
            }
        }

        /// <summary>
        /// Called when the search text box receives keyboard focus.
        /// Opens the popup unless focus was returned to the box programmatically.
        /// </summary>
        private void ProductSearchBox_OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The flag is one-shot: it is cleared here so the next focus by the user opens the
            // popup again.
            if (_suppressFocusOpen)
            {
                _suppressFocusOpen = false;
                return;
            }

            // Select all committed text on open, so the first typed character
            // replaces it instead of appending to the previous selection.
            ProductSearchBox.SelectAll();
            OpenPopup();
        }

        /// <summary>
        /// Called when the mouse button is pressed on the search text box (preview stage).
        /// When the textbox is already the input target, the popup is (re)opened.
        /// </summary>
        private void ProductSearchBox_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // GotKeyboardFocus does not fire again for an already focused box, so a click after
            // closing the popup reopens it here.
            if (ProductSearchBox.IsKeyboardFocusWithin)
                OpenPopup();
        }

        /// <summary>
        /// Called on every character typed into the search textbox.
        /// Updates ViewModel.ProductSearchText and opens the popup.
        /// Programmatic updates (after a commit or cancel) are suppressed.
        /// </summary>
        private void ProductSearchBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Set only while SetSearchText writes the committed text; without this check that
            // write would start a new search.
            if (_suppressTextChanged) return;

            var viewModel = ViewModel;
            if (viewModel is null)
                return;

            viewModel.ProductSearchText = ProductSearchBox.Text;
            // Text can change while the box is unfocused, in which case no popup should appear.
            if (ProductSearchBox.IsKeyboardFocusWithin)
                OpenPopup();
            else
                ProductPopup.IsOpen = false;
        }

        /// <summary>
        /// Handles committed selection from the list via single left button click.
        /// The item container is resolved directly from the event source, so no
        /// selection state is required.
        /// </summary>
        private void ProductList_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The clicked element is mapped to its item container, so the commit does not depend
            // on SelectedItem having updated yet.
            if (ItemsControl.ContainerFromElement(ProductList, e.OriginalSource as DependencyObject) is
                ListBoxItem container
                && container.DataContext is IfcProductInfo picked)
            {
                CommitSelection(picked);
            }
        }

        /// <summary>
        /// Enter commits the selected product, Escape cancels the search, so an
        /// open popup can always be left with the keyboard.
        /// </summary>
        private void ProductList_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    // With nothing selected Enter is still swallowed, so it does not reach other
                    // handlers.
                    if (ProductList.SelectedItem is IfcProductInfo picked)
                        CommitSelection(picked);
                    e.Handled = true;
                    break;
                case Key.Escape:
                    CancelSearch();
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Called when the search textbox loses keyboard focus.
        /// When focus moves to a Tab/Shift+Tab destination outside the search
        /// UI, the popup closes and the committed selection is displayed.
        /// </summary>
        private void ProductSearchBox_OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving into the list, for example via Down, must not close the search.
            if (e.NewFocus is DependencyObject focusTarget
                && (ProductSearchBox.IsAncestorOf(focusTarget) || ProductList.IsAncestorOf(focusTarget)))
            {
                return;
            }

            ProductPopup.IsOpen = false;
            ResetSearch();
            ShowCommittedProductText();
        }

        /// <summary>
        /// Assigns the picked product, resets the search state and returns focus
        /// to the search box without reopening the popup.
        /// </summary>
        private void CommitSelection(IfcProductInfo picked)
        {
            var viewModel = ViewModel;
            if (viewModel is null)
                return;

            // The product is assigned before the search is reset, so the committed text shown
            // afterwards is the new product.
            viewModel.ProductInfo = picked;
            ResetSearch();
            ProductPopup.IsOpen = false;
            ShowCommittedProductText();
            RefocusSearchBox();
        }

        /// <summary>
        /// Dismisses the search and returns focus to the search box, so the
        /// user can keep editing instead of losing the field.
        /// </summary>
        private void CancelSearch()
        {
            ProductPopup.IsOpen = false;
            ResetSearch();
            ShowCommittedProductText();
            RefocusSearchBox();
        }

        /// <summary>
        /// Moves focus back to the search box without reopening the popup.
        /// </summary>
        private void RefocusSearchBox()
        {
            // The flag is set only when focus will actually move; if the box already has focus,
            // GotKeyboardFocus does not fire and the flag would stay set.
            if (!ProductSearchBox.IsKeyboardFocusWithin)
                _suppressFocusOpen = true;

            ProductSearchBox.Focus();
        }

        /// <summary>
        /// Clears the search query of the view-model.
        /// </summary>
        private void ResetSearch()
        {
            var viewModel = ViewModel;
            // Setting the query to empty restores the full catalogue in the list.
            if (viewModel is not null)
                viewModel.ProductSearchText = string.Empty;
        }

        /// <summary>
        /// Shows the committed product in the search box.
        /// </summary>
        private void ShowCommittedProductText()
        {
            SetSearchText(ViewModel?.ProductInfo?.ToString() ?? string.Empty);
        }

        /// <summary>
        /// Writes the text into the search box without triggering a search.
        /// </summary>
        private void SetSearchText(string text)
        {
            // The flag is reset in finally, so an exception in the text write cannot leave all
            // later typing ignored.
            _suppressTextChanged = true;
            try
            {
                ProductSearchBox.Text = text;
            }
            finally
            {
                _suppressTextChanged = false;
            }
        }

        /// <summary>
        /// Opens the popup when it is closed and the list has items.
        /// </summary>
        private void OpenPopup()
        {
            // An empty list never opens the popup, so a query with no matches shows nothing.
            if (!ProductPopup.IsOpen && ProductList.HasItems)
                ProductPopup.IsOpen = true;
        }

        /// <summary>
        /// Selects the first list item and moves keyboard focus to it.
        /// </summary>
        private void FocusFirstItem()
        {
            if (!ProductList.HasItems)
                return;

            ProductList.SelectedIndex = 0;
            // The container for index 0 may not exist until the list is laid out, so focusing is
            // deferred to the dispatcher at input priority.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                if (ProductList.ItemContainerGenerator.ContainerFromIndex(0) is ListBoxItem item)
                    item.Focus();
            }));
        }

        /// <summary>
        /// Enter commits the only found product or closes the popup, Escape
        /// cancels the search, Down opens the popup and focuses the list.
        /// </summary>
        private void ProductSearchBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    var products = ViewModel?.FilteredProductInfos;
                    // Enter commits only on an unambiguous match; with zero or several results it
                    // just closes the popup.
                    if (products is {Count: 1})
                    {
                        CommitSelection(products[0]);
                    }
                    else
                    {
                        ProductPopup.IsOpen = false;
                    }

                    e.Handled = true;
                    break;
                case Key.Escape:
                    CancelSearch();
                    e.Handled = true;
                    break;
                case Key.Down:
                    OpenPopup();
                    FocusFirstItem();
                    e.Handled = true;
                    break;
            }
        }
    }
}
