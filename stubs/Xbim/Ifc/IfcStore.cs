// Stand-in for Xbim, written from the callers: an in-memory IFC model that is created, opened from and saved to .ifc files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Common.Step21;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.UtilityResource;
using Xbim.IO;

namespace Xbim.Ifc
{
    /// <summary>
    /// Holds every entity of one model in memory. Entities are made and changed inside transactions;
    /// the model is written to and read from IFC STEP text.
    /// </summary>
    public sealed class IfcStore : IModel, IDisposable
    {
        private readonly EntityCollection _instances;
        private readonly List<XbimTransaction> _openTransactions = new List<XbimTransaction>();
        private readonly XbimEditorCredentials _credentials;
        private IIfcPersonAndOrganization _defaultOwningUser;
        private IIfcApplication _defaultOwningApplication;
        private IIfcOwnerHistory _ownerHistoryAddNew;

        private IfcStore(XbimSchemaVersion schemaVersion, XbimEditorCredentials credentials)
        {
            SchemaVersion = schemaVersion;
            _credentials = credentials ?? new XbimEditorCredentials();
            _instances = new EntityCollection(this);
            ModelFactors = new ModelFactors(this);
            GeometryStore = new InMemoryGeometryStore();
            Header.FileSchema.Schemas.Add(schemaVersion == XbimSchemaVersion.Ifc2X3 ? "IFC2X3" : "IFC4");
            Header.FileName.AuthorName.Add($"{_credentials.EditorsGivenName} {_credentials.EditorsFamilyName}".Trim());
            Header.FileName.Organization.Add(_credentials.EditorsOrganisationName ?? string.Empty);
            Header.FileName.OriginatingSystem = $"{_credentials.ApplicationFullName} {_credentials.ApplicationVersion}".Trim();
            Header.FileName.PreprocessorVersion = _credentials.ApplicationDevelopersName ?? string.Empty;
        }

        /// <summary>
        /// A new empty model in the given schema, edited under the given credentials.
        /// </summary>
        public static IfcStore Create(XbimEditorCredentials editorDetails, XbimSchemaVersion schema, XbimStoreType storageType)
        {
            return new IfcStore(schema, editorDetails);
        }

