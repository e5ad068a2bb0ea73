/*
 * Carries a Revit ScheduleFilter, which RevitScheduleDefinition.AddFilter unwraps by casting to
 * this class.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitScheduleFilter : IRevitScheduleFilter
    {
        public RevitScheduleFilter(Autodesk.Revit.DB.ScheduleFilter filter)
        {
            Filter = filter;
        }

        public Autodesk.Revit.DB.ScheduleFilter Filter { get; }
    }
}
