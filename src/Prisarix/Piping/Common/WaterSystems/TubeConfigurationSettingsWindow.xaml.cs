/*
 * Dialog for choosing a tube configuration. The service constructor builds the window's view model
 * as its DataContext. SelectedConfiguration reads and writes through that view model's nested
 * control view model. The OK button or a double-click on a configuration sets DialogResult to true
 * and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Piping.Common.WaterSystems
{
    public sealed partial class TubeConfigurationSettingsWindow : Window
    {
        public TubeConfigurationSettingsWindow()
        {
            InitializeComponent();
        }

        public TubeConfigurationSettingsWindow(IWaterSystemConfigurationService service)
        {
            // The DataContext is assigned before InitializeComponent, so the controls have the
            // view model from the moment they are created.
            DataContext = new TubeConfigurationSettingsWindowViewModel(service);
            InitializeComponent();
        }

        /// <summary>
        /// This is null after the parameterless constructor, so SelectedConfiguration then throws.
        /// </summary>
        private TubeConfigurationSettingsWindowViewModel ViewModel => DataContext as TubeConfigurationSettingsWindowViewModel;

        public IWaterTubeConfiguration SelectedConfiguration
        {
            get
            {
                return ViewModel.TubeConfigurationControlViewModel.SelectedConfiguration;
            }
            set
            {
                ViewModel.TubeConfigurationControlViewModel.SelectedConfiguration = value;
            }
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void ConfigurationDoubleClicked(object sender, EventArgs e)
        {
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Throws NullReferenceException instead of returning null while
        /// _configurationSettingsControl is unset.
        /// </summary>
        public Button UpdateButton => _configurationSettingsControl?.UpdateButton ?? throw new NullReferenceException();
    }
}
