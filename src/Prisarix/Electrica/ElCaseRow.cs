/*
 * Holds one grid row that groups cases together with their shared environment, split count,
 * maximum section and database id. The ColumnInfo attributes set the grid columns in order from 1
 * to 5, and all of them are read-only. DbId has no column.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using BuiltIn = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Строчка коробки
    /// </summary>
    public class ElCaseRow
    {
        public ElCaseRow()
        {
        }

        /// <summary>
        /// Copies only the grouping values. CaseList is not copied, so the new row starts with no
        /// cases and Count is 0 until cases are added.
        /// </summary>
        public ElCaseRow(ElCaseRow source)
        {
            SplitCount = source.SplitCount;
            MaxSection = source.MaxSection;
            DbId = source.DbId;
            Enviroment = source.Enviroment;
        }

        /// <summary>
        /// Коробки этой строчки
        /// </summary>
        public List<ElDbCase> CaseList { get; } = new List<ElDbCase>();
        
        /// <summary>
        /// Имя записи из DB
        /// </summary>
        [ColumnInfo(Name = nameof(DbName), Text = BuiltIn.Имя, ColumnNumber = 1, Width = 15, ReadOnly = true)]
        public string DbName
        {
            // The name is read from the first case's Db only. An empty row returns an empty string
            // instead of failing on the index.
            get
            {
                if (CaseList.Count == 0)
                    return string.Empty;

                return CaseList[0].Db.DbName;
            }
        }
        
        /// <summary>
        /// Количество коробок в коллекции
        /// </summary>
        [ColumnInfo(Name = nameof(Count), Text = WireCommonLocalizationDictionary.Количество, ColumnNumber = 2, Width = 5, ReadOnly = true)]
        public int Count => CaseList.Count;

        /// <summary>
        /// Окружающая среда
        /// </summary>
        [ColumnInfo(Name = nameof(Enviroment), Text = WireCommonLocalizationDictionary.Окружениесреда, ColumnNumber = 3, Width = 15, ReadOnly = true)]
        public EnvSurroundingEnum Enviroment
        {
            // Set by whoever builds the row, for example the copy constructor. It is not derived
            // from CaseList.
            get;
            set;
        }

        /// <summary>
        /// Количество отводов
        /// </summary>
        [ColumnInfo(Name = nameof(SplitCount), Text = ElectricaCoreLocalizationDictionary.Кол_воОтв_, ColumnNumber = 4, Width = 10, ReadOnly = true)]
        public int SplitCount
        {
            // Like MaxSection, this is a stored grouping value rather than one computed from the
            // cases.
            get;
            set;
        }

        /// <summary>
        /// Максимальное сечение кабеля, обслуживаемого коробкой
        /// </summary>
        [ColumnInfo(Name = nameof(MaxSection), Text = WireCommonLocalizationDictionary.МаксСечение, ColumnNumber = 5, Width = 5, ReadOnly = true)]
        public double MaxSection
        {
            // A plain stored value shown in column 5. Nothing in this class checks it against the
            // cases' data.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор записи в базе данных
        /// </summary>
        public int DbId
        {
            // Carries no ColumnInfo attribute, unlike the shown columns. SetDbId in the form
            // writes ids to the cases themselves, not to this property.
            get;
            set;
        }
    }
}
