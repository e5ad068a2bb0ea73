/*
 * Contents of a schedule. Fields are added from a schedulable field, a built-in parameter id or a
 * field type. Each returned IRevitScheduleField carries the FieldId that the filter and sort-group
 * factories need before AddFilter and AddSortGroupField can be called. An embedded schedule is
 * added by element id and read back through EmbeddedDefinition.
 */
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitScheduleDefinition
    {
        IRevitScheduleField AddField(IRevitSchedulableField schedulableField);
        IRevitScheduleField AddField(RevitElementId builtInParameter);
        IRevitScheduleField AddField(RevitScheduleFieldType fieldType);

        bool IsItemized { get; set; }

        IEnumerable<IRevitSchedulableField> GetSchedulableFields();

        IRevitSchedulableField GetSchedulableField(RevitElementId builtInParameter);
        void AddFilter(IRevitScheduleFilter filter);
        void AddSortGroupField(IRevitScheduleSortGroupField field);
        void AddEmbeddedSchedule(RevitElementId elementId);
        IRevitScheduleDefinition EmbeddedDefinition { get; }
        IRevitScheduleField GetField(int index);
    }
}
