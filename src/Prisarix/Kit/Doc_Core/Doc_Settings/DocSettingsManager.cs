/*
 * Reads and writes pattern settings stored per file. Each method loads a PatternsSettingsItem from
 * the given file and sets its FileName before using it. ShowSettings starts a new item carrying
 * the schema name when nothing loads, shows the settings form, then saves. GetActivePattern and
 * GetSettingsItem return an empty string or null when nothing loads. SetActivePattern changes only
 * settings that already exist.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Kit.Doc_Core.Doc_Settings
{
    [Component]
    public sealed class DocSettingsManager : IDocSettingsManager
    {
        public DocSettingsManager(IDocCoreUIService docCoreUIService)
        {
            Guard.ThrowIf.Argument.IsNull(docCoreUIService, nameof(docCoreUIService));
            _docCoreUIService = docCoreUIService;
        }

        public void ShowSettings(string schemaName, string fileName)
        {
            var settingsItem = PatternsSettingsItem.Load(fileName) ?? new()
            {
                SchemaName = schemaName
            };
            settingsItem.FileName = fileName;
            _docCoreUIService.ShowDocSettingsForm(settingsItem);
            // Saving runs unconditionally once the form call returns, because the form call
            // reports no result; this is also how a settings file is first created.
            ItemSerializer.Serializer.Save(fileName, settingsItem);
        }

        public string GetActivePattern(string fileName)
        {
            var settingsItem = PatternsSettingsItem.Load(fileName);
            if (settingsItem == null)
            {
                return string.Empty;
            }

            settingsItem.FileName = fileName;
            return settingsItem.ActivePattern;
        }

        public PatternsSettingsItem GetSettingsItem(string fileName)
        {
            var settingsItem = PatternsSettingsItem.Load(fileName);
            if (settingsItem == null)
            {
                return null;
            }

            settingsItem.FileName = fileName;
            return settingsItem;
        }

        public void SetActivePattern(string fileName, string activePattern)
        {
            var settingsItem = PatternsSettingsItem.Load(fileName);
            if (settingsItem == null)
            {
                // Unlike ShowSettings, this never creates a settings file; an active pattern for
                // an unsaved file is silently dropped.
                return;
            }

            settingsItem.FileName = fileName;
            settingsItem.ActivePattern = activePattern;
            ItemSerializer.Serializer.Save(fileName, settingsItem);
        }

        private readonly IDocCoreUIService _docCoreUIService;
    }
}
