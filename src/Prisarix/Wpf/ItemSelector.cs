using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Wpf
{
    /// <summary>
    /// Dialog that lets the user pick one item of a list by its text. After the dialog is closed
    /// with OK (or a double click on an item), <see cref="SelectedItem"/> is the picked item; it is
    /// null when the dialog is cancelled or nothing was picked.
    /// </summary>
    public sealed class ItemSelector : Window
    {
        private readonly ListBox _list;
        private readonly Button _okButton;

        public ItemSelector()
        {
            Title = PlatformLocalizationDictionary.Выбрать.GetLocalizedString();
            Width = 360;
            Height = 420;
            MinWidth = 240;
            MinHeight = 200;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            _list = new ListBox { DisplayMemberPath = nameof(IItem.Text), Margin = new Thickness(8, 8, 8, 4) };
            _list.SelectionChanged += (sender, e) => _okButton.IsEnabled = _list.SelectedItem != null;
            _list.MouseDoubleClick += OnListDoubleClick;

            _okButton = new Button
            {
                Content = PlatformLocalizationDictionary.Ок.GetLocalizedString(),
                IsDefault = true,
                IsEnabled = false,
                MinWidth = 80,
                Margin = new Thickness(0, 0, 8, 0)
            };
            _okButton.Click += (sender, e) => Accept();
            var cancelButton = new Button
            {
                Content = PlatformLocalizationDictionary.Отмена.GetLocalizedString(),
                IsCancel = true,
                MinWidth = 80
            };

            var buttons = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(8, 4, 8, 8)
            };
            buttons.Children.Add(_okButton);
            buttons.Children.Add(cancelButton);

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(_list);
            Content = panel;
        }

        /// <summary>
        /// The item picked when the dialog was closed with OK; null otherwise.
        /// </summary>
        public IItem SelectedItem { get; private set; }

        /// <summary>
        /// Shows <paramref name="items"/> (null ones left out) to pick from, in their order.
        /// </summary>
        public void SetItems(IEnumerable<IItem> items)
        {
            SelectedItem = null;
            _list.ItemsSource = items?.Where(item => item != null).ToList() ?? new List<IItem>();
        }

        private void OnListDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a double click on an item picks it, not one on the scroll bar or the empty space.
            if (ItemsControl.ContainerFromElement(_list, e.OriginalSource as DependencyObject) is ListBoxItem)
            {
                Accept();
            }
        }

        private void Accept()
        {
            if (!(_list.SelectedItem is IItem item))
            {
                return;
            }

            SelectedItem = item;
            DialogResult = true;
        }
    }
}
