/*
 * Builds schedule filters for a field id and a filter type. The four overloads differ only in the
 * comparison value they carry: none, an element id, a string or an int.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitScheduleFilterFactory
    {
        IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId, RevitScheduleFilterType scheduleFilterType);
        IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId, RevitScheduleFilterType scheduleFilterType, RevitElementId elementId);
        IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId, RevitScheduleFilterType scheduleFilterType, string value);
        IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId, RevitScheduleFilterType scheduleFilterType, int value);
    }
}
