/*
 * Describes one row of the cable dictionary report. Each displayed property has two captions: a
 * dictionary-field name and a ColumnInfo that sets its zero-based column (0 to 14 with no gaps)
 * and its width. Every displayed value is a string, so counts and lengths must be formatted before
 * they are stored. The last three properties have no attributes, so they are not report columns.
 * They carry the global ids of the source and target shells and a direction flag.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.SCS.Reports;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// The table caption comes from the localized cable dictionary entry, not from the class name.
    /// </summary>
    [CableDicTable(Text = WireCommonLocalizationDictionary.Словарь_кабелей)]
    public class CabelDictRecord
    {
        /// <summary>
        /// Pos is column 0 and the narrowest at width 15.
        /// </summary>
        [CableDicField(Name = "N п/п")]
        [ColumnInfo(ColumnNumber = 0, Name = "N п/п", Width = 15)]
        public string Pos { get; set; }
        
        [CableDicField(Name = "N Кабеля")]
        [ColumnInfo(ColumnNumber = 1, Name = "N Кабеля", Width = 25)]
        public string Cab_N { get; set; }

        [CableDicField(Name = "От: Порт")]
        [ColumnInfo(ColumnNumber = 2, Name = "От: Порт", Width = 25)]
        public string Port_From { get; set; }
         
        [CableDicField(Name = "От: Панель")]
        [ColumnInfo(ColumnNumber = 3, Name = "От: Панель", Width = 25)]
        public string Pan_From { get; set; }
        
        [CableDicField(Name = "От: Стойка")]
        [ColumnInfo(ColumnNumber = 4, Name = "От: Стойка", Width = 25)]
        public string Shell_From { get; set; }
        
        [CableDicField(Name = "От: Помещение")]
        [ColumnInfo(ColumnNumber = 5, Name = "От: Помещение", Width = 25)]
        public string Room_From { get; set; }
        
        [CableDicField(Name = "До: Порт")]
        [ColumnInfo(ColumnNumber = 6, Name = "До: Порт", Width = 25)]
        public string Port_To { get; set; }
        
        [CableDicField(Name = "До: Панель")]
        [ColumnInfo(ColumnNumber = 7, Name = "До: Панель", Width = 25)]
        public string Pan_To { get; set; }
        
        [CableDicField(Name = "До: Стойка")]
        [ColumnInfo(ColumnNumber = 8, Name = "До: Стойка", Width = 25)]
        public string Shell_To { get; set; }
        
        [CableDicField(Name = "До: Помещение")]
        [ColumnInfo(ColumnNumber = 9, Name = "До: Помещение", Width = 25)]
        public string Room_To { get; set; }
        
        /// <summary>
        /// At width 55 the cable name is the widest column after the note column at 60.
        /// </summary>
        [CableDicField(Name = "Кабель: Имя")]
        [ColumnInfo(ColumnNumber = 10, Name = "Кабель: Имя", Width = 55)]
        public string Cab_Name { get; set; }
        
        [CableDicField(Name = "Пары")]
        [ColumnInfo(ColumnNumber = 11, Name = "Пары", Width = 20)]
        public string UPairs { get; set; }

        /// <summary>
        /// Length is kept as text, so any number formatting or units are decided by whoever fills
        /// the record.
        /// </summary>
        [CableDicField(Name = "Кабель: Длина:")]
        [ColumnInfo(ColumnNumber = 12, Name = "Кабель: Длина:", Width = 20)]
        public string Cab_Lenght { get; set; }

        [CableDicField(Name = "Назначение")]
        [ColumnInfo(ColumnNumber = 13, Name = "Назначение", Width = 20)]
        public string Pourpose { get; set; }
        
        [CableDicField(Name = "Примечание")]
        [ColumnInfo(ColumnNumber = 14, Name = "Примечание", Width = 60)]
        public string Label { get; set; }

        /// <summary>
        /// Has no column attributes, so it identifies the source shell object without appearing in
        /// the table.
        /// </summary>
        public GlobalId ShellFromId { get; set; }

        public GlobalId ShellToId { get; set; }

        /// <summary>
        /// Defaults to true, so a new record counts as two-sided unless a caller sets it to false.
        /// </summary>
        public bool IsTwoSideDirection { get; set; } = true;
    }
}
