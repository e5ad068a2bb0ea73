using Prisarix.Kit.Doc_Core;
using Prisarix.Studio.DocCore;

namespace Prisarix.Kit.Doc_Core.Doc_Settings
{
    /// <summary>
    /// Manages document template settings and the active template for each file.
    /// </summary>
    public interface IDocSettingsManager
    {
        /// <param name="schemaName">название схемы в рамках фонового файла</param>
        /// <param name="fileName">на какой файл распространяется схема</param>
        void ShowSettings(string schemaName, string fileName);

        /// <summary>
        /// Returns the active template name for the file.
        /// </summary>
        string GetActivePattern(string fileName);

        /// <summary>
        /// Sets the active template for the file.
        /// </summary>
        void SetActivePattern(string fileName, string activePattern);

        PatternsSettingsItem GetSettingsItem(string fileName);
    }
}
