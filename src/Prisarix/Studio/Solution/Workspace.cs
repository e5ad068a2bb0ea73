/*
 * Represents the open solution: a persistent item whose children are projects, saved as a
 * "Solution" XML file. The file lists project paths relative to the workspace file, the two view
 * flags, a VersionInfo element and an optional custom object. Loading reads the flags and version
 * info, then checks the recorded branch against the running program, then adds each listed project
 * through AddFromFile. Children changes are mirrored into Projects by a handler registered in the
 * constructor. Closing always goes through a save prompt unless CloseNoSave is called directly.
 * Save-as writes the item tree into a new folder, copies the remaining files and reopens from the
 * new path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI.Localization;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Core.Solution.ViewModels;
using Prisarix.Studio.Core.Solution.Views;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.IO;
using Trace = System.Diagnostics.Trace;
using Window = System.Windows.Window;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Root of the solution tree; Projects holds only the IProject children and is kept in step by
    /// Items_CollectionChanged.
    /// </summary>
    internal class Workspace : PersistentItem<object>, IWorkspace
    {
        /// <summary>
        /// Deserialization assigns these backing fields directly, so a value read from the file
        /// does not mark the workspace dirty; a missing attribute goes through the property setter
        /// and does.
        /// </summary>
        private bool _showCategorized = true;
        private bool _showAlphabetical;

        /// <summary>
        /// The setter marks the workspace dirty on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool ShowCategorized
        {
            get => _showCategorized;
            set
            {
                _showCategorized = value;
                SetDirty();
            }
        }

        public bool ShowAlphabetical
        {
            get => _showAlphabetical;
            set
            {
                _showAlphabetical = value;
                SetDirty();
            }
        }

        IProjects IWorkspace.Projects => Projects;

        IDocuments IWorkspace.Documents => Documents;

        /// <summary>
        /// Добавляет проект из указанного файла.
        /// </summary>
        /// <param name="path">Путь к файлу проекта.</param>
        /// <returns>Новый проект, представляющий собой файл в формате XML и указанный тип проекта.
        /// Если файл с указанным путем не существует, возвращает null.</returns>
        public IProject AddFromFile(string path)
        {
            // Empty paths and missing files yield null rather than an exception;
            // DeserializeProjects ignores the null result.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if (!File.Exists(path))
            {
                return null;
            }
            // Before parsing, a test file is written in the project folder and every subfolder
            // beneath it. One folder without write access throws ProjectTypeException with the
            // access-denied text.
            var projectDirectoryPath = System.IO.Directory.GetParent(path)?.FullName;
            if (!CheckPermissoinsForSubDirectories(projectDirectoryPath))
            {
                throw new ProjectTypeException(StudioCoreLocalizationDictionary.AccessDenied.GetLocalizedString());
            }

            // A malformed file makes Load throw XmlException, which is not caught here.
            var document = new XmlDocument();
            document.Load(path);
            if (document.DocumentElement == null)
            {
                return null;
            }
            var type = document.DocumentElement.GetAttribute("Type");
            // The validation hook is consulted only when handlers are attached. With several
            // handlers, only the last one's return value decides, as with any multicast delegate.
            if (OnValidateProjectFile != null && !OnValidateProjectFile(path))
            {
                throw new ProjectTypeException(StudioCoreLocalizationDictionary.
                    ImpossibleToOpenDocumentWithSuchExtension
                    .GetLocalizedString());
            }
            if (string.IsNullOrEmpty(type))
            {
                return null;
            }
            // A missing studio instance leaves projectType null, so the later uses of instance are
            // reached only when it exists.
            var instance = Core.Studio.Instance;
            var projectTypeCollection = instance?.PrjTypes;
            var projectType = (PrjType)projectTypeCollection?[type];
            if (projectType == null)
            {
                return null;
            }
            // The created object must implement IProject, otherwise the guard throws.
            var project = projectType.Create() as IProject;
            Guard.ThrowIf.Variable.IsNull(project, nameof(project));
            // The project is given the versions last recorded in the solution file before Open
            // runs, so it sees what program last saved the solution.
            project.LastBranchVersion = LastBranchVersion;
            project.LastProductVersion = LastProductVersion;
            project.Open(path);
            // Adding to Children fires Items_CollectionChanged, which appends to Projects,
            // refreshes Text and marks the workspace dirty.
            Children.Add(project);
            var instanceEvents = instance.Events;
            Guard.ThrowIf.Variable.IsNull(instanceEvents, nameof(instanceEvents));
            var projectEvents = instanceEvents.ProjectEvents;
            Guard.ThrowIf.Variable.IsNull(projectEvents, nameof(projectEvents));
            // Subscribers receive ProjectOpened before ProjectAdded, and both are raised before
            // the project's documents are opened.
            projectEvents.RaiseProjectOpened(project);
            var workspaceEvents = instanceEvents.WorkspaceEvents;
            Guard.ThrowIf.Variable.IsNull(workspaceEvents, nameof(workspaceEvents));
            workspaceEvents.RaiseProjectAdded(project);
            OpenDocuments(project);
            return project;
        }

        /// <summary>
        /// Opens each document of the project that is not yet open, using the document's own stored
        /// path.
        /// </summary>
        private static void OpenDocuments(IProject project)
        {
            for (var i = 0; i < project.Documents.Count; i++)
            {
                var document = project.Documents[i];
                if (document.IsOpened == false)
                {
                    document.Open(document.Path);
                }
            }
        }

        /// <summary>
        /// Depth-first walk that tests the given folder first and then each subfolder, stopping at
        /// the first folder that fails.
        /// </summary>
        private static bool CheckPermissoinsForSubDirectories(string path)
        {
            bool result = HasWritePermissionOnDir(path);
            if (!result)
                return false;
            string[] directories = System.IO.Directory.GetDirectories(path);
            foreach (var directory in directories)
            {
                if (!CheckPermissoinsForSubDirectories(directory))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Probes access by creating a one-byte "tempFile.tmp" and deleting it. A leftover file of
        /// that name is removed first so CreateNew does not fail on it. Any exception, such as
        /// denied access or a missing folder, yields false.
        /// </summary>
        private static bool HasWritePermissionOnDir(string path)
        {
            var filePath = PathCombiner.Combine(path, "tempFile.tmp");
            try
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);
                using (var fs = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write))
                    fs.WriteByte(0xff);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Создает новый проект заданного типа с именем указанного файла
        /// и добавляет его к коллекции проектов.
        /// </summary>
        /// <param name="type">Тип нового проекта.</param>
        /// <param name="path">Путь к файлу нового проекта.</param>
        /// <returns>Новый проект.</returns>
        public IProject AddNew(IPrjType type, string path, bool isDefaultDb = true, string dbPath = null)
        {
            // The project is checked for an Object and written to disk before it joins Children.
            // If Create leaves Object null, nothing is saved or added.
            var project = type.Create() as IProject;
            project.Create();
            if (project.Object == null)
            {
                return null;
            }
            project.SaveAs(path);
            Children.Add(project);
            // The database settings are assigned after SaveAs and after the project joins
            // Children.
            project.DataBasePath = dbPath;
            project.IsDefaultDataBase = isDefaultDb;
            // ProjectCreated is raised instead of ProjectOpened, followed by ProjectAdded as in
            // AddFromFile.
            Core.Studio.Instance.Events.ProjectEvents.RaiseProjectCreated(project);
            Core.Studio.Instance.Events.WorkspaceEvents.RaiseProjectAdded(project);
            return project;
        }

        /// <summary>
        /// Сохраняет все проекты в коллекции.
        /// </summary>
        public void SaveAll()
        {
            // Saves the workspace first, then every descendant in pre-order.
            RecursiveSave(this);
        }

        /// <summary>
        /// Сохраняет проект с новым именем по новому пути.
        /// </summary>
        /// <param name="path">Путь, по которому необходимо сохранить проект.</param>
        public void SaveProjectAs(string path)
        {
            // Saving to the current path is an ordinary save of the whole tree.
            if (Path == path)
            {
                SaveAll();
                return;
            }
            var oldPath = Path;
            try
            {
                // For "D:\New\Sol2.csw" the tree is written into "D:\New" and the workspace and
                // named project files are renamed to "Sol2".
                var directoryName = System.IO.Path.GetDirectoryName(path);
                var fileName = System.IO.Path.GetFileNameWithoutExtension(path);
                var savedFiles = RecursiveSaveAtFolder(this, directoryName, fileName);
                // savedFiles holds the old paths already written by RecursiveSaveAtFolder, so
                // those files are not copied again as leftovers.
                SaveAdditionalFiles(System.IO.Path.GetDirectoryName(oldPath), directoryName, savedFiles);
                // The workspace is closed without a prompt and reopened through the public Open,
                // which loads the new copy and adds it to the recent list. On failure, the old
                // path is reopened the same way.
                CloseNoSave();
                Open(path);
            }
            catch (Exception)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(StudioCoreLocalizationDictionary.
                    UnableToSave.GetLocalizedString(),
                    PlatformUILocalizationDictionary.Error.GetLocalizedString(), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                CloseNoSave();
                Open(oldPath);
            }
        }

        /// <summary>
        /// Копирует из каталога проекта оставшиеся файлы в новый каталог отличный от имени проекта.
        /// </summary>
        /// <param name="oldDir">Старый каталог проекта.</param>
        /// <param name="newDir">Новый каталог, для сохранения проекта.</param>
        /// <param name="savedFiles">Множество уже скопированных файлов.</param>
        private void SaveAdditionalFiles(string oldDir, string newDir, ISet<string> savedFiles)
        {
            // Mirrors one folder level of the old project folder into the new one, then recurses
            // into subfolders.
            if (string.IsNullOrEmpty(oldDir) || string.IsNullOrEmpty(newDir))
            {
                return;
            }

            if (!System.IO.Directory.Exists(newDir))
            {
                System.IO.Directory.CreateDirectory(newDir);
            }
            var oldFolderFiles = System.IO.Directory.GetFiles(oldDir, "*.*", SearchOption.TopDirectoryOnly);
            // savedFiles.Add runs first and returns false for paths already present, so each file
            // is handled once. It also records files that the extension filter then rejects. The
            // extension test is a substring match on the full path, not only on its end.
            foreach (var file in oldFolderFiles
                .Where(@file => savedFiles.Add(@file)
                && !_skipSaveFileExtensions.Any(@file.Contains)))
            {
                try
                {
                    var fileName = System.IO.Path.GetFileName(file);
                    if (string.IsNullOrEmpty(fileName))
                    {
                        continue;
                    }
                    var newFilePath = PathCombiner.Combine(newDir, fileName);
                    // Existing targets are never overwritten, and a failure on one file is
                    // swallowed so the rest are still copied.
                    if (!File.Exists(newFilePath) && File.Exists(file))
                    {
                        File.Copy(file, newFilePath, true);
                    }
                }
                catch
                {
                    // ignored
                }
            }
            // Subfolders are skipped only when their name equals "backup" exactly (case-sensitive
            // List.Contains).
            var oldFolderFolders = System.IO.Directory.GetDirectories(oldDir)
                .Select(System.IO.Path.GetFileName)
                .Where(d => !string.IsNullOrEmpty(d) && !_skipSaveDirectories.Contains(d));

            foreach (var folder in oldFolderFolders)
            {
                SaveAdditionalFiles(PathCombiner.Combine(oldDir, folder), 
                    PathCombiner.Combine(newDir, folder), 
                    savedFiles);
            }
        }

        // При сохранении как меняем только имя проекта, файлы внутри проекта не трогаем.
        // Это приводит к несоответствию имен файлов проекта(n.csproj) и файла решения (n.csw).
        // Поэтому переименовываем соответствующие файлы, тлько те которые относятся к открытому проекту.
        private static HashSet<string> RecursiveSaveAtFolder(IItemObject item, string folder, string newFileName)
        {
            var savedFiles = new HashSet<string>();
            var itemObject = item as IPersistent;
            if (itemObject == null)
            {
                return savedFiles;
            }
            var oldPath = itemObject.Path;
            foreach (var child in item.Children.OfType<IItemObject>())
            {
                var persistent = child as IPersistent;
                if (persistent == null)
                {
                    continue;
                }
                var itemObjectDir = System.IO.Path.GetDirectoryName(oldPath);
                var childDir = System.IO.Path.GetDirectoryName(persistent.Path);
                if (childDir == null || itemObjectDir == null)
                {
                    continue;
                }
                // A child whose folder contains the item's folder keeps its relative subfolder.
                // For item folder "C:\Old" and child folder "C:\Old\P", Replace leaves "\P",
                // giving "D:\New\P". Other children are rewritten in their own current folder.
                if (childDir.Contains(itemObjectDir))
                {
                    RecursiveSaveAtFolder(child, folder + childDir.Replace(itemObjectDir, string.Empty), newFileName).ForEach(f => savedFiles.Add(f));
                }
                else
                {
                    RecursiveSaveAtFolder(child, childDir, newFileName).ForEach(f => savedFiles.Add(f));
                }
            }
            savedFiles.Add(oldPath);
            SaveItemAs(item, folder, newFileName, oldPath);
            return savedFiles;
        }

        /// <summary>
        /// Only the workspace and items whose Object is IProjectNamedDocument take the new name,
        /// keeping their extension. For example, "Old.csw" with newFileName "Sol2" becomes
        /// "Sol2.csw" and Name becomes "Sol2". Other items keep their file name.
        /// </summary>
        private static void SaveItemAs(IItemObject item, string folder, string newFileName, string oldPath)
        {
            var persistent = item as IPersistent;
            if (persistent == null)
            {
                return;
            }
            var newFileShortName = System.IO.Path.GetFileName(persistent.Path);
            if (item.Object is IProjectNamedDocument || item is Workspace)
            {
                item.Name = newFileName;
                newFileShortName = newFileName + System.IO.Path.GetExtension(newFileShortName);
            }
            if (string.IsNullOrEmpty(newFileShortName))
            {
                return;
            }
            var newFilePath = PathCombiner.Combine(folder, newFileShortName);
            // The target folder is created on demand, because subfolders derived in
            // RecursiveSaveAtFolder may not exist yet.
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }
            persistent.SaveAs(newFilePath);
            // If SaveAs produced no file at the target, the old file is copied there instead,
            // overwriting nothing since the target is absent.
            if (File.Exists(newFilePath))
            {
                return;
            }
            if (File.Exists(oldPath))
            {
                File.Copy(oldPath, newFilePath, true);
            }
        }

        /// <summary>
        /// Non-persistent items are not saved themselves, but their children are still visited.
        /// </summary>
        private void RecursiveSave(IItemObject item)
        {
            var persistent = item as IPersistent;
            persistent?.Save();
            foreach (var child in item.Children.OfType<IItemObject>())
            {
                RecursiveSave(child);
            }
        }

        /// <summary>
        /// Passed to the save prompt and reset to false after every confirmation, so a set value
        /// affects only the next close.
        /// </summary>
        public bool CloseCancelDisabled { get; set; }

        /// <summary>
        /// Paths longer than 155 characters are refused with a warning that names the path. For
        /// example, a 160-character path returns false and nothing is opened.
        /// </summary>
        public static bool CheckPathLength(string path)
        {
            if (path.Length <= 155)
                return true;
            var error = string.Format(StudioCoreLocalizationDictionary.UIPathTooLong.GetLocalizedString(), path);
            CwPlatform.ResolveNotNull<IMessageBox>().Show(error,
                StudioCoreLocalizationDictionary.Error.GetLocalizedString(), MessageBoxButton.OK,
                MessageBoxImage.Warning);
            return false;
        }
        
        /// <summary>
        /// Reopening the already-open path does nothing. Otherwise the current workspace must close
        /// first, and cancelling the save prompt aborts the open.
        /// </summary>
        public override void Open(string path)
        {
            if (Path == path && IsOpened)
            {
                return;
            }
            if (UserCloseWithConfirmation())
            {
                Open(path, true);
            }
        }

        public void Open(string path, bool saveToHistory)
        {
            // The path length check runs before anything is loaded, so an overlong path leaves the
            // workspace as it is.
            if (!CheckPathLength(path)) return;
            try
            {
                base.Open(path);
                // An older-branch solution is marked dirty once read (reading leaves it clean), so
                // closing asks to save it, which rewrites VersionInfo with this program's version.
                if (IsOpened && ApplicationInformation.BranchVersion > LastBranchVersion)
                    SetDirty();
                // Opened is raised only for a successful load, but the explorer bar is shown and
                // history updated either way.
                if (IsOpened)
                    Core.Studio.Instance.Events.WorkspaceEvents.RaiseOpened(this);
                ShowExplorer();
                if (saveToHistory)
                    RecentProjectCommand.AddToHistory(path);
            }
            catch (DirectoryNotFoundException)
            {
                // A missing file or folder only shows a message; no close is performed.
                MessageBoxes.FileNotFound(null, path);
            }
            catch (FileNotFoundException)
            {
                MessageBoxes.FileNotFound(null, path);

            }
            catch (ProjectTypeException ex)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(ex.Message,
                    StudioCoreLocalizationDictionary.Error.GetLocalizedString(), MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                // After a failed load the workspace is flagged opened and then closed without
                // saving. This clears Projects and Documents left by the partial load and raises
                // Closing and Closed.
                SetOpened();
                CloseNoSave();
            }
            catch (Exception ex)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(ex.Message,
                    StudioCoreLocalizationDictionary.UnableToOpen.GetLocalizedString(), MessageBoxButton.OK,
                    MessageBoxImage.Error);
                SetOpened();
                CloseNoSave();
            }
        }

        /// <summary>
        /// A new workspace records the running program as its initial product, version and branch,
        /// which SerializeVersionInfo writes unchanged on every save.
        /// </summary>
        public override void Create()
        {
            base.Create();
            InitialBranchVersion = ApplicationInformation.BranchVersion;
            InitialProductName = CwPlatform.ResolveNotNull<IApplicationInformation>().ApplicationName;
            InitialProductVersion = ApplicationInformation.ProductVersion;
            if (IsOpened)
            {
                Core.Studio.Instance.Events.WorkspaceEvents.RaiseOpened(this);
            }
            ShowExplorer();
        }

        /// <summary>
        /// The result of the prompt is discarded, so cancelling leaves the workspace open.
        /// </summary>
        public override void Close()
        {
            UserCloseWithConfirmation();
        }

        /// <summary>
        /// True only when the workspace and every child tree are clean; IsItemDirty descends into
        /// composites.
        /// </summary>
        private bool IsSaved => !IsDirty && WorkspaceExtension.Workspace.Children.All(child => !IsItemDirty(child));

        /// <summary>
        /// Recursive: an item counts as dirty if it or any descendant of a composite is dirty. The
        /// same predicate is handed to the save form.
        /// </summary>
        private bool IsItemDirty(IItem item)
        {
            var persistent = item as IPersistent;
            if (persistent != null && persistent.IsDirty)
            {
                return true;
            }
            var composite = item as IItemComposite;
            return composite != null && composite.Children.Any(IsItemDirty);
        }

        private bool UserCloseWithConfirmation()
        {
            var result = true;
            if (!IsSaved)
            {
                // The dialog appears only when something is unsaved; otherwise the workspace
                // closes directly.
                using (var closeSaveForm = new WorkspaceSaveForm(CloseCancelDisabled, this.IsItemDirty))
                {
                    switch (Core.Studio.Instance.MainForm.ShowDialog(closeSaveForm))
                    {
                        // Yes or OK saves before closing, No closes without saving, and any other
                        // result (such as Cancel) keeps the workspace open and returns false.
                        case DialogResult.Yes:
                        case DialogResult.OK:
                            Save();
                            break;
                        case DialogResult.No:
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }
            CloseCancelDisabled = false;
            if (result)
            {
                CloseNoSave();
            }
            return result;
        }

        /// <summary>
        /// Closing is raised before base.Close and Closed after both lists are cleared, so Closing
        /// handlers still see the projects and documents.
        /// </summary>
        public void CloseNoSave()
        {
            Core.Studio.Instance.Events.WorkspaceEvents.RaiseClosing(this);
            base.Close();
            Documents.Clear();
            Projects.Clear();
            Core.Studio.Instance.Events.WorkspaceEvents.RaiseClosed(this);
        }

        public ProjectList Projects { get; } = new ProjectList();
        public DocumentList Documents { get; } = new DocumentList();
        public event ValidateProjectDelegate OnValidateProjectFile;

        /// <summary>
        /// Name follows the file name without extension; "C:\S\My.csw" gives "My".
        /// </summary>
        protected override void SetPath(string path)
        {
            base.SetPath(path);
            Name = System.IO.Path.GetFileNameWithoutExtension(path);
        }

        #region VersonInfo in CS files
        /// <summary>
        /// Initial values describe the program that created the workspace. Last values are the
        /// ProductVersion and BranchVersion read back from the file, that is, the program that
        /// saved it last.
        /// </summary>
        private string InitialProductName { get; set; }
        private string InitialProductVersion { get; set; }
        private int InitialBranchVersion { get; set; }
        private string LastProductVersion { get; set; }
        private int LastBranchVersion { get; set; }
        /// <summary>
        /// Folder names and path fragments excluded when SaveAdditionalFiles copies leftover files.
        /// </summary>
        private readonly List<string> _skipSaveDirectories = new List<string>(1)
        {
            "backup"
        };
        private readonly List<string> _skipSaveFileExtensions = new List<string>(3)
        {
            ".bak",
            ".backup",
            ".original"
        };
        /// <summary>
        /// The running program is written as ProductName, ProductVersion and BranchVersion; on the
        /// next load these become LastProductVersion and LastBranchVersion.
        /// </summary>
        private void SerializeVersionInfo(XmlWriter writer)
        {
            writer.WriteStartElement("VersionInfo");
            writer.WriteAttributeString("ProductName",
                CwPlatform.ResolveNotNull<IApplicationInformation>().ApplicationName);
            writer.WriteAttributeString("ProductVersion",
                ApplicationInformation.ProductVersion);
            writer.WriteAttributeString("BranchVersion", ApplicationInformation.BranchVersion.ToString());
            writer.WriteAttributeString("InitialProductName", InitialProductName);
            writer.WriteAttributeString("InitialProductVersion", InitialProductVersion);
            writer.WriteAttributeString("InitialBranchVersion", InitialBranchVersion.ToString());
            writer.WriteEndElement();
        }
        #endregion VersonInfo in CS files


        /// <summary>
        /// Progress moves in Projects.Count + 2 steps. With 3 projects and a 0–100 range, it reads
        /// 20, 40 and 60 after the projects, 80 after the custom block, then 100. The finally block
        /// hides progress even when writing throws.
        /// </summary>
        protected override void Serialize()
        {
            var status = Core.Studio.Instance.MainForm.Status;
            try
            {
                double progressStep = 0;
                status.Progress.Visible = true;
                status.Progress.Value = status.Progress.Min;
                status.Message = string.Format(StudioCoreLocalizationDictionary.SolutionSaving.GetLocalizedString(), Path);
                // The file at Path is overwritten, since append is false.
                using (var stream = new StreamWriter(Path, false))
                {
                    XmlWriter writer = new XmlTextWriter(stream);
                    writer.WriteStartDocument();
                    writer.WriteStartElement("Solution");
                    writer.WriteAttributeString("Name", Name);
                    writer.WriteAttributeString("Categorized", ShowCategorized.ToString());
                    writer.WriteAttributeString("Alphabetical", ShowAlphabetical.ToString());
                    //version info
                    SerializeVersionInfo(writer);
                    // projects

                    writer.WriteStartElement("Projects");
                    foreach (var project in Projects)
                    {
                        writer.WriteStartElement("Project");
                        // Project paths are stored relative to the workspace file and resolved
                        // back with IO.GetFullPath on load.
                        var projectPath = IO.GetRelatedPath(Path, project.Path);
                        writer.WriteAttributeString("Path", projectPath);
                        writer.WriteEndElement();
                        progressStep++;
                        status.Progress.Value = status.Progress.Min + (int)((status.Progress.Max - status.Progress.Min) * progressStep / (Projects.Count + 2));
                    }
                    if (Object != null)
                    {
                        writer.WriteStartElement("Custom");
                        // The custom object is serialized with a serializer for its runtime type,
                        // inside a "Custom" element.
                        var serializer = new XmlSerializer(Object.GetType());
                        serializer.Serialize(writer, Object);
                        writer.WriteEndElement();
                    }
                    progressStep++;
                    status.Progress.Value = status.Progress.Min + (int)((status.Progress.Max - status.Progress.Min) * progressStep / (Projects.Count + 2));
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    status.Progress.Value = status.Progress.Max;
                }
            }
            finally
            {
                status.Progress.Visible = false;
                status.Message = string.Empty;
            }
        }

        /// <summary>
        /// With LastBranchVersion reset to 0, any program branch above zero counts as newer and
        /// triggers the upgrade prompt.
        /// </summary>
        private void ResetInitialVersionInfo()
        {
            InitialProductName = string.Empty;
            InitialProductVersion = string.Empty;
            InitialBranchVersion = 0;
            LastProductVersion = string.Empty;
            LastBranchVersion = 0;
        }

        /// <summary>
        /// Attributes are read in order and a parse failure is swallowed. Values read before it
        /// stay assigned and later ones keep their previous values. A missing branch attribute
        /// gives an empty string from GetAttribute, so int.Parse throws. If InitialBranchVersion
        /// fails, the two initial strings are set but both Last values are unchanged.
        /// </summary>
        private void DeserializeVersionInfo(XmlElement versionInfoElement)
        {
            if (versionInfoElement == null)
            {
                ResetInitialVersionInfo();
                return;
            }
            try
            {
                InitialProductName = versionInfoElement.GetAttribute("InitialProductName");
                InitialProductVersion = versionInfoElement.GetAttribute("InitialProductVersion");
                InitialBranchVersion = int.Parse(versionInfoElement.GetAttribute("InitialBranchVersion"));
                LastProductVersion = versionInfoElement.GetAttribute("ProductVersion");
                LastBranchVersion = int.Parse(versionInfoElement.GetAttribute("BranchVersion"));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Order matters: flags, then version info, then the branch gate, then projects. A file
        /// saved by a newer branch throws ProjectTypeException, which this method does not catch.
        /// An older branch asks the user and returns false on cancel. Only XmlException is turned
        /// into a message and a false result.
        /// </summary>
        protected override bool TryDeserialize()
        {
            var isSuccess = true;
            var status = Core.Studio.Instance.MainForm.Status;
            try
            {
                status.Progress.Visible = true;
                status.Progress.Value = status.Progress.Min;
                status.Message = string.Format(StudioCoreLocalizationDictionary.SolutionOpening.GetLocalizedString(), Path);

                var document = new XmlDocument();
                document.Load(Path);
                var root = document.DocumentElement;

                DeserializeIsCategorized(root);
                DeserializeShowAlphabetical(root);
                try
                {
                    DeserializeVersionInfo(root.SelectSingleNode("VersionInfo") as XmlElement);
                }
                catch (Exception)
                {
                }
                if (LastBranchVersion > ApplicationInformation.BranchVersion)
                {
                    throw new ProjectTypeException(StudioCoreLocalizationDictionary.ErrorWithOpenProjectCause.GetLocalizedString());
                }
                if (ApplicationInformation.BranchVersion > LastBranchVersion)
                {
                    // When the user chose to copy, the copy is made first and loading then
                    // continues from the current Path.
                    if (!ContinueToOpenProjectWithLowerVersion())
                    {
                        return false;
                    }
                }
                DeserializeProjects(root, status);
                Core.Studio.Instance.Bars["Solution Explorer"].Show();
                Core.Studio.Instance.MainForm.Upp.Select(this);
            }
            catch (XmlException)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(StudioCoreLocalizationDictionary.XmlFileIsNotValid.GetLocalizedString(), PlatformLocalizationDictionary.Error);
                isSuccess= false;
            }
            finally
            {
                status.Progress.Visible = false;
                status.Message = string.Empty;
            }
            return isSuccess;
        }

        /// <summary>
        /// An absent attribute sets true through the property. A present one is parsed
        /// case-insensitively by bool.Parse. An invalid value is logged and the earlier value is
        /// kept.
        /// </summary>
        private void DeserializeIsCategorized(XmlElement root)
        {
            var cat = root.GetAttribute("Categorized");
            if (string.IsNullOrEmpty(cat))
            {
                ShowCategorized = true;
                return;
            }
            try
            {
                _showCategorized = bool.Parse(cat);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void DeserializeShowAlphabetical(XmlElement root)
        {
            var alphabetical = root.GetAttribute("Alphabetical");
            if (string.IsNullOrEmpty(alphabetical))
            {
                // An absent attribute sets true here, unlike the field's initial false.
                ShowAlphabetical = true;
                return;
            }
            try
            {
                _showAlphabetical = bool.Parse(alphabetical);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Each Path attribute is resolved against the workspace file and loaded through
        /// AddFromFile. With 4 project nodes, progress reaches 25%, 50%, 75% and 100% of the range.
        /// With no nodes the loop never divides.
        /// </summary>
        private void DeserializeProjects(XmlNode root, IStatus status)
        {
            double step = 0;
            var projectNodes = root.SelectNodes(@"Projects/Project");
            var count = projectNodes.Count;
            foreach (XmlNode node in projectNodes)
            {
                if (!(node is XmlElement element))
                    continue;
                var path = element.GetAttribute("Path");
                var projectPath = IO.GetFullPath(Path, path);
                AddFromFile(projectPath);
                step++;
                status.Progress.Value = status.Progress.Min + (int)((status.Progress.Max - status.Progress.Min) * step / count);
            }
        }

        /// <summary>
        /// Continue opens as is. Copy makes a copy first: if it fails, a warning is shown and the
        /// workspace is closed. Cancel closes the workspace. Any other value throws.
        /// </summary>
        private bool ContinueToOpenProjectWithLowerVersion()
        {
            var owner = CwPlatform.ResolveNotNull<IDialogStack>();

            switch (ShowNewVersionNotificationWindow(LastProductVersion, ApplicationInformation.ProductVersion, owner))
            {
                case NewVersionNotificationResult.Continue:
                    return true;
                case NewVersionNotificationResult.CopyOriginal:
                    if (TryCopyProject(owner) == false)
                    {
                        CwPlatform.ResolveNotNull<IMessageBox>().Show(
                            StudioCoreLocalizationDictionary.ErrorOpenProjectFailedToCopyProject.GetLocalizedString(),
                            PlatformLocalizationDictionary.Warning);
                        CloseNoSave();
                        return false;
                    }
                    break;
                case NewVersionNotificationResult.Cancel:
                    CloseNoSave();
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return true;
        }

        private static NewVersionNotificationResult ShowNewVersionNotificationWindow(string projectVersion,
            string programVersion, IDialogStack stack)
        {
            // In silent mode no window is shown and opening continues.
            if (CwPlatform.Silent)
            {
                return NewVersionNotificationResult.Continue;
            }
            var viewModel = new ProjectVersionUpgradeNotificationViewModel(projectVersion, programVersion);
            var window = new ProjectVersionUpgradeNotificationWindow(viewModel);
            var dialogResult = window.ShowDialogOnOwner(stack);
            // Only a false dialog result maps to Cancel; otherwise the choice stored in the view
            // model is returned.
            return dialogResult != false ? viewModel.Result : NewVersionNotificationResult.Cancel;
        }

        /// <summary>
        /// The folder of the workspace file; null while the workspace has no file.
        /// </summary>
        public string Directory => string.IsNullOrEmpty(Path) ? null : System.IO.Path.GetDirectoryName(Path);

        /// <summary>
        /// Copies the whole workspace folder into a user-chosen folder and returns false without
        /// leaving a partial copy of what it created.
        /// </summary>
        private bool TryCopyProject(IDialogStack stack)
        {
            if (Directory == null)
            {
                return false;
            }
            var dialog = new FolderBrowserDialog
            {
                // .NET Framework's dialog starts from SelectedPath and shows the description
                // above the tree (it has no InitialDirectory or title option).
                SelectedPath = System.IO.Path.GetDirectoryName(Directory),
                Description = StudioCoreLocalizationDictionary.PleaseSelectAFolderToPutACopy.GetLocalizedString()
            };
            dialog.ShowDialogOnOwner(stack);
            var selectedPath = dialog.SelectedPath;
            if (string.IsNullOrEmpty(selectedPath))
            {
                return false;
            }
            var createdFiles = new List<string>();
            var createdDirectories = new List<string>();
            try
            {
                // Target paths come from replacing the workspace folder text with the selected
                // path. For "C:\W\Sol\P\a.xml" copied to "D:\Copy", this gives "D:\Copy\P\a.xml".
                // Directories are mirrored before files.
                var oldFolders = System.IO.Directory.GetDirectories(Directory, "*", SearchOption.AllDirectories);
                foreach (var oldFolder in oldFolders)
                {
                    var newDir = oldFolder.Replace(Directory, selectedPath);
                    if (System.IO.Directory.Exists(newDir))
                    {
                        continue;
                    }
                    System.IO.Directory.CreateDirectory(newDir);
                    createdDirectories.Add(newDir);
                }
                var oldFiles = System.IO.Directory.GetFiles(Directory, "*.*", SearchOption.AllDirectories);
                foreach (var oldFile in oldFiles)
                {
                    var newFile = oldFile.Replace(Directory, selectedPath);
                    // Files are copied without overwrite, so an existing target throws and
                    // triggers the rollback.
                    System.IO.File.Copy(oldFile, newFile, false);
                    createdFiles.Add(newFile);
                }
            }
            catch (Exception)
            {
                // Rollback deletes only the files and directories this call created; folders that
                // already existed are left alone.
                foreach (var createdFile in createdFiles)
                {
                    System.IO.File.Delete(createdFile);
                }
                foreach (var createdDirectory in createdDirectories)
                {
                    System.IO.Directory.Delete(createdDirectory, true);
                }
                return false;
            }
            return true;
        }

        private void ShowExplorer()
        {
            Core.Studio.Instance.Bars["Solution Explorer"].Show();
        }

        /// <summary>
        /// Keeps the displayed text in step with the name.
        /// </summary>
        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            UpdateText();
        }

        private void UpdateText()
        {
            // The localized format receives the name and the current project count.
            Text = string.Format(StudioCoreLocalizationDictionary.UIWorkspace.GetLocalizedString(), Name, Projects.Count);
        }

        /// <summary>
        /// Add and Insert both append to Projects, so an inserted project does not keep its
        /// position. Remove drops it, and the other actions leave Projects unchanged but still
        /// refresh Text. Every change, including non-project ones, marks the workspace dirty.
        /// </summary>
        private void Items_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            var project = e.Element as IProject;
            if (project != null)
            {
                switch (e.Action)
                {
                    case ItemCollectionChangeAction.Add:
                        Projects.Add(project);
                        break;
                    case ItemCollectionChangeAction.Insert:
                        Projects.Add(project);
                        break;
                    case ItemCollectionChangeAction.Remove:
                        Projects.Remove(project);
                        break;
                    case ItemCollectionChangeAction.Replace:
                        break;
                    case ItemCollectionChangeAction.RemoveAll:
                        break;
                    case ItemCollectionChangeAction.Set:
                        break;
                }
                UpdateText();
            }
            SetDirty();
        }

        /// <summary>
        /// Shared type descriptor for workspaces with the "csw" extension; it is passed to the base
        /// constructor and supplies the image for Images.
        /// </summary>
        public static PrjType WorkspaceType { get; } = new PrjType(new ProjectAttribute
        {
            Name = StudioCoreLocalizationDictionary.Workspace.GetLocalizedString(),
            Category = StudioKitLocalizationDictionary.Common.GetLocalizedString(),
            Description = StudioCoreLocalizationDictionary.UICreateNewWorkspace.GetLocalizedString(),
            FileExt = new [] { "csw" }
        })
        {
            Image = Core.Images.Workspace16
        };

        public override IEnumerable<Enum> Images => new List<Enum>
        {
            WorkspaceType.Image
        };

        /// <summary>
        /// The handler is attached before any child is added, so Projects mirrors Children from the
        /// start.
        /// </summary>
        public Workspace() : base(WorkspaceType)
        {
            Children.CollectionChanged += Items_CollectionChanged;
        }
    }
}
