/*
 * Code-behind for a WPF window whose constructor loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;

namespace Prisarix.Studio.WPF.DataGridObjects
{
    /// <summary>
    /// Interaction logic for UppWindow.xaml
    /// </summary>
    public partial class UppWindow : Window
    {
        public UppWindow()
        {
            InitializeComponent();
        }

        public void SelectObject(object o)
        {
        }
    }
}
