/*
 * A window that closes on its button and records in the static NotShow flag whether its check box
 * is ticked.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prisarix.Acad.Net
{
    /// <summary>
    /// Interaction logic for StackTraceForm.xaml
    /// </summary>
    public partial class StackTraceForm : Window
    {
        public StackTraceForm()
        {
            InitializeComponent();
        }
        public string Stack { get; set; }
        /// <summary>
        /// Static, so the choice is shared by every instance for the life of the process.
        /// </summary>
        public static bool NotShow { get; set; }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // An unticked or indeterminate (null) state both clear the flag.
            if (sender is CheckBox cb && cb.IsChecked.HasValue && cb.IsChecked.Value)
                NotShow = true;
            else
                NotShow = false;
        }
    }
}
