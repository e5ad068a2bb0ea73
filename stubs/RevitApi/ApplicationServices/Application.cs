// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    /// <summary>The host application: its open documents, creation methods and shared parameter file.</summary>
    public class Application
    {
        private readonly List<Document> _documents = new List<Document>();

        public Application() { }

        public Creation.Application Create { get; } = new Creation.Application();
        public string SharedParametersFilename { get; set; } = string.Empty;
        public string VersionNumber => "2022";
        public string VersionName => "Stand-in 2022";
        public string Username { get; set; } = Environment.UserName;
        public LanguageType Language => LanguageType.English_USA;
        public IEnumerable<Document> Documents => _documents.ToList();

        /// <summary>Reads the shared parameter file named by <see cref="SharedParametersFilename"/>; null when there is none.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename))
                return null;
            return DefinitionFile.Read(SharedParametersFilename);
        }

        /// <summary>A new project with the template's basics: two phases, a level at zero with its plan view (the active view), and the view family types.</summary>
        public Document NewProjectDocument(UnitSystem unitSystem)
        {
            var document = new Document(this, "Project" + (_documents.Count + 1), false);
            document.SetUnitsUnchecked(new Units(unitSystem));
            using (var transaction = new Transaction(document, "New project"))
            {
                transaction.Start();
                foreach (var name in new[] { "Existing", "New Construction" })
                    document.AddElement(new Phase()).Name = name;
                foreach (ViewFamily family in Enum.GetValues(typeof(ViewFamily)))
                    if (family != ViewFamily.Invalid)
                        document.AddElement(new ViewFamilyType(family)).Name = family.ToString();
                var level = Level.Create(document, 0);
                level.Name = "Level 1";
                var plan = document.AddElement(new ViewPlan(level));
                plan.Name = level.Name;
                document.ActiveView = plan;
                transaction.Commit();
            }
            _documents.Add(document);
            return document;
        }

        /// <summary>
        /// The stand-in keeps documents in memory only: a document saved (SaveAs) in this session
        /// is opened again by its path; any other path is not found.
        /// </summary>
        public Document OpenDocumentFile(string filename)
        {
            if (filename == null)
                throw new ArgumentNullException(nameof(filename));
            var document = _documents.FirstOrDefault(d => string.Equals(d.PathName, filename, StringComparison.OrdinalIgnoreCase));
            if (document == null)
                throw new FileNotFoundException("No document of this session was saved at the path.", filename);
            return document;
        }

        public Document NewProjectDocument(string templateFileName) => NewProjectDocument(UnitSystem.Metric);

        /// <summary>A new family document; as in Revit, it holds the family it defines (of the generic model category until set).</summary>
        public Document NewFamilyDocument(string templateFileName)
        {
            var document = NewFamilyDocumentInternal(Path.GetFileNameWithoutExtension(templateFileName ?? "Family"));
            using (var transaction = new Transaction(document, "New family"))
            {
                transaction.Start();
                document.OwnerFamily = Family.CreateIn(document, document.Title, null);
                transaction.Commit();
            }
            return document;
        }

        internal Document NewFamilyDocumentInternal(string title)
        {
            var document = new Document(this, title, true);
            _documents.Add(document);
            return document;
        }

        internal void RemoveDocument(Document document) => _documents.Remove(document);
    }

    public enum LanguageType { Unknown = -1, English_USA = 0, Russian = 13 }

    /// <summary>The application as seen at start-up, before a document is open.</summary>
    public class ControlledApplication
    {
        // Public in the stand-in so that a test can play the host and start an add-in.
        public ControlledApplication(Application application) { Application = application; }
        internal Application Application { get; }
        public string VersionNumber => Application.VersionNumber;
        public string SharedParametersFilename { get => Application.SharedParametersFilename; set => Application.SharedParametersFilename = value; }
    }
}
