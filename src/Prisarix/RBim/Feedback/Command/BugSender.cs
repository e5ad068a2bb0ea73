/*
 * Shows a bug-report dialog for an exception, then submits the report and keeps the user's draft.
 * SendBug loads any saved comment for the exception and can drop repeats of a stack trace this
 * instance has already seen. It prefills BugParams with the stored email and the application
 * environment, then opens SendBugWindow, whose view model writes edits straight into that
 * BugParams. Only a confirmed dialog leads to saving the email, sending through
 * IBugsAndFeedbackService and clearing the draft; an exception on that path stores the draft
 * again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Prisarix.Common;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.Feedback.Command.Net8.Resources;
using Prisarix.RBim.SaveFeedbackComment;
using Prisarix.RBim.UserInfo;

namespace Prisarix.RBim.Feedback.Command
{
    public sealed class BugSender : IBugSender, IRevitService
    {
        #region Fields

        private readonly IApplicationInformation _applicationInformation;

        private readonly IUserInfoService _userInfoService;

        private readonly ISaveFeedbackAndBugCommentService _saveCommentService;

        private readonly IBugsAndFeedbackService _bugsAndFeedbackService;

        /// <summary>
        /// Stack traces already seen while isCacheBug was set; they are kept for the lifetime of
        /// this instance.
        /// </summary>
        private readonly HashSet<string> _stackTraces = new HashSet<string>();

        #endregion

        #region Constructors

        public BugSender(IApplicationInformation applicationInformation, IUserInfoService userInfoService, ISaveFeedbackAndBugCommentService saveCommentService, IBugsAndFeedbackService bugsAndFeedbackService)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, "applicationInformation");
            Guard.ThrowIf.Argument.IsNull(userInfoService, "userInfoService");
            Guard.ThrowIf.Argument.IsNull(saveCommentService, "saveCommentService");
            Guard.ThrowIf.Argument.IsNull(bugsAndFeedbackService, "bugsAndFeedbackService");

            this._applicationInformation = applicationInformation;
            this._userInfoService = userInfoService;
            this._saveCommentService = saveCommentService;
            this._bugsAndFeedbackService = bugsAndFeedbackService;
        }

        #endregion

        #region Implementation of IBugSender

        public void SendBug(Exception exception, bool isCacheBug)
        {
            // Loaded before the try so that the catch can still write it back.
            var comment = this._saveCommentService.LoadBugComment(exception);

            try
            {
                // Add returns false for a trace that is already present, so a second identical
                // trace is skipped; the trace is recorded even if the user then cancels the
                // dialog.
                if (isCacheBug && !this._stackTraces.Add(exception.StackTrace))
                {
                    return;
                }

                var userInfo = this._userInfoService.LoadUserInfo();

                var bugParams = new BugParams
                {
                    Email = userInfo.Email,
                    Exception = exception.Message,
                    InnerException = exception.InnerException?.Message,
                    StackTrace = exception.StackTrace,
                    Environment = this._applicationInformation.Environment,
                    Comment = comment
                };

                var result = new SendBugWindow(bugParams).ShowDialog();
                if (!result.HasValue || !result.Value)
                {
                    return;
                }

                // Taken from the dialog now, so a failed send below saves the edited text rather
                // than the loaded one.
                comment = bugParams.Comment;

                userInfo.Email = bugParams.Email;

                this._userInfoService.SaveUserInfo(userInfo);

                this._bugsAndFeedbackService.AddBug(bugParams);

                // Cleared only after AddBug has returned, so a later report of this exception
                // starts with an empty comment.
                this._saveCommentService.SaveBugComment(exception, string.Empty);

                MessageBox.Show(Strings.СпасибоЗаПомощь, this._applicationInformation.ProductName);
            }
            catch (Exception)
            {
                this._saveCommentService.SaveBugComment(exception, comment);

                MessageBox.Show(Strings.НеУдалосьОтправитьОтзыв, RPlatform.Resources.Strings.Ошибка);
            }
        }

        #endregion
    }
}
