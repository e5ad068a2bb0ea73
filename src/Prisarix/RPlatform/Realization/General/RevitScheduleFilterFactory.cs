/*
 * Builds host schedule filters from platform-level arguments and returns them wrapped as
 * RevitScheduleFilter. Each overload unwraps the field id to its host id and converts the filter
 * type by a direct enum cast, so the platform enum's numeric values must line up with the host
 * enum's. It then passes the comparison value (element id, string, integer or none) to the
 * matching host constructor. Filters are only created here; attaching one to a schedule goes
 * through RevitScheduleDefinition.AddFilter, which unwraps it again.
 */
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Every overload casts the field id to RevitScheduleFieldId, so ids from other implementations
    /// throw InvalidCastException.
    /// </summary>
    internal sealed class RevitScheduleFilterFactory : IRevitScheduleFilterFactory
    {
        /// <inheritdoc />
        public IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId,
            RevitScheduleFilterType scheduleFilterType,
            RevitElementId elementId)
        {
            ThrowIf.Argument.IsNull(scheduleFieldId, nameof(scheduleFieldId));
            // The element id is checked because ToRevitId is called on it below.
            ThrowIf.Argument.IsNull(elementId, nameof(elementId));


            return new RevitScheduleFilter(new Autodesk.Revit.DB.ScheduleFilter(
                ((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId, (Autodesk.Revit.DB.ScheduleFilterType)scheduleFilterType, elementId.ToRevitId()));
        }

        /// <inheritdoc />
        public IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId,
            RevitScheduleFilterType scheduleFilterType,
            string value)
        {
            ThrowIf.Argument.IsNull(scheduleFieldId, nameof(scheduleFieldId));
            // A null string is rejected here, before the host constructor sees it.
            ThrowIf.Argument.IsNull(value, nameof(value));


            return new RevitScheduleFilter(new Autodesk.Revit.DB.ScheduleFilter(
                ((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId, (Autodesk.Revit.DB.ScheduleFilterType)scheduleFilterType, value));
        }

        /// <inheritdoc />
        public IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId,
            RevitScheduleFilterType scheduleFilterType, int value)
        {
            // Value types need no null check; only the field id is guarded.
            ThrowIf.Argument.IsNull(scheduleFieldId, nameof(scheduleFieldId));

            // The integer is passed on unchanged; whether it suits the chosen filter type is left
            // to the host constructor.
            return new RevitScheduleFilter(new Autodesk.Revit.DB.ScheduleFilter(
                ((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId, (Autodesk.Revit.DB.ScheduleFilterType)scheduleFilterType, value));
        }

        /// <inheritdoc />
        public IRevitScheduleFilter CreateFilter(IRevitScheduleFieldId scheduleFieldId,
            RevitScheduleFilterType scheduleFilterType)
        {
            // Overload for filter types that take no comparison value.
            ThrowIf.Argument.IsNull(scheduleFieldId, nameof(scheduleFieldId));

            return new RevitScheduleFilter(new Autodesk.Revit.DB.ScheduleFilter(
                ((RevitScheduleFieldId)scheduleFieldId).ScheduleFieldId, (Autodesk.Revit.DB.ScheduleFilterType)scheduleFilterType));
        }
    }
}
