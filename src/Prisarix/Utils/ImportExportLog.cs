/*
 * Holds the results of an import or export as a list of entries, each shown as a colored grid row.
 * Every AddEntry overload ends in the three-argument one, filling missing parts with empty
 * strings. Every entry constructor likewise ends in the three-argument one, which sets the error
 * code and message and localizes the object name. The ColumnInfo attributes put the object name in
 * the first column and the message in the second. RecordColor maps the error code to the row
 * color.
 */
using System.Collections.Generic;

using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Localization;

namespace Prisarix.Utils
{
    public class ImportExportLogEntry : IRecordColor
    {
        public ImportExportLogEntry(ImportExportErrorCode errCode) : this(errCode, string.Empty) { }

        /// <summary>
        /// The two-argument constructor passes string.Empty as the object name, not the message.
        /// </summary>
        public ImportExportLogEntry(ImportExportErrorCode errCode, string msg) : this(errCode, string.Empty, msg) { }

        public ImportExportErrorCode ErrorCode { get; set; } = ImportExportErrorCode.Error;

        [ColumnInfo(Text = StudioKitLocalizationDictionary.Статус, Name = "Статус", ColumnNumber = 2, Width = 100, ReadOnly = true)]
        public string Message { get; set; } = string.Empty;

        public ImportExportLogEntry(ImportExportErrorCode errCode, object objName, string msg)
        {
            ErrorCode = errCode;
            Message = msg;
            ObjectName = objName.Localize();
        }

        [ColumnInfo(Text = PlatformLocalizationDictionary.Имя, Name = "Имя", ColumnNumber = 1, Width = 30, ReadOnly = true)]
        public string ObjectName { get; set; }

        public CwColor RecordColor
        {
            get
            {
                switch (ErrorCode)
                {
                    // Added and Exist both give green, Error gives red, None gives blue, and any
                    // other code gives black.
                    case ImportExportErrorCode.Added:
                        return CwColors.Green;
                    case ImportExportErrorCode.Exist:
                        return CwColors.Green;
                    case ImportExportErrorCode.Error:
                        return CwColors.Red;
                    case ImportExportErrorCode.None:
                        return CwColors.Blue;
                    default:
                        return CwColors.Black;
                }
            }
            // The setter ignores the value, so the color always follows ErrorCode.
            set
            {
            }
        }
    }

    public class ImportExportLog : IImportExportLog
    {
        public void AddEntry(ImportExportErrorCode errCode)
        {
            AddEntry(errCode, string.Empty);
        }

        public void AddEntry(ImportExportErrorCode errCode, string msg)
        {
            AddEntry(errCode, string.Empty, msg);
        }

        public void AddEntry(ImportExportErrorCode errCode, string objName, string msg)
        {
            Entries.Add(new ImportExportLogEntry(errCode, objName, msg));
        }

        public void Clear()
        {
            Entries.Clear();
        }

        /// <summary>
        /// The list is created once per log and is never replaced, so Clear empties it in place for
        /// anyone holding it.
        /// </summary>
        public List<ImportExportLogEntry> Entries { get; } = new List<ImportExportLogEntry>();

        /// <summary>
        /// The result form shows this name in a header row above the log's entries when several
        /// logs are merged.
        /// </summary>
        public string FileName { get; set; }
    }
}
