/*
 * Loads and saves a ProjectSettings object for a given Revit document.
 */
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.ProjectSettings
{
    public interface IProjectSettingsService : IRevitService
    {
        ProjectSettings Load(IRevitDocument document);
        void Save(IRevitDocument document, ProjectSettings projectSettings);
    }
}
