/*
 * Application-level entry point. It holds lookup tables of built-in categories, parameters,
 * parameter groups and failures, as well as the typed factories, document opening and creation,
 * task dialogs, and extensible-storage schemas keyed by Guid. Documents expose an application
 * object through IRevitDocument.Application.
 */
using System;
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.Application;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitApplication
    {
        IBuiltInCategories BuiltInCategories { get; }
        IBuiltInParameters BuiltInParameters { get; }
        IBuiltInParameterGroups BuiltInParameterGroups { get; }
        IBuiltInFailures BuiltInFailures { get; }
        IElementTypeObjects ElementTypeObjects { get; }
        ISpatialFieldManagerFactory SpatialFieldManagerFactory { get;  }
        ITypedObjectsFactories Factories { get; }

        IAnalysisDisplaySettingsFactory AnalysisDisplaySettingsFactory { get; }

        /// <summary>
        /// OpenSharedParameterFile takes no path; the only file name this interface carries is this
        /// settable property.
        /// </summary>
        string SharedParametersFileName { get; set; }
        IRevitDocument OpenDocumentFile(string fileName);
        IRevitDefinitionFile OpenSharedParameterFile();

        void ShowTaskDialog(string caption, string message);
        bool ShowTaskDialogYesNo(string caption, string message);

        /// <summary>
        /// Schemas are identified by Guid both here, when built, and in GetSchema, when looked up.
        /// </summary>
        IRevitSchemaBuilder CreateSchemaBuilder(Guid guid);

        IRevitSchema GetSchema(Guid schemaId);

        IEnumerable<IRevitDocument> GetDocuments();
        IRevitTaskDialog CreateTaskDialog(string title);
        IRevitDocument NewFamilyDocument(string familyTemplateDocument);
    }
}
