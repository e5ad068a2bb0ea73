/*
 * Represents a studio project as a persistent tree item whose custom data is an object of type T.
 * It keeps the flat Documents list in step with the document tree by listening to child collection
 * changes at every nesting level, and marks itself dirty on structural, path and category changes.
 * TryDeserialize can prune old backups and make a new one, rebuilds the tree from nested File
 * elements, then restores T from the Custom element or creates a fresh one. Serialize writes the
 * same XML layout back after copying the old file to a .backup file. Both report progress in the
 * main form status bar and clear it when done.
 */
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.IO;
using Prisarix.Wpf.WeekEventManagers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using IO = Prisarix.Utils.IO.IO;

namespace Prisarix.Studio.Solution
{
    using Studio = Prisarix.Studio.Core.Studio;

    /// <summary>Класс проекта.</summary>
    /// <typeparam name="T">Реальный класс проекта.</typeparam>
    sealed class Project<T> : PersistentItem<T>, IProject, ICwWeakEventListener where T : class
    {
        /// <summary>
        /// Kept in fields so that the same delegate instances are used for subscribing in
        /// AddDocument and unsubscribing in RemoveDocument.
        /// </summary>
        private readonly EventHandler<ItemCollectionChangeEventArgs> _itemCollectionChanged;
        private readonly EventHandler _documentPathChangedHandler;
        
        /// <summary>
        /// Flat list of every document registered through AddDocument, including nested ones,
        /// because the same handler is also attached to each document's own Children.
        /// </summary>
        public DocumentList Documents { get; } = new DocumentList();

        /// <summary>Конструктор.</summary>
        /// <param name="pt">Тип проекта.</param>
        public Project(PrjType pt)
            : base(pt)
        {
            // The handler fields are set before subscribing, so the project's Children and each
            // document's Children share one handler.
            IsCategorized = true;
            _documentPathChangedHandler = document_PathChanged;
            _itemCollectionChanged = Items_CollectionChanged;
            Children.CollectionChanged += _itemCollectionChanged;
        }

        /// <inheritdoc/>
        public override IEnumerable<Enum> Images
        {
            get
            {
                // The project type's small icon, when set, replaces the base images with a
                // single-entry list.
                return PrjType.IconSmall == null
                    ? base.Images
                    : new List<Enum> { PrjType.IconSmall };
            }
        }

        /// <summary>Обработчик событий добавления/удаления документа из проекта.</summary>
        /// <param name="sender">Не используется.</param>
        /// <param name="e">Аргументы события.</param>
        private void Items_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            // Non-document changes skip the switch but still reach SetDirty below.
            if (e.Element is IDocument item)
            {
                switch (e.Action)
                {
                    case ItemCollectionChangeAction.Add:
                        AddDocument(item);
                        Studio.Instance.Events.ProjectEvents.RaiseDocumentAdded(item);
                        break;

                    // Insert is handled like Add: the document is registered and the added event
                    // is raised.
                    case ItemCollectionChangeAction.Insert:
                        AddDocument(item);
                        Studio.Instance.Events.ProjectEvents.RaiseDocumentAdded(item);
                        break;

                    case ItemCollectionChangeAction.Remove:
                        // The removing event is raised while the document is still in Documents;
                        // it is detached and dropped from them afterwards.
                        Studio.Instance.Events.ProjectEvents.RaiseDocumentRemoving(item);
                        RemoveDocument(item);
                        break;
                }
            }

            // Any change to the project's children or to the children of a registered document
            // marks the project dirty.
            SetDirty();
        }

        private void RemoveDocument(IDocument document)
        {
            document.PathChanged -= _documentPathChangedHandler;
            document.Children.CollectionChanged -= _itemCollectionChanged;
            Documents.Remove(document);
        }

        private void AddDocument(IDocument document)
        {
            document.PathChanged += _documentPathChangedHandler;
            // Category changes arrive through the weak event manager and reach ReceiveWeakEvent,
            // which calls document_CategoryChanged.
            CategoryChangedWeakEventManager.AddListener(document, this);
            // Subscribing to the document's Children makes documents nested under it pass through
            // this same handler and land in Documents too.
            document.Children.CollectionChanged += _itemCollectionChanged;
            Documents.Add(document);
        }

        /// <summary>Обработчик события изменения пути документа.</summary>
        /// <param name="sender">Не используется.</param>
        /// <param name="e">Аргументы события.</param>
        private void document_PathChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        /// <summary>Обработчик события изменения категории документа.</summary>
        private void document_CategoryChanged()
        {
            SetDirty();
        }

