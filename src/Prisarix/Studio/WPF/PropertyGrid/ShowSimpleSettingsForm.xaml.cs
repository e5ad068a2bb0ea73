/*
 * Dialog that shows a titled settings object in a property grid and closes with a true
 * DialogResult when the OK command runs.
 */
using System.Windows;
using System.Windows.Input;
using Prisarix.Controls.UI.PropertyPage;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Логика взаимодействия для ShowSimpleSettingsForm.xaml
    /// </summary>
    public partial class ShowSimpleSettingsForm : Window
    {
        public ShowSimpleSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The window title comes from the settings object, which is also selected into the grid.
        /// </summary>
        public ShowSimpleSettingsForm(ITitled settings)
        {
            InitializeComponent();
            Title = settings.Title;
            _propertyGrid.Select(settings);
        }


        private void OkCommand_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
