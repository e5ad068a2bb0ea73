/*
 * Creates a sort-and-group entry from the FieldId of an IRevitScheduleField.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitScheduleSortGroupFieldFactory
    {
        IRevitScheduleSortGroupField CreateField(IRevitScheduleFieldId scheduleFieldId);
    }
}
