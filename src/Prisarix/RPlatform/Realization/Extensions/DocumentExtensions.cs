using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Autodesk.Revit.DB;

using Prisarix.RBim.RPlatform.Application;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для документов
    /// </summary>
    public static class DocumentExtensions
    {
        /// <summary>
        /// Это файл проекта
        /// </summary>
        public static bool IsProject(this Document document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            return document.IsValidObject && document.ProjectInformation != null;
        }

        /// <summary>
        /// Создать <see cref="SharedParameterElement"/> параметра с указанным <see cref="SharedParameterElement.Guid"/> в документе
        /// </summary>
        /// <param name="document">Документ</param>
        /// <param name="parameterName">Идентификатор параметра</param>
        /// <param name="applicationInformation">Информация о приложении, от имени которого выполняется импорт</param>
        /// <returns>Элемент <see cref="SharedParameterElement"/></returns>
        public static SharedParameterElement CreateSharedParameterElement(this Document document, Guid parameterName, IApplicationInformation applicationInformation)
        {
            // The application's shared-parameter file path is global state; it is swapped here and
            // put back below.
            var initialSharedParametersFilename = document.Application.SharedParametersFilename;
            document.Application.SharedParametersFilename = applicationInformation.SharedParametersFile;

            try
            {
                var definitionFile = document.Application.OpenSharedParameterFile();
                var definitions = new Dictionary<Guid, ExternalDefinition>();
                foreach (var group in definitionFile.Groups)
                {
                    foreach (var externalDefinition in group.Definitions
                                                            .OrderBy(d => d.Name)
                                                            .OfType<ExternalDefinition>())
                    {
                        // When several groups hold the same GUID, the last one seen wins.
                        definitions[externalDefinition.GUID] = externalDefinition;
                    }
                }

                // The lookup throws KeyNotFoundException when the GUID is missing from the file; the
                // original filename is still restored by the finally block.
                var specification = definitions[parameterName];
                var sharedParameter = SharedParameterElement.Create(document, specification);

                return sharedParameter;
            }
            finally
            {
                // The original path is restored whether or not the element was created.
                document.Application.SharedParametersFilename = initialSharedParametersFilename;
            }
        }

    }
}
