/*
 * Modal property editor for the panel block file names. It opens a DWG file dialog in the
 * directory from IDbPanelDefaultFilePathProvider and stores only the chosen file's name, so the
 * property holds a name relative to that directory. If no acceptable file is picked, the old name
 * is kept when that file still exists there; otherwise the value becomes "".
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using static Prisarix.OS;
using Path = System.IO.Path;
using IDataObject = Prisarix.Data.IDataObject;
using Prisarix.Data.Localization;
using Prisarix;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    public sealed class ShellViewDwgOpenEditor : IModalEditor
    {
        private readonly IDbPanelDefaultFilePathProvider _defaultFilePathProvider;

        public ShellViewDwgOpenEditor()
        {
            // Resolved once per editor instance. The directory itself is asked for again on each
            // edit.
            _defaultFilePathProvider = CwPlatform.ResolveNotNull<IDbPanelDefaultFilePathProvider>();
        }

        #region IModalEditor Members

        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            var fileName = value as string;
            // A non-null result has already passed the existence and directory checks in
            // ChoseFile.
            string newFileName = ChoseFile(_defaultFilePathProvider.GetDirectory());
            if (newFileName != null)
                return Path.GetFileName(newFileName);
            // Fallback example: an old value "a.dwg" that exists in the directory is kept; a null
            // value or a missing file gives "".
            bool existingFileExists = fileName != null && File.Exists(PathCombiner.Combine(_defaultFilePathProvider.GetDirectory(), fileName));
            return existingFileExists ? Path.GetFileName(fileName) : "";
        }

        #endregion

        #region Methods

        internal static string ChoseFile(string startDirectory)
        {
            try
            {
                OpenFileDialog f = new OpenFileDialog { Filter = "DWG Files (*.dwg)|*dwg" };
                // For a start directory that does not exist, the dialog opens at its own default
                // location.
                if (Directory.Exists(startDirectory))
                    f.InitialDirectory = startDirectory;
                f.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                string fileName = f.FileName;
                // After a cancel FileName is empty and File.Exists gives false, so null is
                // returned.
                if (!File.Exists(fileName))
                    return null;
                // Если выбрали файл из другой директории
                if (!fileName.Contains(startDirectory))
                {
                    // The check is a plain substring test on the full path, so files in subfolders
                    // of the start directory are accepted as well.
                    MessageBox.Show("Shell view file should be located in directory " + startDirectory);
                    return null;
                }
                return fileName;
            }
            catch (Exception)
            {
                // Any failure shows an error box and returns null, which sends EditValue to its
                // fallback.
                MessageBox.Show(

                    DataBaseLocalizationDictionary.Не_удалось_загрузить_UserChoiceFile.GetLocalizedString(),
                    PlatformLocalizationDictionary.Ошибка.GetLocalizedString(),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return null;
        }

        #endregion
    }
}
