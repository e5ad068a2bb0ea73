/*
 * Tree node for one import profile file, placed under an ImportPatternSettingsItem. Its context
 * menu offers commands to disconnect and to edit the profile. Edit loads the file into a fresh
 * profile from the parent's importer and opens it for editing.
 */
using System;
using System.Collections.Generic;

using Prisarix.Data.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExcelImpoter
{
    [ItemSerializable(Name = nameof(ImportSettingsFileItem))]
    public class ImportSettingsFileItem : Studio.DocCore.PatternSettingFileItem
    {
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // Capacity 2 matches the two commands added below.
            List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>(2);

            ContextMenuCommandItem remove = new ContextMenuCommandItem(nameof(remove), DataBaseLocalizationDictionary.ОтключитьПрофильИмпорта_экспорта.GetLocalizedString());
            remove.Image = Data.Images.RemoveProfile;
            remove.ClickDelegate = RemoveClick;
            list.Add(remove);

            ContextMenuCommandItem edit = new ContextMenuCommandItem(nameof(edit), DataBaseLocalizationDictionary.РедактироватьПрофильИмпорта_экспорта.GetLocalizedString());
            edit.Image = Data.Images.ConfigureProfile;
            edit.ClickDelegate = EditClick;
            list.Add(edit);

            return list;
        }

        /// <summary>
        /// One fixed icon for every profile file node.
        /// </summary>
        public override IEnumerable<Enum> Images => new Enum[] { Data.Images.ImportProfile };

        public override void Edit()
        {
            // The profile is created new on each edit, so nothing is cached between edits.
            string filePath = GetFilePath();
            var importProfile = Importer.CreateImportProfile();
            importProfile.EditProfile(filePath);
        }

        /// <summary>
        /// The importer lives on the parent node. A detached node throws, and a parent of another
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        public AdvancedExcelImporter Importer
        {
            get
            {
                if (Parent == null)
                    throw new Exception("Importer: Parent can't be null");
                return ((ImportPatternSettingsItem)Parent).Importer;
            }
        }
    }
}
