/*
 * Window that the diff launcher opens when no compare command is set; its OK button just closes
 * it.
 */
using System.Windows;

namespace Prisarix.CAE.AutoTest {
    public partial class CompareSettingsWindow : Window {
        public CompareSettingsWindow() {
            InitializeComponent();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e) {
            Close();
        }
    }
}