        /// <summary>
        /// Reads a model from an IFC STEP (.ifc) file. Entities of types this model does not know are
        /// skipped, and so are references to them.
        /// </summary>
        public static IfcStore Open(string path, XbimEditorCredentials editorDetails = null)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path));
            using (var reader = new StreamReader(path, Encoding.UTF8, true))
            {
                var text = reader.ReadToEnd();
                var schema = text.IndexOf("IFC2X3", StringComparison.OrdinalIgnoreCase) >= 0
                    ? XbimSchemaVersion.Ifc2X3
                    : XbimSchemaVersion.Ifc4;
                var store = new IfcStore(schema, editorDetails);
                store.Header.FileName.Name = Path.GetFileName(path);
                Part21Reader.Read(store, text);
                return store;
            }
        }

        public XbimSchemaVersion SchemaVersion { get; }

        public StepFileHeader Header { get; } = new StepFileHeader();

        public IEntityCollection Instances => _instances;

        public IModelFactors ModelFactors { get; }

        public IGeometryStore GeometryStore { get; }

        /// <summary>
        /// The editor and organisation from the credentials; made on first use.
        /// </summary>
        public IIfcPersonAndOrganization DefaultOwningUser
        {
            get
            {
                if (_defaultOwningUser == null)
                {
                    var person = _instances.NewInternal<IfcPerson>();
                    person.FamilyName = _credentials.EditorsFamilyName;
                    person.GivenName = _credentials.EditorsGivenName;
                    var organization = _instances.NewInternal<IfcOrganization>();
                    organization.Name = _credentials.EditorsOrganisationName ?? string.Empty;
                    var user = _instances.NewInternal<IfcPersonAndOrganization>();
                    user.ThePerson = person;
                    user.TheOrganization = organization;
                    _defaultOwningUser = user;
                }
                return _defaultOwningUser;
            }
        }

        /// <summary>
        /// The application from the credentials; made on first use.
        /// </summary>
        public IIfcApplication DefaultOwningApplication
        {
            get
            {
                if (_defaultOwningApplication == null)
                {
                    var developer = _instances.NewInternal<IfcOrganization>();
                    developer.Name = _credentials.ApplicationDevelopersName ?? string.Empty;
                    var application = _instances.NewInternal<IfcApplication>();
                    application.ApplicationDeveloper = developer;
                    application.ApplicationFullName = _credentials.ApplicationFullName ?? string.Empty;
                    application.ApplicationIdentifier = _credentials.ApplicationIdentifier ?? string.Empty;
                    application.Version = _credentials.ApplicationVersion ?? string.Empty;
                    _defaultOwningApplication = application;
                }
                return _defaultOwningApplication;
            }
        }

        /// <summary>
        /// The owner history that every new rooted entity gets: the default user and application,
        /// marked as added.
        /// </summary>
        internal IIfcOwnerHistory OwnerHistoryAddNew
        {
            get
            {
                if (_ownerHistoryAddNew == null)
                {
                    var history = _instances.NewInternal<IfcOwnerHistory>();
                    history.OwningUser = DefaultOwningUser;
                    history.OwningApplication = DefaultOwningApplication;
                    history.ChangeAction = IfcChangeActionEnum.ADDED;
                    history.CreationDate = DateTime.Now;
                    _ownerHistoryAddNew = history;
                }
                return _ownerHistoryAddNew;
            }
        }

        /// <summary>
        /// Opens a transaction; more than one may be open, and changes go to the one opened last.
        /// </summary>
        public ITransaction BeginTransaction(string name = null)
        {
            var transaction = new XbimTransaction(this, name);
            _openTransactions.Add(transaction);
            return transaction;
        }

        internal bool InTransaction => _openTransactions.Count > 0;

        /// <summary>
        /// Records how to undo a change in the transaction opened last; changes outside a
        /// transaction are not recorded.
        /// </summary>
        internal void Log(Action undo)
        {
            if (_openTransactions.Count > 0)
                _openTransactions[_openTransactions.Count - 1].Log(undo);
        }

        /// <summary>
        /// A committed transaction hands its undo steps to the one that encloses it, so that undoing
        /// the outer one also undoes them.
        /// </summary>
        internal void Close(XbimTransaction transaction, IReadOnlyList<Action> committedUndo)
        {
            var index = _openTransactions.IndexOf(transaction);
            if (index < 0)
                return;
            _openTransactions.RemoveAt(index);
            if (committedUndo != null && index > 0)
            {
                foreach (var undo in committedUndo)
                    _openTransactions[index - 1].Log(undo);
            }
        }

        internal void Remove(PersistEntity entity) => _instances.Remove(entity);

        /// <summary>
        /// Writes the model to a file; only IFC STEP text is written.
        /// </summary>
        public void SaveAs(string fileName, StorageType storageType = StorageType.Ifc)
        {
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));
            using (var stream = File.Create(fileName))
            {
                SaveAsIfc(stream);
            }
        }

        /// <summary>
        /// Writes the model as IFC STEP text to the stream, which is left open.
        /// </summary>
        public void SaveAsIfc(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            if (string.IsNullOrEmpty(Header.FileName.TimeStamp))
                Header.FileName.TimeStamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            var writer = new StreamWriter(stream, new UTF8Encoding(false), 65536, true);
            Part21Writer.Write(this, writer);
            writer.Flush();
        }

        /// <summary>
        /// Drops every instance and open transaction.
        /// </summary>
        public void Dispose()
        {
            _openTransactions.Clear();
            _instances.Clear();
        }
    }
}
