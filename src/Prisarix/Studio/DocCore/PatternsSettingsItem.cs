/*
 * Settings for document patterns. File entries load their pattern as a DocPattern, new pattern
 * files are created as DocPatterns for the settings' schema, and a pattern file is accepted only
 * if it deserializes to a DocPattern and then passes the base checks. Load reads a settings file
 * and drops entries whose pattern file no longer exists beside it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.DocCore
{

    [ItemSerializable]
    public class PatternSettingFileItem : SettingFileItem
    {
        protected override IPattern LoadPattern(string path)
        {
            return DocPattern.Load(path);
        }
    }

    [ItemSerializable]
    public class PatternsSettingsItem : SettingsItem
    {
        protected override SettingFileItem CreateNewSettingFileItem()
        {
            return new PatternSettingFileItem();
        }

        protected override bool CreateNewPattern(string filePath)
        {
            // Creation counts as successful whenever DocPattern.CreateNew returns an object.
            return DocPattern.CreateNew(filePath, Schema.Name) != null;
        }

        protected override bool CheckPattern(string filePath)
        {
            if (!(ItemSerializer.Serializer.Load(filePath) is DocPattern))
            {
                return false;
            }
            return base.CheckPattern(filePath);
        }

        /// <summary>
        /// Returns null when the file does not hold a PatternsSettingsItem. Entry file names are
        /// resolved against the settings file's folder, and entries whose file is missing are
        /// removed only from the returned item; nothing is written back here.
        /// </summary>
        public static PatternsSettingsItem Load(string fileName)
        {
            var settingsItem = ItemSerializer.Serializer.Load(fileName) as PatternsSettingsItem;
            if (settingsItem == null)
            {
                return null;
            }
            settingsItem.FileName = fileName;
            var removeList = new List<PatternSettingFileItem>();
            foreach (var settingFileItem in settingsItem.Children.OfType<PatternSettingFileItem>())
            {
                var localFileName = Path.GetDirectoryName(settingsItem.FileName);
                // GetDirectoryName returns null for a root path, so such a settings file name
                // makes loading throw.
                if (localFileName == null)
                {
                    throw new System.Exception("'settingsItem.FileName connot be null'");
                }
                localFileName = PathCombiner.Combine(localFileName, settingFileItem.FileName);
                if (!File.Exists(localFileName))
                {
                    removeList.Add(settingFileItem);
                }
            }
            // Removal waits for a second loop so that Children is not changed while the first loop
            // enumerates it.
            foreach (var settingFileItem in removeList)
            {
                settingsItem.Children.Remove(settingFileItem);
            }
            return settingsItem;
        }
    }
}
