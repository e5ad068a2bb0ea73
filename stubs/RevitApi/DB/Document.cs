// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A project or family document that keeps its elements in memory by id. Changes are made inside a
    /// <see cref="Transaction"/>; each change records how to undo itself, and a rollback plays those back.
    /// </summary>
    public class Document : IDisposable
    {
        private readonly Dictionary<ElementId, Element> _elements = new Dictionary<ElementId, Element>();
        private readonly List<FailureMessage> _postedFailures = new List<FailureMessage>();
        private int _nextId = 100000;
        private bool _closed;

        internal Document(Application application, string title, bool isFamilyDocument)
        {
            Application = application ?? throw new ArgumentNullException(nameof(application));
            Title = title ?? string.Empty;
            IsFamilyDocument = isFamilyDocument;
            Create = new Creation.Document(this);
            FamilyCreate = new Creation.FamilyItemFactory(this);
            ParameterBindings = new BindingMap(this);
            Settings = new Settings(this);
            Units = new Units(UnitSystem.Metric);
            if (isFamilyDocument)
                FamilyManager = new FamilyManager(this);
            else
                ProjectInformation = AddElementUnchecked(new ProjectInfo());
        }

        public Application Application { get; }
        public Creation.Document Create { get; }
        public Creation.FamilyItemFactory FamilyCreate { get; }
        public BindingMap ParameterBindings { get; }
        public Settings Settings { get; }
        public ProjectInfo ProjectInformation { get; }
        public FamilyManager FamilyManager { get; }
        public bool IsFamilyDocument { get; }
        public Family OwnerFamily { get; internal set; }
        public string Title { get; private set; }
        public string PathName { get; private set; } = string.Empty;
        public bool IsValidObject => !_closed;
        public bool IsReadOnly => false;
        public bool IsModified { get; private set; }
        public bool IsWorkshared => false;
        public View ActiveView { get; set; }
        internal Units Units { get; set; }

        /// <summary>The transaction now open on this document, if any.</summary>
        internal Transaction OpenTransaction { get; set; }
        public bool IsModifiable => OpenTransaction != null;

        public PhaseArray Phases
        {
            get
            {
                var phases = new PhaseArray();
                foreach (var phase in _elements.Values.OfType<Phase>().OrderBy(p => p.Id))
                    phases.Append(phase);
                return phases;
            }
        }

        public Units GetUnits() => Units;
        public void SetUnits(Units units) { var old = Units; RecordChange(() => Units = old); Units = units; }
        internal void SetUnitsUnchecked(Units units) => Units = units;

        internal IEnumerable<Element> Elements => _elements.Values.OrderBy(e => e.Id);
        internal bool Contains(Element element) => element.Id != null && _elements.TryGetValue(element.Id, out var held) && ReferenceEquals(held, element);

        public Element GetElement(ElementId id)
        {
            if (id == null)
                throw new ArgumentNullException(nameof(id));
            return _elements.TryGetValue(id, out var element) ? element : null;
        }

        public Element GetElement(string uniqueId)
        {
            if (uniqueId == null)
                throw new ArgumentNullException(nameof(uniqueId));
            return _elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);
        }

        public Element GetElement(Reference reference)
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));
            return GetElement(reference.ElementId);
        }

        /// <summary>Adds an element made by one of the stand-in's create methods; needs an open transaction.</summary>
        internal T AddElement<T>(T element) where T : Element
        {
            EnsureModifiable();
            AddElementUnchecked(element);
            RecordChange(() => _elements.Remove(element.Id));
            return element;
        }

        private T AddElementUnchecked<T>(T element) where T : Element
        {
            element.Id = new ElementId(_nextId++);
            element.Document = this;
            element.UniqueId = Guid.NewGuid().ToString() + "-" + element.Id.IntegerValue.ToString("x8");
            _elements.Add(element.Id, element);
            return element;
        }

        /// <summary>Deletes the element and the elements that depend on it (those it hosts and those of its type); returns every id deleted.</summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            if (elementId == null)
                throw new ArgumentNullException(nameof(elementId));
            EnsureModifiable();
            if (!_elements.ContainsKey(elementId))
                throw new ArgumentException("The element does not exist in the document.", nameof(elementId));
            var deleted = new List<ElementId>();
            DeleteWithDependents(elementId, deleted);
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            if (elementIds == null)
                throw new ArgumentNullException(nameof(elementIds));
            EnsureModifiable();
            var deleted = new List<ElementId>();
            foreach (var id in elementIds.ToList())
                if (_elements.ContainsKey(id))
                    DeleteWithDependents(id, deleted);
            return deleted;
        }

        private void DeleteWithDependents(ElementId id, List<ElementId> deleted)
        {
            if (!_elements.TryGetValue(id, out var element))
                return;
            _elements.Remove(id);
            deleted.Add(id);
            RecordChange(() => _elements[id] = element);
            // An instance placed on a reference plane outlives the plane (it only loses its work plane); one in a
            // wall or floor goes with it.
            var dependents = _elements.Values.Where(e => e.GetTypeId() == id
                                                        || (e is FamilyInstance fi && fi.Host?.Id == id && !(element is ReferencePlane))
                                                        || (e is FamilySymbol fs && fs.Family?.Id == id)).Select(e => e.Id).ToList();
            foreach (var dependent in dependents)
                DeleteWithDependents(dependent, deleted);
        }

        /// <summary>Records how to undo a change; a change outside a transaction is refused as the host refuses it.</summary>
        internal void RecordChange(Action undo)
        {
            EnsureModifiable();
            IsModified = true;
            OpenTransaction.RecordUndo(undo);
        }

        internal void EnsureModifiable()
        {
            if (_closed)
                throw new Exceptions.InvalidOperationException("The document is closed.");
            if (OpenTransaction == null)
                throw new Exceptions.ModificationOutsideTransactionException("Attempt to modify the model outside of a transaction.");
        }

        public void PostFailure(FailureMessage failure)
        {
            EnsureModifiable();
            _postedFailures.Add(failure);
        }

        internal List<FailureMessage> TakePostedFailures()
        {
            var failures = _postedFailures.ToList();
            _postedFailures.Clear();
            return failures;
        }

        public void Regenerate() => EnsureModifiable();

        public void Save()
        {
            if (string.IsNullOrEmpty(PathName))
                throw new Exceptions.InvalidOperationException("The document has never been saved; use SaveAs.");
            WriteTo(PathName);
        }

        public void SaveAs(string filepath) => SaveAs(filepath, new SaveAsOptions());

        public void SaveAs(string filepath, SaveAsOptions options)
        {
            if (string.IsNullOrEmpty(filepath))
                throw new ArgumentNullException(nameof(filepath));
            if (File.Exists(filepath) && !(options?.OverwriteExistingFile ?? false))
                throw new Exceptions.FileArgumentAlreadyExistsException(filepath);
            WriteTo(filepath);
            PathName = filepath;
            Title = Path.GetFileNameWithoutExtension(filepath);
        }

        /// <summary>Writes a plain listing of the elements (id, class, name); the stand-in has no native file format.</summary>
        private void WriteTo(string path)
        {
            if (OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("The document cannot be saved while a transaction is open.");
            File.WriteAllLines(path, _elements.Values.OrderBy(e => e.Id).Select(e => $"{e.Id}\t{e.GetType().Name}\t{e.Name}"));
            IsModified = false;
        }

        public bool Close() => Close(true);

        public bool Close(bool saveModified)
        {
            if (saveModified && IsModified && !string.IsNullOrEmpty(PathName))
                Save();
            _closed = true;
            Application.RemoveDocument(this);
            return true;
        }

        public Document EditFamily(Family loadedFamily)
        {
            if (loadedFamily == null)
                throw new ArgumentNullException(nameof(loadedFamily));
            var familyDocument = Application.NewFamilyDocumentInternal(loadedFamily.Name);
            familyDocument.OwnerFamily = loadedFamily;
            return familyDocument;
        }

        public bool LoadFamily(string filename) => LoadFamily(filename, out _);

        public bool LoadFamily(string filename, out Family family) => LoadFamily(filename, null, out family);

        /// <summary>Loads a family by its file's name: a family of that name already loaded is reused (reloaded when options allow), else a new one is made.</summary>
        public bool LoadFamily(string filename, IFamilyLoadOptions familyLoadOptions, out Family family)
        {
            if (string.IsNullOrEmpty(filename))
                throw new ArgumentNullException(nameof(filename));
            if (!File.Exists(filename))
            {
                family = null;
                return false;
            }
            var name = Path.GetFileNameWithoutExtension(filename);
            family = _elements.Values.OfType<Family>().FirstOrDefault(f => f.Name == name);
            if (family != null)
            {
                bool overwrite = false;
                return familyLoadOptions != null && familyLoadOptions.OnFamilyFound(true, out overwrite) && overwrite;
            }
            // A family file holds at least one type; the stand-in reads no file, so the type is named after the family.
            family = Family.CreateIn(this, name, null);
            FamilySymbol.CreateIn(this, family, name);
            return true;
        }

        /// <summary>Loads this family document's family into the target document.</summary>
        public Family LoadFamily(Document targetDocument)
        {
            if (targetDocument == null)
                throw new ArgumentNullException(nameof(targetDocument));
            if (!IsFamilyDocument)
                throw new Exceptions.InvalidOperationException("Only a family document can be loaded into another document.");
            // The family takes the name of the family document (its file's name once saved).
            var name = Title;
            var existing = targetDocument._elements.Values.OfType<Family>().FirstOrDefault(f => f.Name == name);
            if (existing != null)
                return existing;
            // As in Revit, the load makes its own transaction in the target when none is open there.
            var transaction = targetDocument.IsModifiable ? null : new Transaction(targetDocument, "Load family");
            transaction?.Start();
            var family = Family.CreateIn(targetDocument, name, OwnerFamily?.FamilyCategory);
            foreach (var typeName in FamilyManager.Types.Cast<FamilyType>().Select(t => t.Name))
                FamilySymbol.CreateIn(targetDocument, family, typeName);
            transaction?.Commit();
            return family;
        }

        /// <summary>The space that holds the point in the given phase, by the spaces' bounding boxes.</summary>
        public Mechanical.Space GetSpaceAtPoint(XYZ point, Phase phase)
        {
            return _elements.Values.OfType<Mechanical.Space>()
                .Where(s => phase == null || s.PhaseId == null || s.PhaseId == phase.Id)
                .FirstOrDefault(s => s.IsPointInSpace(point));
        }

        public Mechanical.Space GetSpaceAtPoint(XYZ point) => GetSpaceAtPoint(point, null);

        public Architecture.Room GetRoomAtPoint(XYZ point) =>
            _elements.Values.OfType<Architecture.Room>().FirstOrDefault(r => r.IsPointInRoom(point));

        public void Dispose() => _closed = true;

        public override string ToString() => Title;
    }
}
