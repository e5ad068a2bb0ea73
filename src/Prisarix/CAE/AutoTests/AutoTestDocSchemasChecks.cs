/*
 * Two tests check document templates and report one success or error message per template.
 * CheckSchemas goes through the registered document types and creates a document for each one. For
 * each report it syncs the active pattern with the config's template file, loads the pattern
 * settings and checks the listed document patterns, skipping nested note patterns.
 * CheckNotePatterns runs the same validity check over the note pattern files that the note service
 * lists. Each test collects all results and asserts only once at the end, so a single invalid
 * template fails the test only after every template has been reported.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.Localization;
using Prisarix.Kit.Doc_Core.Doc_Settings;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using static Prisarix.OS;
using Prisarix.Studio.NoteCore;
using Prisarix.Platform.Localization;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AutoTests
{
    /// <summary>
    /// Проверка настроек схемы и шаблонов.
    /// </summary>
    [CwTestClass(Text = "Проверка шаблонов документов")]
    internal sealed class AutoTestDocSchemasChecks
    {
        private readonly INoteService _noteService;
        private readonly IDocSettingsManager _docSettingsManager;

        public AutoTestDocSchemasChecks(INoteService noteService, IDocSettingsManager docSettingsManager)
        {
            ThrowIf.Argument.IsNull(docSettingsManager, nameof(docSettingsManager));
            ThrowIf.Argument.IsNull(noteService, nameof(noteService));

            _noteService = noteService;
            _docSettingsManager = docSettingsManager;
        }

        /// <summary>
        /// Проверка шаблонов документов, которые встречаются в ведомостях.
        ///
        /// Описание теста:
        /// Находим активный шаблон у документа, открываем его и проверяем его схему.
        /// </summary>
        [CwTest]
        public void CheckSchemas()
        {
            var hasErrors = false;

            // Проходим по всем типам документов.
            foreach (var docType in Project.CaeAddin.Studio.DocTypes)
            {
                // Нужно проверить только документы, которые встречаются в ведомостях.
                if (docType.Object != null && !typeof(ReportDocument).IsAssignableFrom(docType.Object))
                    continue;

                if (!(docType.Create() is IDocument doc))
                    continue;

                // Object is read only after Create, so the type test below sees the object of the
                // created document.
                doc.Create();

                if (doc.Object is not ReportDocument report)
                    continue;

                var name = report.GetConfigName();
                var schemaName = report.GetSchemaName();

                // The active pattern is read before anything changes. If the config has no
                // template file, it takes this pattern. The active pattern is then set to the
                // config's template file, so afterwards both hold the same value.
                var preActivePattern = _docSettingsManager.GetActivePattern(name);

                if (string.IsNullOrEmpty(report.ConfigItem.TemplateFile))
                    report.ConfigItem.TemplateFile = preActivePattern;

                _docSettingsManager.SetActivePattern(name, report.ConfigItem.TemplateFile);

                // Получаем настройки документа и перебираем шаблоны.
                var docSettingsItem = PatternsSettingsItem.Load(name) ?? new PatternsSettingsItem { SchemaName = schemaName };
                // FileName is the pattern that was active before the sync, and its folder is the
                // base against which each child's relative file name is resolved.
                docSettingsItem.FileName = preActivePattern;

                foreach (SettingFileItem item in docSettingsItem.Children.OfType<SettingFileItem>())
                {
                    var dir = Path.GetDirectoryName(docSettingsItem.FileName);
                    var path = PathCombiner.Combine(dir, item.FileName);

                    // Вложенные ведомости не проверяем.
                    if (item is NotePatternSettingFileItem)
                        continue;

                    // A pattern that does not load gives no message and does not raise the error
                    // flag.
                    if (DocPattern.Load(path) is not { } pattern)
                        continue;

                    if (pattern.IsPatternValid)
                        Assert.Message(new TestMessage(string.Format(CaeProjectLocalizationDictionary.ШаблонДокумента__0_____1__ПрошелПроверку.GetLocalizedString(), docType.Name, pattern.Path), TestMessageType.Success));
                    else
                    {
                        Assert.Message(new TestMessage(string.Format(CaeProjectLocalizationDictionary.ШаблонДокумента__0_____1__НеПрошелПроверку.GetLocalizedString(), docType.Name, pattern.Path), TestMessageType.Error));
                        // The flag is only ever set and never cleared, so one invalid pattern
                        // fails the test.
                        hasErrors = true;
                    }
                }
            }

            Assert.False(hasErrors, CaeProjectLocalizationDictionary.ПроверкаШаблоновДокументовНеПрошла.GetLocalizedString());
        }

        /// <summary>
        /// Проверка шаблонов вложенных ведомостей.
        /// 
        /// Описание теста:
        /// Находим активный шаблон у ведомости, открываем его и проверяем его схему.
        /// </summary>
        [CwTest]
        public void CheckNotePatterns()
        {
            var hasErrors = false;

            var noteSetting = _noteService.GetNotePatternSettingsItem();
            // Every note pattern path is resolved against the folder of the settings file.
            var dir = Path.GetDirectoryName(noteSetting.FileName);

            foreach (var setting in noteSetting.Children)
            {
                // Only nested note pattern items are checked here, which are exactly the items
                // CheckSchemas skips.
                if (setting is not NotePatternSettingFileItem noteSettingItem)
                    continue;

                var path = PathCombiner.Combine(dir, noteSettingItem.FileName);
                if (NotePattern.Load(path) is not { } pattern)
                    continue;

                if (pattern.IsPatternValid)
                    Assert.Message(new TestMessage(string.Format(CaeProjectLocalizationDictionary.Шаблон__0__ПрошелПроверку.GetLocalizedString(), pattern.Path), TestMessageType.Success));
                else
                {
                    Assert.Message(new TestMessage(string.Format(CaeProjectLocalizationDictionary.Шаблон__0__НеПрошелПроверку.GetLocalizedString(), pattern.Path), TestMessageType.Error));
                    hasErrors = true;
                }
            }

            Assert.False(hasErrors, CaeProjectLocalizationDictionary.ПроверкаШаблоновДокументовНеПрошла.GetLocalizedString());
        }
    }
}
