/*
 * Replaces every root document of the HtDeviceNodeListReport type in a project with a new
 * HtDeviceRootReport saved under the same path. The studio reached through the injected CAE
 * application creates the new document from its type registry. Documents are read by index from
 * the project's Documents, while removal and insertion go through its Children collection.
 */
using Prisarix.CAE;
using System;
using Prisarix.Heating.Reports;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Заменяет корневые документы списков узлов устройств отопления на корневые отчеты об устройствах отопления.
    /// </summary>
    [Component]
    public sealed class HtDeviceReportConverter : IHtDeviceReportConverter
    {
        private readonly ICaeApplication _caeApplication;

        /// <summary>
        /// Создает экземпляр <see cref="HtDeviceReportConverter"/>
        /// </summary>
        public HtDeviceReportConverter(ICaeApplication caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            _caeApplication = caeApplication;
        }

        /// <inheritdoc />
        public void Convert(IProject project)
        {
            for (var i = 0; i < project.Documents.Count; i++)
            {
                var document = project.Documents[i];
                // Non-root documents and documents of any other type are left untouched.
                if (document.DocType.Object != typeof (HtDeviceNodeListReport) || !document.IsRootDocument)
                    continue;

                // The path is taken before removal so that the replacement can be saved exactly
                // where the old document was.
                var path = document.Path;

                project.Children.Remove(document);
                // Stepping back makes the next pass read the same index again, which now holds the
                // document that followed the removed one, so no document is skipped.
                i--;

                // Added documents are of the root report type, so they fail the type test if the
                // loop reaches them, and the loop does not replace them again.
                var doc = (IDocument)_caeApplication.Studio.DocTypes[typeof(HtDeviceRootReport)].Create();

                // The new document is saved to the old path before it is added, so the project
                // gets a document that already has its file location.
                doc.SaveAs(path);

                project.Children.Add(doc);
            }
        }
    }
}
