/*
 * A host command that lets the user send free-text feedback. Invoke takes the user-info and
 * comment-storage services from the command data, prefills FeedbackParams with the stored email
 * and draft, and shows FeedbackWindow. A confirmed, non-empty description is sent through
 * RevitBugsAndFeedbackService, after which the email is kept and the draft cleared. Failures
 * inside the try store the draft and return Failed.
 */
using System;
using System.Windows;
using Prisarix.Common;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.Feedback.Command.Net8.Resources;
using Prisarix.RBim.SaveFeedbackComment;
using Prisarix.RBim.UserInfo;

namespace Prisarix.RBim.Feedback.Command
{
    public sealed class SendFeedback : ICommand
    {
        #region Fields

        private readonly IApplicationInformation _applicationInformation;

        private readonly RevitBugsAndFeedbackService _bugsAndFeedbackService;

        #endregion
        #region Implementation of ICommand

        /// <summary>
        /// Parsed from a constant, so every read yields the same identifier.
        /// </summary>
        public Guid Id => Guid.Parse("{3C491F01-F592-4283-9ED6-50BD95F11425}");

        public string Name => "SendFeedback";

        public string Text => Strings.ОтправитьОтзыв;

        public string ToolTip => Strings.ОтправитьОтзывИлиПредложениеРазработчикам;

        public string Description => Strings.ОтправитьОтзывИлиПредложениеРазработчикам;

        public string HelpUrl => "http://help.example";
        #endregion

        #region Constructors

        public SendFeedback(IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, "applicationInformation");

            this._applicationInformation = applicationInformation;

            // Created here rather than injected, so this command always uses
            // RevitBugsAndFeedbackService directly.
            this._bugsAndFeedbackService = new RevitBugsAndFeedbackService();
        }

        #endregion

        public CommandResult Invoke(ICommandData commandData)
        {
            // These lookups and the loads below sit outside the try, so a failure here propagates
            // out of Invoke instead of returning Failed.
            var userInfoService = commandData.RevitServices.GetService<IUserInfoService>();
            var saveCommentService = commandData.RevitServices.GetService<ISaveFeedbackAndBugCommentService>();

            var userInfo = userInfoService.LoadUserInfo();
            var comment = saveCommentService.LoadFeedbackComment();

            try
            {
                var feedbackParams = new FeedbackParams
                                     {
                                         Email = userInfo.Email,
                                         Description = comment,
                                         Environment = this._applicationInformation.Environment
                                     };

                var result = new FeedbackWindow(feedbackParams).ShowDialog();
                // A null or empty description is treated like a cancel: nothing is sent and the
                // email is not saved.
                if (!result.HasValue || !result.Value || string.IsNullOrEmpty(feedbackParams.Description))
                {
                    return CommandResult.Cancelled;
                }

                // Updated before sending so that the catch stores what the user typed.
                comment = feedbackParams.Description;

                userInfo.Email = feedbackParams.Email;

                userInfoService.SaveUserInfo(userInfo);

                this._bugsAndFeedbackService.AddFeedback(feedbackParams.Email, feedbackParams.Description, feedbackParams.Environment);

                MessageBox.Show(Strings.СпасибоЗаПомощь, this._applicationInformation.ProductName);

                // Runs only after sending and showing the message have both succeeded.
                saveCommentService.SaveFeedbackComment(string.Empty);

                return CommandResult.Ok;
            }
            catch (Exception)
            {
                saveCommentService.SaveFeedbackComment(comment);

                MessageBox.Show(Strings.НеУдалосьОтправитьОтзыв, RPlatform.Resources.Strings.Ошибка);

                return CommandResult.Failed;
            }
        }
    }
}
