/*
 * Settings for note patterns. New file entries are NotePatternSettingFileItems, and new pattern
 * files are created by NotePattern.CreateNew for the settings' schema, counting as created
 * whenever an object comes back.
 */
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.NoteCore
{
    [ItemSerializable]
    public class NotePatternsSettingsItem : SettingsItem
    {
        protected override SettingFileItem CreateNewSettingFileItem()
        {
            return new NotePatternSettingFileItem();
        }

        protected override bool CreateNewPattern(string filePath)
        {
            return NotePattern.CreateNew(filePath, Schema.Name) != null;
        }

        protected override bool CheckPattern(string filePath)
        {
            // Unlike the document settings, no base check runs here, so any file that deserializes
            // to a NotePattern is accepted.
            if (!(ItemSerializer.Serializer.Load(filePath) is NotePattern))
            {
                return false;
            }
            return true;
        }
    }
}