        IDocuments IProject.Documents => Documents;

        object IObjectProvider<object>.Object
        {
            get => Object;
            // The cast throws InvalidCastException when the value is not a T.
            set => Object = (T)value;
        }

        public List<TDoc> TypedDocuments<TDoc>() where TDoc : class, IObjectItem
        {
            // Only direct children of the project are searched, not documents nested under other
            // documents. A document passes when its type's Object type is assignable to TDoc; its
            // Object is then cast with as, which yields null for an instance that is not a TDoc.
            return Children
                .OfType<IDocument>()
                .Where(doc => typeof(TDoc).IsAssignableFrom(doc.DocType.Object))
                .Select(doc => doc.Object as TDoc)
                .ToList();
        }

        public IDocument? GetDocument(object? document)
        {
            // Searches Documents, so nested documents are found as well, and returns the first
            // match.
            foreach (var d in Documents)
            {
                // Both operands are typed object, so this is a reference comparison.
                if (d.Object == document)
                {
                    return d;
                }
            }

            return null;
        }

        #region IProject Members

        /// <summary>Путь к базе данных проекта.</summary>
        public string? DataBasePath { get; set; }

        /// <summary>База данных выбрана по умолчанию.</summary>
        public bool IsDefaultDataBase { get; set; }

        public string? LastProductVersion { get; set; }

        public int LastBranchVersion { get; set; }

        /// <summary>Тип проекта.</summary>
        public IPrjType PrjType => ItemType is not PrjType type
            ? throw new Exception(
                $@"prjType == null. ItemType is null: {ItemType == null}. ItemType.GetType(): {ItemType?.GetType().Name ?? string.Empty}")
            : type;

        #endregion

        #region PersistentItem<Project<T>> Members

        /// <summary>Сериализует файл проекта в XML-документ.</summary>
        protected override void Serialize()
        {
            var status = Studio.Instance.MainForm.Status;
            try
            {
                // Path is checked first, since both the backup copy and the writer depend on it.
                Guard.ThrowIf.Variable.IsNull(Path, nameof(Path));

                status.Progress.Visible = true;
                status.Progress.Value = status.Progress.Min;
                status.Message = string.Format(StudioCoreLocalizationDictionary.Make_project_file___0_.GetLocalizedString(), Path);

                if (File.Exists(Path))
                {
                    // Overwrites any earlier .backup copy, so only the file as it was before this
                    // save is kept.
                    File.Copy(Path, Path + ".backup", true);
                }

                XmlWriterSettings settings = new()
                {
                    Indent = true
                };
                using XmlWriter writer = XmlWriterWrapper.Create(Path, settings);
                const string nullExceptionMessageFormat = "{0} == null, {1}";

                Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));

                // Layout written: a Project element with Type, Name and Version attributes, a
                // Files element holding nested File elements, and an optional Custom element with
                // the XML-serialized Object.
                writer.WriteStartDocument();
                writer.WriteStartElement("Project");
                writer.WriteAttributeString("Type", PrjType.Name
                    ?? throw new NullReferenceException(
                            string.Format(nullExceptionMessageFormat, nameof(PrjType.Name), PrjType.GetType())));
                writer.WriteAttributeString("Name", Name);
                writer.WriteAttributeString("Version", Version.ToString());
                writer.WriteStartElement("Files");
                WriteDocuments(writer, Children);
                writer.WriteEndElement();

                if (Object != null)
                {
                    writer.WriteStartElement("Custom");
                    // The serializer uses the runtime type of Object, while TryDeserialize reads
                    // it back with PrjType.Object as the type.
                    XmlSerializer serializer = new (Object.GetType());
                    serializer.Serialize(writer, Object);
                    writer.WriteEndElement();
                }

                status.Progress.Value = status.Progress.Max;
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            catch (IOException exc)
            {
                // IO errors are shown to the user and other errors are only logged; in both cases
                // the status bar is reset below.
                MessageBox.Show(exc.Message);
            }
            catch (Exception exc)
            {
                ExceptionLogger.Log(exc);
            }

