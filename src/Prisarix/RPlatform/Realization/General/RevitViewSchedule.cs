/*
 * Wraps a Revit schedule view. It builds the definition wrapper once at construction and forwards
 * header grouping to Revit.
 */
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitViewSchedule : RevitView, IRevitViewSchedule
    {
        public RevitViewSchedule(ViewSchedule viewSchedule)
            : base(viewSchedule)
        {
            // The wrapper is created once, so repeated reads of Definition share one field cache.
            Definition = new RevitScheduleDefinition(viewSchedule.Definition);
        }

        /// <summary>
        /// The as-cast does not yield null here because the constructor accepts only a
        /// ViewSchedule.
        /// </summary>
        private ViewSchedule Schedule => View as ViewSchedule;

        public IRevitScheduleDefinition Definition { get; }

        public void GroupHeaders(int top, int left, int bottom, int right, string title)
        {
            // The cell bounds and title are passed to Revit unchecked.
            Schedule.GroupHeaders(top, left, bottom, right, title);
        }
    }
}
