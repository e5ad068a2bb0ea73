/*
 * WPF dialog for the relay addresses; InitializeComponent loads its XAML layout.
 */
using System.Windows;

namespace Prisarix.CAE.AiBridge.Relay
{
    public sealed partial class RelayAddressWindow : Window
    {
        public RelayAddressWindow()
        {
            InitializeComponent();
        }
    }
}
