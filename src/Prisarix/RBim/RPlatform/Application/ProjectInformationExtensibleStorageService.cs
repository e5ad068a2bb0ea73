/*
 * Narrows element storage to the document's project information element. Both methods find the
 * first element of the ProjectInformation category, then delegate to the base class's
 * element-based Load or Save.
 */
using System.Linq;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application {
    public abstract class ProjectInformationExtensibleStorageService<T> : ElementExtensibleStorageService<T>
        where T : class, new() {
        protected ProjectInformationExtensibleStorageService() { }

        protected ProjectInformationExtensibleStorageService(ExtensibleStorageServiceSettings settings)
            : base(settings) { }

        public virtual T Load(IRevitDocument document) {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            var projectInformation = document
                .Filter
                .GetElementByCategory(document.Application.BuiltInCategories.ProjectInformation)
                .FirstOrDefault();

            // A document without such an element fails here through the guard, instead of passing
            // null to the base Load.
            Guard.ThrowIf.Argument.IsNull(projectInformation, nameof(projectInformation));
            return Load(document, projectInformation);
        }

        public void Save(IRevitDocument document, T retainedData) {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(retainedData, nameof(retainedData));

            var projectInfo = document
                .Filter
                .GetElementByCategory(document.Application.BuiltInCategories.ProjectInformation)
                .FirstOrDefault();
            Guard.ThrowIf.Argument.IsNull(projectInfo, nameof(projectInfo));

            // Uses the same lookup as Load; both must find the same element for saved data to be
            // read back.
            Save(document, projectInfo, retainedData);
        }
    }
}
