/*
 * Wraps a Revit ScheduleSortGroupField and forwards the header and blank-line flags straight to
 * it. A factory builds new instances from a wrapped field id.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    public sealed class RevitScheduleSortGroupField : IRevitScheduleSortGroupField
    {
        public RevitScheduleSortGroupField(ScheduleSortGroupField field)
        {
            Field = field;
        }

        /// <summary>
        /// This is what RevitScheduleDefinition.AddSortGroupField takes out and hands to Revit.
        /// </summary>
        public ScheduleSortGroupField Field { get; }

        public bool ShowHeader
        {
            get => Field.ShowHeader;
            set => Field.ShowHeader = value;
        }

        public bool ShowBlankLine
        {
            get => Field.ShowBlankLine;
            set => Field.ShowBlankLine = value;
        }
    }

    internal sealed class RevitScheduleSortGroupFieldFactory : IRevitScheduleSortGroupFieldFactory
    {
        /// <summary>
        /// The id must be a RevitScheduleFieldId, because any other implementation makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public IRevitScheduleSortGroupField CreateField(IRevitScheduleFieldId scheduleFieldId)
        {
            return new RevitScheduleSortGroupField(
                new ScheduleSortGroupField(((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId));
        }
    }
}
