using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.WaterSystems
{
    /// <summary>
    /// The settings tab of the pipeline configurations: the list of the project's configurations and
    /// the buttons to add, remove and apply them. Its data context is a
    /// <see cref="TubeConfigurationSettingsControlViewModel"/>; the parameterless constructor leaves
    /// it to the host (the configuration window binds it).
    /// </summary>
    public sealed class TubeConfigurationSettingsControl : UserControl
    {
        private readonly ListBox _list;

        public TubeConfigurationSettingsControl()
        {
            _list = new ListBox { DisplayMemberPath = nameof(IWaterTubeConfiguration.Name), Margin = new Thickness(5) };
            _list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(TubeConfigurationSettingsControlViewModel.Configurations)));
            _list.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(TubeConfigurationSettingsControlViewModel.SelectedConfiguration)) { Mode = BindingMode.TwoWay });
            _list.MouseDoubleClick += (sender, args) =>
            {
                if (_list.SelectedItem != null)
                {
                    ConfigurationDoubleClicked?.Invoke(this, EventArgs.Empty);
                }
            };

            var addButton = NewButton(PlatformLocalizationDictionary.Добавить.GetLocalizedString(), (vm) => vm.Add());
            var removeButton = NewButton(PlatformLocalizationDictionary.Удалить.GetLocalizedString(), (vm) => vm.Remove());
            removeButton.SetBinding(IsEnabledProperty, new Binding(nameof(TubeConfigurationSettingsControlViewModel.CanRemove)));
            UpdateButton = NewButton(PlatformLocalizationDictionary.Применить.GetLocalizedString(), (vm) => vm.Update());

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Left };
            buttons.Children.Add(addButton);
            buttons.Children.Add(removeButton);
            buttons.Children.Add(UpdateButton);

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(_list);
            Content = panel;
        }

        /// <summary>
        /// The tab of the settings dialog: edits the configurations of <paramref name="service"/>,
        /// making the new ones with <paramref name="creator"/>.
        /// </summary>
        public TubeConfigurationSettingsControl(IWaterSystemConfigurationService service, IWsSystemConfigurationCreator creator)
            : this()
        {
            DataContext = new TubeConfigurationSettingsControlViewModel(service, creator);
        }

        /// <summary> Raised when a configuration of the list is double-clicked. </summary>
        public event EventHandler? ConfigurationDoubleClicked;

        /// <summary> Applies the configurations to the drawing; hosts that only pick one hide it. </summary>
        public Button UpdateButton { get; }

        private TubeConfigurationSettingsControlViewModel? ViewModel => DataContext as TubeConfigurationSettingsControlViewModel;

        private Button NewButton(string text, Action<TubeConfigurationSettingsControlViewModel> action)
        {
            var button = new Button { Content = text, MinWidth = 25, Margin = new Thickness(5, 0, 0, 5), Padding = new Thickness(5, 0, 5, 0) };
            button.Click += (sender, args) =>
            {
                var viewModel = ViewModel;
                if (viewModel != null)
                {
                    action(viewModel);
                }
            };
            return button;
        }
    }
}
