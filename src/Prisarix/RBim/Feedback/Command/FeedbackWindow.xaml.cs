/*
 * Feedback dialog bound to a FeedbackWindowViewModel; the send button sets DialogResult to true,
 * and SendFeedback requires that result before it sends anything.
 */
using System.Windows;
using Prisarix.Common;

namespace Prisarix.RBim.Feedback.Command
{
    public sealed partial class FeedbackWindow
    {
        public FeedbackWindow(FeedbackParams feedbackParams)
        {
            this.InitializeComponent();

            this.DataContext = new FeedbackWindowViewModel(feedbackParams);
        }

        #region Events Handlers

        private void SendButtonOnClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        #endregion
    }
}
