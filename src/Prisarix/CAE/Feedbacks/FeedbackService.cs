namespace Prisarix.CAE.Feedbacks
{
    using System;
    using Platform;
    using Platform.Localization;
    using Platform.PlatformIfaces;
    using RBim.Feedback.Command;
    using Studio.Utils;
    using Utils;
    using Utils.BugsService;

    /// <summary>
    /// The user's feedback to the developers: the feedback window asks for the e-mail and the text, and the text
    /// goes to the bug and feedback service (its address: PRISARIX_BUGS_SERVICE_URL, see BugsServiceSettings).
    /// A text that could not be sent stays in <see cref="Comment"/> for the next try.
    /// </summary>
    [Component]
    public sealed class FeedbackService : IFeedbackService
    {
        private readonly IApplicationInformation _applicationInformation;

        public FeedbackService(IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            _applicationInformation = applicationInformation;
        }

        public string Comment { get; set; } = string.Empty;

        public string EMail { get; set; } = string.Empty;

        /// <summary>
        /// The longest text sent, in characters: a longer one is cut to it.
        /// </summary>
        public int MaxFeedback => 4000;

        /// <summary>
        /// Shows the feedback window over the current e-mail and text; Send keeps what the user entered and sends
        /// it, the thanks or the failure shown after.
        /// </summary>
        public void ShowFeedbackWindow()
        {
            var feedbackParams = new FeedbackParams { Email = EMail, Description = Comment, Environment = Environment };
            if (new FeedbackWindow(feedbackParams).ShowDialog() != true)
            {
                return;
            }

            EMail = feedbackParams.Email ?? string.Empty;
            Comment = feedbackParams.Description ?? string.Empty;
            try
            {
                SendFeedback();
                WinMessageBox.Show(PlatformLocalizationDictionary.MessageWasSent.GetLocalizedString(),
                    PlatformLocalizationDictionary.ThankYouForHelp.GetLocalizedString());
            }
            catch (Exception)
            {
                WinMessageBox.Show(PlatformLocalizationDictionary.FailedToSendMessage.GetLocalizedString(),
                    PlatformLocalizationDictionary.Error.GetLocalizedString());
            }
        }

        /// <summary>
        /// Sends <see cref="Comment"/> (cut to <see cref="MaxFeedback"/>) with the sender's e-mail and the program
        /// in the summary. An empty text sends nothing. Once the service took it, the text is cleared; when it
        /// fails (an exception or a refusal), the text stays and the exception goes to the caller.
        /// </summary>
        public void SendFeedback()
        {
            if (string.IsNullOrWhiteSpace(Comment))
            {
                return;
            }

            var text = Comment.Length > MaxFeedback ? Comment.Substring(0, MaxFeedback) : Comment;
            var summary = $"{Environment}: {EMail}";
            if (!new BugsService().AddFeedback(summary, text))
            {
                throw new InvalidOperationException(PlatformLocalizationDictionary.FailedToSendMessage.GetLocalizedString());
            }

            Comment = string.Empty;
        }

        private string Environment => $"{_applicationInformation.ApplicationName} {_applicationInformation.ProductVersion}";
    }
}
