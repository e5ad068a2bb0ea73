/*
 * Submission contract BugSender uses for a completed bug report.
 */
namespace Prisarix.RBim.Feedback.Command
{
    public interface IBugsAndFeedbackService
    {
        void AddBug(BugParams bugParams);
    }
}