            status.Progress.Visible = false;
            status.Message = string.Empty;
        }

        private void WriteDocuments(XmlWriter writer, IEnumerable enumerable)
        {
            foreach (var item in enumerable)
            {
                if (item is IDocument doc)
                {
                    WriteDocument(writer, doc);
                }
            }
        }

        private void WriteDocument(XmlWriter writer, IDocument document)
        {
            // A document whose type has no name is skipped together with all of its nested
            // documents.
            if (string.IsNullOrEmpty(document?.DocType?.Name))
            {
                return;
            }

            writer.WriteStartElement("File");
            // Stored relative to the project file; ReadDocument passes the stored value through
            // IO.GetFullPath with the same project path.
            writer.WriteAttributeString("Path", IO.GetRelatedPath(Path, document.Path));
            writer.WriteAttributeString("Type", document.DocType.Name);
            writer.WriteAttributeString("Category", document.Category);
            writer.WriteAttributeString("Version", document.Version.ToString());
            // Recursion writes nested documents as child File elements of this one.
            WriteDocuments(writer, document.Children);
            writer.WriteEndElement();
        }

        /// <summary>Десериализует файл проекта.</summary>
        protected override bool TryDeserialize()
        {
            bool result = true;
            var status = Studio.Instance.MainForm.Status;

            try
            {
                status.Progress.Visible = true;
                status.Progress.Value = status.Progress.Min;
                status.Message = string.Format(StudioCoreLocalizationDictionary.Read_project_file___0_.GetLocalizedString(), Path);

                // ClearBackup runs before MakeBackup, so pruning leaves room for the backup made
                // right after it.
                if (Studio.Instance.Config.BackupAction == ConfigGeneral.MakeBackup.Start)
                {
                    if (Studio.Instance.Config.ClearBackup)
                    {
                        ClearBackup();
                    }

                    MakeBackup();
                }

                XmlDocument doc = new();
                doc.Load(Path);
                XmlElement? filesNode = (XmlElement?)doc.SelectSingleNode("/Project/Files");
                // Each document added here goes through Items_CollectionChanged, which registers
                // it in Documents and calls SetDirty.
                ReadDocuments(filesNode, this);
                XmlNode? customNode = doc.SelectSingleNode("/Project/Custom");
                // Without a Custom element, a new project object is created from the project type
                // and its Object becomes T.
                if (customNode == null)
                {
                    IItemObject item = PrjType.Create();
                    item.Create();
                    Object = (T)item.Object;
                }
                else
                {
                    XmlSerializer serializer = new(PrjType.Object);
                    using StringReader reader = new (customNode.InnerXml);
                    // InnerXml holds the element written by XmlSerializer in Serialize, so it
                    // deserializes as a whole document.
                    Object = (T)serializer.Deserialize(reader);
                }

                status.Progress.Value = status.Progress.Max;
            }
            catch (Exception exc)
            {
                ExceptionLogger.Log(exc);
                // Any failure, including a missing file or a bad cast to T, is logged and reported
                // as false after the status bar is reset.
                result = false;
            }

            status.Progress.Visible = false;
            status.Message = string.Empty;

            return result;
        }

        void ClearBackup()
        {
            try
            {
                var backupDir = System.IO.Path.GetDirectoryName(Path);
                var backupBaseName = System.IO.Path.GetFileNameWithoutExtension(Path);
                // Backups live in a backup folder next to the project file, in subfolders whose
                // names start with the project file name without its extension.
                backupDir = PathCombiner.Combine(backupDir, @"backup");
                List<string> backupNames = new();
                foreach (var item in Directory.GetDirectories(backupDir))
                {
                    var dirName = System.IO.Path.GetFileName(item);
                    if (dirName.StartsWith(backupBaseName))
                    {
                        backupNames.Add(item);
                    }
                }
                // The comparison orders the folders by creation time, oldest first, so the
                // deletion loop removes the oldest ones.
                backupNames.InsertionSort((d1, d2) =>
                {
                    var date1 = Directory.GetCreationTime(d1);
                    var date2 = Directory.GetCreationTime(d2);
                    return DateTime.Compare(date1, date2);
                });
                // One slot is kept free for the backup MakeBackup makes next. Example: BackupCount
                // 5 gives removeCount 4; with 6 folders, pos is 6 - 4 = 2, so the two oldest are
                // deleted and 4 remain. With 3 folders, 4 <= 3 fails and nothing is deleted.
                var removeCount = ((int)Studio.Instance.Config.BackupCount) - 1;
                if (removeCount <= backupNames.Count)
                {
                    var pos = backupNames.Count - removeCount;
                    if (pos > backupNames.Count)
                    {
                        // When removeCount is negative (BackupCount 0), pos exceeds the count and
                        // is clamped, so every matching folder is deleted.
                        pos = backupNames.Count;
                    }
                    for (int i = 0; i < pos; i++)
                    {
                        Directory.Delete(backupNames[i], true);
                    }
                }
            }
            catch (Exception)
            { }
        }

        void MakeBackup()
        {
            try
            {
                var backupName = "backup\\";
                backupName += System.IO.Path.GetFileNameWithoutExtension(Path);
                backupName += " ";
                // The timestamp in the folder name makes each backup folder distinct down to the
                // second.
                backupName += DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
                var projectDir = System.IO.Path.GetDirectoryName(Path);
                var backupPath = PathCombiner.Combine(projectDir, backupName);
                Directory.CreateDirectory(backupPath);
                // The whole project folder is copied into the new backup, skipping any folder
                // named backup so earlier backups are not copied into it.
                Prisarix.Utils.IO.IO.CopyDirectory(projectDir, backupPath, dirPath => System.IO.Path.GetFileName(dirPath) == @"backup",
                    a => false);
            }
            catch (Exception)
            { }
        }

        private void ReadDocuments(XmlElement? elem, IItemComposite parent)
        {
            XmlNodeList? docNodes = elem?.SelectNodes("File");
            if (docNodes == null)
            {
                return;
            }

            foreach (XmlElement? elem2 in docNodes)
            {
                ReadDocument(elem2, parent);
            }
        }

        private void ReadDocument(XmlElement? docNode, IItemComposite parent)
        {
            // The stored path is turned back into a full path using the project file path.
            var path = docNode.GetAttribute("Path");
            var fpath = IO.GetFullPath(Path, path);

            var doctype = (docNode.GetAttribute("Type"));
            var dt = Studio.Instance.DocTypes[doctype];
            // An unknown document type is reported and the element is skipped together with its
            // nested File elements.
            if (dt == null)
            {
                CwPlatform.ResolveNotNull<Prisarix.Platform.PlatformIfaces.IMessageBox>().Show(
                    string.Format(StudioCoreLocalizationDictionary.Can_t_find_document_type___0_.GetLocalizedString(), doctype),
                    StudioCoreLocalizationDictionary.Error.GetLocalizedString(),
                    Prisarix.Platform.PlatformIfaces.MessageBoxButton.OK,
                    Prisarix.Platform.PlatformIfaces.MessageBoxImage.Warning);
                return;
            }

            var category = (docNode.GetAttribute("Category"));
            var document = dt.Create() as IDocument;
            // The category is set before the document is created and added, so it is already in
            // place when the add handler registers it.
            document.Category = category;

            // Only any-file documents are checked for existence; a missing one is reported and
            // skipped. Dirty is set only when the parent is a project, that is, for top-level
            // entries.
            if (dt is AnyFileDocumentType && !File.Exists(fpath))
            {
                CwPlatform.ResolveNotNull<Prisarix.Platform.PlatformIfaces.IMessageBox>().Show(
                    string.Format(StudioCoreLocalizationDictionary.File_not_found___0_.GetLocalizedString(), fpath),
                    StudioCoreLocalizationDictionary.Error.GetLocalizedString(),
                    Prisarix.Platform.PlatformIfaces.MessageBoxButton.OK,
                    Prisarix.Platform.PlatformIfaces.MessageBoxImage.Warning);
                if (parent is IProject prj)
                {
                    prj.IsDirty = true;
                }
                return;
            }

            if (fpath != null)
            {
                document.Create(fpath);
                // The document is added to its parent before its nested entries are read, so the
                // parent's handler is already attached to the document's Children when those
                // entries are added.
                parent.Children.Add(document);
                ReadDocuments(docNode, document);
            }
        }

        #endregion

        protected override void SetPath(string path)
        {
            base.SetPath(path);
            // The project name follows the file name without its extension.
            Name = System.IO.Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>Закрывает проект.</summary>
        public override void Close()
        {
            // The closing event is raised before the base close, so listeners still see the
            // project open.
            Studio.Instance.Events.ProjectEvents.RaiseProjectClosing(this);
            base.Close();
        }

        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            // Keeps the displayed Text equal to Name.
            UpdateText();
        }

        private void UpdateText()
        {
            Text = Name;
        }

        #region ICwWeakEventListener Members

        public bool ReceiveWeakEvent(Type managerType, object? sender, EventArgs e)
        {
            // Only category-change notifications are handled; any other manager gets false.
            if (managerType == typeof(CategoryChangedWeakEventManager))
            {
                document_CategoryChanged();
                return true;
            }

            return false;
        }

        #endregion
    }
}
