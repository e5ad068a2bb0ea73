using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Analysis;
using Prisarix.RPlatform.Realization.Application;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// The host application: its documents, shared parameter file, extensible storage schemas and
    /// dialogs, and the tables of built-in ids and typed element factories.
    /// </summary>
    internal sealed class RevitApplication : IRevitApplication
    {
        public RevitApplication(Autodesk.Revit.ApplicationServices.Application application)
        {
            Guard.ThrowIf.Argument.IsNull(application, nameof(application));
            Application = application;
        }

        public Autodesk.Revit.ApplicationServices.Application Application { get; }

        public IBuiltInCategories BuiltInCategories { get; } = new BuiltInCategories();

        public IBuiltInParameters BuiltInParameters { get; } = new BuiltInParameters();

        public IBuiltInParameterGroups BuiltInParameterGroups { get; } = new BuiltInParameterGroups();

        public IBuiltInFailures BuiltInFailures { get; } = new BuiltInFailures();

        public IElementTypeObjects ElementTypeObjects { get; } = new ElementTypeObjects();

        public ISpatialFieldManagerFactory SpatialFieldManagerFactory => RevitSpatialFieldManagerFactory.Instance;

        public ITypedObjectsFactories Factories { get; } = new TypedObjectsFactories();

        public IAnalysisDisplaySettingsFactory AnalysisDisplaySettingsFactory { get; } = new AnalysisDisplaySettingsFactory();

        public string SharedParametersFileName
        {
            get => Application.SharedParametersFilename;
            set => Application.SharedParametersFilename = value;
        }

        public IRevitDocument OpenDocumentFile(string fileName)
        {
            Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
            return new RevitDocument(Application.OpenDocumentFile(fileName));
        }

        /// <summary>
        /// The file named by <see cref="SharedParametersFileName"/>; null when none is set or it
        /// does not exist.
        /// </summary>
        public IRevitDefinitionFile OpenSharedParameterFile()
        {
            var definitionFile = Application.OpenSharedParameterFile();
            return definitionFile == null ? null : new RevitDefinitionFile(definitionFile);
        }

        public void ShowTaskDialog(string caption, string message)
        {
            TaskDialog.Show(caption, message);
        }

        public bool ShowTaskDialogYesNo(string caption, string message)
        {
            return TaskDialog.Show(caption, message, Autodesk.Revit.UI.TaskDialogCommonButtons.Yes | Autodesk.Revit.UI.TaskDialogCommonButtons.No)
                   == Autodesk.Revit.UI.TaskDialogResult.Yes;
        }

        public IRevitSchemaBuilder CreateSchemaBuilder(Guid guid) => new RevitSchemaBuilder(new SchemaBuilder(guid));

        /// <summary>
        /// The schema of the given id, or null when none is registered in this session.
        /// </summary>
        public IRevitSchema GetSchema(Guid schemaId)
        {
            var schema = Schema.Lookup(schemaId);
            return schema == null ? null : new RevitSchema(schema);
        }

        public IEnumerable<IRevitDocument> GetDocuments() =>
            Application.Documents.Select(d => (IRevitDocument) new RevitDocument(d)).ToList();

        public IRevitTaskDialog CreateTaskDialog(string title) => new RevitTaskDialog(new TaskDialog(title));

        public IRevitDocument NewFamilyDocument(string familyTemplateDocument)
        {
            Guard.ThrowIf.Argument.IsNull(familyTemplateDocument, nameof(familyTemplateDocument));
            return new RevitDocument(Application.NewFamilyDocument(familyTemplateDocument));
        }
    }
}
