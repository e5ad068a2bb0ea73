/*
 * Keeps a root of named schema report configurations that is stored in one file, and lets the user
 * pick one in a dialog. LoadData or CreateDefaultConfiguration must run first, because they set
 * the file path that every later load and save uses. GetDimension reloads the file, shows the
 * selection form over the settings, saves the root and returns the chosen configuration. The
 * viewer control calls CreateNewConfiguration through the interface and edits RootItem directly,
 * so its changes reach the file on the save that follows the dialog.
 */
using System;
using Prisarix.CAE;
using Prisarix.ModuleBase;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Platform.FormExtension;
using System.Windows.Forms;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System.IO;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.SCS.Reports.SchemaReport
{
    /// <summary>
    /// T needs a parameterless constructor because both the default entry and user-created entries
    /// are built with new T().
    /// </summary>
    public abstract class CaeSchemaReportSettings<T> : CwComponent, ISchemaReportSettingsT<T>
        where T : SchemaConfigItem, new()
    {
        /// <summary>
        /// Stays empty until LoadData or CreateDefaultConfiguration sets it.
        /// </summary>
        string _filePath = string.Empty;
        /// <summary>
        /// Holds the name from the last dialog closed with OK and is passed to the form on the next
        /// call.
        /// </summary>
        string _lastSelected = string.Empty;
        CaeSchemaRootItem _root;

        public T GetDimension()
        {
            // The root is rebuilt from disk on every call, so the dialog always starts from the
            // saved state.
            LoadFromFile();
            
            using var settingsForm = new SchemaDimensionsSelectForm();
            settingsForm.SetData(this, _lastSelected);
            
            // ReSharper disable once SuspiciousTypeConversion.Global
            settingsForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
            // The save runs before the result is checked, so additions and removals made in the
            // dialog are kept even when the user cancels.
            SaveData(_filePath);

            if (settingsForm.DialogResult != DialogResult.OK) 
                return null;
            
            _lastSelected = settingsForm.ViewerControl.SelectedConfig.ConfName;
            
            return settingsForm.ViewerControl.SelectedConfig as T;
        }

        void LoadFromFile()
        {
            try
            {
                // The result is cast with as, so a file holding another root type yields null and
                // is handled like a missing root.
                _root = new ItemSerializer().Load(_filePath) as CaeSchemaRootItem;

                if (_root == null)
                {
                    _root = new CaeSchemaRootItem();
                    AddDefaultDimension();
                }

                // A root that loads with no children also gets a default entry, so at least one
                // configuration exists after loading.
                if (_root.Children.Count == 0)
                {
                    AddDefaultDimension();
                }

                // Lets each configuration fill blank fields with defaults, for example fields
                // added after the file was written.
                _root?.GetChildren<SchemaConfigItem>().ForEach(x => x?.SetEmptyDataToDefault());
            }
            catch (Exception e)
            {
                // On any failure the root is reset to one default configuration and the error is
                // logged, not rethrown; AddDefaultDimension saves at once, so the file on disk is
                // overwritten with that default.
                _root = new CaeSchemaRootItem();
                AddDefaultDimension();
                string format = string.Format(WireCommonLocalizationDictionary.CaseCorruptFile.GetLocalizedString(), _filePath);
                ExceptionLogger.Log(e, format);
            }
        }

        /// <summary>
        /// Gives the viewer control direct access to the same root that gets saved.
        /// </summary>
        CaeSchemaRootItem ISchemaReportSettings.RootItem => _root;

        /// <summary>
        /// Adds a default-valued configuration named with the localized default caption, then
        /// writes the whole root to _filePath at once.
        /// </summary>
        void AddDefaultDimension()
        {
            var newConfiguration = new T();
            newConfiguration.SetDefault();
            newConfiguration.ConfName = StudioKitLocalizationDictionary.CaseDefault.GetLocalizedString();
            _root.Children.Add(newConfiguration);
            SaveData(_filePath);
        }
        /// <summary>
        /// Returns null when the name dialog is cancelled, the name is empty, or the name is
        /// already taken; otherwise the new entry is added to the root but not saved here.
        /// </summary>
        SchemaConfigItem ISchemaReportSettings.CreateNewConfiguration()
        {
            string newName;
            using (var wpForm = new NameQueryForm())
            {
                wpForm.SetTitle(StudioKitLocalizationDictionary.CaseName.GetLocalizedString());
                wpForm.SetTitleOfGroupBox(CaeProjectLocalizationDictionary.CaseName.GetLocalizedString());
                wpForm.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                if (wpForm.DialogResult != DialogResult.OK)return null;
                
                newName = wpForm.NameOfWP;
            }

            if (string.IsNullOrEmpty(newName)) return null;
            if (CheckName(newName) == false) return null;
            var newConfiguration = new T();
            newConfiguration.SetDefault();
            newConfiguration.ConfName = newName;
            _root.Children.Add(newConfiguration);
            return newConfiguration;
        }
        public void Remove(SchemaConfigItem item) { }
        bool CheckName(string name)
        {
            foreach (var wp in _root.GetChildren<SchemaConfigItem>())
            {
                // Names are compared ignoring case with invariant rules, so "Main" and "MAIN"
                // collide; the first match shows an error box and stops the search.
                if (wp.ConfName.Equals(name, StringComparison.InvariantCultureIgnoreCase) == false) continue;

                CwPlatform.ResolveNotNull<IMessageBox>().Show
                    (String.Format(WireCommonLocalizationDictionary.QuestAlreadyExist.GetLocalizedString(),name),
                        WireCommonLocalizationDictionary.CaseCheckName.GetLocalizedString(),
                    MessageBoxButton.OK, MessageBoxImage.Error);
                
                return false;
            }

            return true;
        }

        
        public void LoadData(string fullPath)
        {
            Guard.ThrowIf.Argument.IsNull(fullPath, nameof(fullPath));
            // A fresh root is set before branching so that AddDefaultDimension has a root to add
            // to when no file exists.
            _root = new CaeSchemaRootItem();
            _filePath = fullPath;
            if (File.Exists(fullPath))
            {
                LoadFromFile();
            }
            else
            {
                AddDefaultDimension();
                SaveData(fullPath);
            }
        }
        public void SaveData(string fullPath)
        {
            Guard.ThrowIf.Argument.IsNull(fullPath, nameof(fullPath));
            try
            {
                // Write errors are logged with the localized message and swallowed, so callers get
                // no signal that the save failed.
                new ItemSerializer().Save(fullPath, _root);
            }
            catch (System.Exception e)
            {
                string format = String.Format(WireCommonLocalizationDictionary.QuestCantSave.GetLocalizedString(), fullPath);
                ExceptionLogger.Log(e,format);
            }

        }

        /// <summary>
        /// Unlike LoadData, ignores any existing file and, through AddDefaultDimension, writes a
        /// root holding only the default configuration to fullPath.
        /// </summary>
        public void CreateDefaultConfiguration(string fullPath)
        {
            Guard.ThrowIf.Argument.IsNull(fullPath, nameof(fullPath));
            _filePath = fullPath;
            _root = new CaeSchemaRootItem();
            AddDefaultDimension();
        }
    }
}
