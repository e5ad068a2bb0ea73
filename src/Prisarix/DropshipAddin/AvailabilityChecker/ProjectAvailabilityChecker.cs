using Autodesk.Revit.UI;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.DropshipAddin.AvailabilityChecker
{
    /// <summary>
    /// Представляет проверку доступности команды при открытии проекта в Revit.
    /// </summary>
    public sealed class ProjectAvailabilityChecker : IExternalCommandAvailability
    {
        /// <summary>
        /// Возвращает значение, доступна ли команда.
        /// </summary>
        /// <param name="applicationData">Данные об интерфейсе приложения Revit.</param>
        /// <param name="selectedCategories">Выбранные категории.</param>
        /// <returns><value>true</value>, если команда доступна; иначе, <value>false</value>.</returns>
        public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            // With no open document, ActiveUIDocument is null, so the command is reported
            // unavailable rather than throwing.
            var document = applicationData.ActiveUIDocument?.Document;
            // Family documents are excluded. Only project documents enable the command.
            return document != null && document.IsProject();
        }
    }
}
