/*
 * Bug-report dialog around SendBugWindowViewModel; the send button sets DialogResult to true,
 * which BugSender requires before sending, and a second button shows the exception details.
 */
using System.Windows;
using Prisarix.Common;
using Prisarix.RBim.Feedback.Command.Net8.Resources;

namespace Prisarix.RBim.Feedback.Command
{
    public sealed partial class SendBugWindow
    {
        public SendBugWindow(BugParams bugParams)
        {
            this.InitializeComponent();

            this.DataContext = new SendBugWindowViewModel(bugParams);
        }

        #region Events Handlers

        private void SendButtonOnClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void ShowInformationOnClick(object sender, RoutedEventArgs e)
        {
            // The cast relies on DataContext still being the view model set in the constructor.
            MessageBox.Show(this, ((SendBugWindowViewModel) this.DataContext).BugInformation, Strings.Информация);
        }

        #endregion
    }
}
