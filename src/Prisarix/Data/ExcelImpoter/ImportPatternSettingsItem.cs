/*
 * Settings tree node for import profile files that hands profile construction to its
 * AdvancedExcelImporter. Checking a file loads it into a fresh profile, creating one saves a fresh
 * profile at the given path, and new child nodes are ImportSettingsFileItem instances.
 */
using Prisarix.Studio.Reflection;

namespace Prisarix.Data.ExcelImpoter
{
    [ItemSerializable]
    internal sealed class ImportPatternSettingsItem : Studio.DocCore.PatternsSettingsItem
    {
        protected override bool CheckPattern(string filePath)
        {
            return ImportProfileBase.LoadImportProfile(filePath, Importer.CreateImportProfile());
        }

        protected override Studio.DocCore.SettingFileItem CreateNewSettingFileItem()
        {
            return new ImportSettingsFileItem();
        }

        protected override bool CreateNewPattern(string filePath)
        {
            ImportProfileBase profile = Importer.CreateImportProfile();
            profile.Path = filePath;
            return profile.Save();
        }

        /// <summary>
        /// Must be set before any pattern is checked or created, because those calls dereference
        /// it; child file items read it through their Parent.
        /// </summary>
        public AdvancedExcelImporter Importer { get; set; }
    }
}
