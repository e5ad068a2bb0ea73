/*
 * Binding target for FeedbackWindow that reads and writes a FeedbackParams instance directly, so
 * edits are already in the object SendFeedback inspects after the dialog closes; each setter
 * raises PropertyChanged with its own name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prisarix.Common;

namespace Prisarix.RBim.Feedback.Command
{
    internal sealed class FeedbackWindowViewModel : INotifyPropertyChanged
    {
        private readonly FeedbackParams _feedbackParams;

        #region Constructors

        public FeedbackWindowViewModel(FeedbackParams feedbackParams)
        {
            Guard.ThrowIf.Argument.IsNull(feedbackParams, "feedbackParams");

            this._feedbackParams = feedbackParams;
        }

        #endregion

        #region Properties         

        public string Email
        {
            get => this._feedbackParams.Email;
            set
            {
                this._feedbackParams.Email = value;

                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Comment is bound to Description, because FeedbackParams has no separate comment field.
        /// </summary>
        public string Comment
        {
            get => this._feedbackParams.Description;
            set
            {
                this._feedbackParams.Description = value;

                this.OnPropertyChanged();
            }
        }

        #endregion

        #region Implementation of INotifyPropertyChanged                

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, e.g. Email when called from the
        /// Email setter.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
