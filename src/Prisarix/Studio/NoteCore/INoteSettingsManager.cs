using System;
using System.Collections.Generic;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// Settings of the note patterns of a document: which pattern file is active and which
    /// patterns it offers.
    /// </summary>
    public interface INoteSettingsManager
    {
        /// <summary>
        /// Shows the settings stored in <paramref name="fileName"/> for the schema <paramref name="schemaName"/> and saves them.
        /// </summary>
        void ShowSettings(string schemaName, string fileName);

        /// <summary>
        /// The settings stored in <paramref name="fileName"/>, or new settings for the schema when the file has none.
        /// </summary>
        NotePatternsSettingsItem GetSettingsItemSettingsItem(string schemaName, string fileName);

        /// <summary>
        /// Path of the active pattern file of the settings in <paramref name="fileName"/>.
        /// </summary>
        string GetActivePatternPath(string fileName);

        /// <summary>
        /// The active pattern file of the settings in <paramref name="fileName"/>.
        /// </summary>
        NotePattern GetActivePattern(string fileName);

        /// <summary>
        /// All patterns of the active pattern file that fit objects of <paramref name="type"/>.
        /// </summary>
        List<INotePatternItem> GetAllPatternItems(Type type, string fileName);

        /// <summary>
        /// Lets the user choose one of the patterns that fit objects of <paramref name="type"/>.
        /// </summary>
        INotePatternItem UserSelectNotePattern(Type type, string fileName);
    }
}
