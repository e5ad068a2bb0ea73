/*
 * Holds a Revit ScheduleFieldId so other wrappers, such as the sort/group field factory, can cast
 * back and unwrap it.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitScheduleFieldId : IRevitScheduleFieldId
    {
        public RevitScheduleFieldId(Autodesk.Revit.DB.ScheduleFieldId scheduleFieldId)
        {
            ScheduleFieldId = scheduleFieldId;
        }

        public Autodesk.Revit.DB.ScheduleFieldId ScheduleFieldId { get; }
    }
}
