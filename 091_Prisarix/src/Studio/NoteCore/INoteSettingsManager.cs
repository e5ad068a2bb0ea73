using System;
using System.Collections.Generic;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// The note pattern settings: which pattern file is active for a settings file, and the note
    /// layouts it offers for an object type.
    /// </summary>
    public interface INoteSettingsManager
    {
        /// <summary> Shows the note settings of the schema <paramref name="schemaName"/> kept in <paramref name="fileName"/>. </summary>
        void ShowSettings(string schemaName, string fileName);

        /// <summary> The settings item of the note patterns of <paramref name="schemaName"/> kept in <paramref name="fileName"/>. </summary>
        NotePatternsSettingsItem GetSettingsItemSettingsItem(string schemaName, string fileName);

        /// <summary> The path of the active pattern file of <paramref name="fileName"/>. </summary>
        string GetActivePatternPath(string fileName);

        /// <summary> The active pattern of <paramref name="fileName"/>. </summary>
        NotePattern GetActivePattern(string fileName);

        /// <summary> Every note layout for objects of <paramref name="type"/>. </summary>
        List<INotePatternItem> GetAllPatternItems(Type type, string fileName);

        /// <summary> Lets the user pick one of the layouts for <paramref name="type"/>; null when cancelled. </summary>
        INotePatternItem UserSelectNotePattern(Type type, string fileName);
    }
}
