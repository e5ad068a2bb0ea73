namespace Prisarix.RBim.SaveFeedbackComment
{
    using System;
    using Prisarix.RBim.RPlatform.Application;

    /// <summary>
    /// Keeps the text a user typed into the feedback or bug report window when sending fails or is
    /// cancelled, so the next window opens with it.
    /// </summary>
    public interface ISaveFeedbackAndBugCommentService : IRevitService
    {
        /// <summary>
        /// The kept feedback text; empty when none is kept.
        /// </summary>
        string LoadFeedbackComment();

        /// <summary>
        /// Keeps the feedback text; an empty text clears it.
        /// </summary>
        void SaveFeedbackComment(string comment);

        /// <summary>
        /// The text kept for a report of this exception; empty when none is kept.
        /// </summary>
        string LoadBugComment(Exception exception);

        /// <summary>
        /// Keeps the text for a report of this exception; an empty text clears it.
        /// </summary>
        void SaveBugComment(Exception exception, string comment);
    }
}
