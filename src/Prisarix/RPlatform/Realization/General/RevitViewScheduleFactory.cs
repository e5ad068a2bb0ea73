/*
 * Creates Revit schedules and key schedules for a category in a RevitDocument, names them and
 * returns them wrapped as IRevitViewSchedule. It also creates its sort/group-field and filter
 * factories once in the constructor and exposes them.
 */
using Autodesk.Revit.DB;

using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Фабрика таблиц
    /// </summary>
    public sealed class RevitViewScheduleFactory : IRevitViewScheduleFactory
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RevitViewScheduleFactory()
        {
            // Both sub-factories are created once per factory and shared by every caller of the
            // properties.
            ScheduleFilterFactory = new RevitScheduleFilterFactory();
            ScheduleSortGroupFieldFactory = new RevitScheduleSortGroupFieldFactory();
        }

        /// <summary>
        /// Создать
        /// </summary>
        public IRevitViewSchedule CreateSchedule(IRevitDocument document, RevitElementId categoryId, string viewName)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));
            Guard.ThrowIf.Argument.IsNull(viewName, nameof(viewName));

            // The cast needs the concrete RevitDocument; any other IRevitDocument implementation
            // throws InvalidCastException. As with any Revit document change, this must run inside
            // an open transaction.
            var schedule = ViewSchedule.CreateSchedule(((RevitDocument)document).Document, categoryId.ToRevitId());
            // The name is assigned after creation, because ViewSchedule.CreateSchedule takes no
            // name.
            schedule.Name = viewName;

            return new RevitViewSchedule(schedule);
        }


        /// <summary>
        /// Создать
        /// </summary>
        public IRevitViewSchedule CreateKeySchedule(IRevitDocument document, RevitElementId categoryId, string viewName)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));
            Guard.ThrowIf.Argument.IsNull(viewName, nameof(viewName));

            // Same steps as CreateSchedule, but it creates a key schedule for the category.
            var schedule = ViewSchedule.CreateKeySchedule(((RevitDocument)document).Document, categoryId.ToRevitId());
            schedule.Name = viewName;

            return new RevitViewSchedule(schedule);
        }


        /// <summary>
        /// Фабрика сортировок и групп таблицы
        /// </summary>
        public IRevitScheduleSortGroupFieldFactory ScheduleSortGroupFieldFactory { get; }

        /// <summary>
        /// Фабрика фильтров таблицы
        /// </summary>
        public IRevitScheduleFilterFactory ScheduleFilterFactory { get; }
    }
}
