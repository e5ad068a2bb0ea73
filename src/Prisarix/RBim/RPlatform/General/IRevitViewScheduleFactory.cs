/*
 * Creates regular or key schedules for a category in a document, and exposes the factories for
 * their filters and sort-group fields.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitViewScheduleFactory
    {
        IRevitViewSchedule CreateSchedule(IRevitDocument document, RevitElementId categoryId, string viewName);
        IRevitViewSchedule CreateKeySchedule(IRevitDocument document, RevitElementId categoryId, string viewName);
        IRevitScheduleSortGroupFieldFactory ScheduleSortGroupFieldFactory { get; } 
        IRevitScheduleFilterFactory ScheduleFilterFactory { get; }
    }
}
