/*
 * Stamp data for SCS reports. Adds a document name, title and number for each of three dictionary
 * reports: the LVS dictionary, the main cable dictionary and the telephone dictionary. Each of the
 * three overridden getters first asks the base class, and a non-empty base value always wins.
 * Otherwise, a ScsReportType argument selects the matching property of its group. Any other
 * argument falls back to the Spec properties. Because the class is Serializable, the nine
 * properties are saved with the stamp, and the property grid shows them grouped by category.
 */
using System;
using Prisarix.CAE;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE.StampInfo;

namespace Prisarix.SCS
{
    /// <summary>
    /// Данные заполняемые в штамп СКС
    /// </summary>
    [Serializable]
    sealed class ScsStampInfo : CaeScsOpsStampInfo
    {
        /// <summary>
        /// типы отчетов
        /// </summary>
        internal enum ScsReportType
        {
            /// <summary>
            /// словарь лвс
            /// </summary>
            LVS_DICTIONARY,
            /// <summary>
            /// словарь кабелей
            /// </summary>
            MAIN_DICTIONARY,
            /// <summary>
            /// телефонный словарь
            /// </summary>
            TELEPHONE_DICTIONARY,
        }

        #region Перегрузка группы свойств Обозначения в штампе

        /// <summary>
        /// Example: the base returns "", reportType is MAIN_DICTIONARY, and so MainCableDocName is
        /// returned even when that value is null or empty. The fallback value itself is never
        /// checked.
        /// </summary>
        protected override string GetDocName(object reportType)
        {
            var value = base.GetDocName(reportType);

            // A null or empty base value is the only case in which the report-specific properties
            // are used.
            if (!string.IsNullOrEmpty(value))
                return value;

            // A null reportType, or an object of another type, fails this pattern match and goes
            // straight to SpecDocName.
            if (reportType is ScsReportType type)
            {
                switch (type)
                {
                    case ScsReportType.LVS_DICTIONARY:
                        return LvsDocName;
                    case ScsReportType.MAIN_DICTIONARY:
                        return MainCableDocName;
                    case ScsReportType.TELEPHONE_DICTIONARY:
                        return TelCableDocName;
                }
            }
                

            // Also reached by enum values cast to numbers outside the three declared members,
            // because the switch has no default.
            return SpecDocName;
        }

        /// <summary>
        /// Follows the same order as GetDocName (base value, then enum switch, then Spec fallback),
        /// but returns titles.
        /// </summary>
        protected override string GetDocTitle(object reportType)
        {
            var value = base.GetDocTitle(reportType);

            if (!string.IsNullOrEmpty(value))
                return value;

            if (reportType is ScsReportType type)
            {
                switch (type)
                {
                    case ScsReportType.LVS_DICTIONARY:
                        return LvsDocTitle;
                    case ScsReportType.MAIN_DICTIONARY:
                        return MainCableDocTitle;
                    case ScsReportType.TELEPHONE_DICTIONARY:
                        return TelCableDocTitle;
                }
            }
                
            return SpecDocTitle; 
        }

        /// <summary>
        /// Follows the same order again for document numbers. The LVS, main and telephone groups
        /// map to their Number properties, and everything else maps to SpecNumber.
        /// </summary>
        protected override string GetDocNumber(object reportType)
        {
            var value = base.GetDocNumber(reportType);

            if (!string.IsNullOrEmpty(value))
                return value;

            if (reportType is ScsReportType type)
            {
                switch (type)
                {
                    case ScsReportType.LVS_DICTIONARY:
                        return LvsNumber;
                    case ScsReportType.MAIN_DICTIONARY:
                        return MainCableNumber;
                    case ScsReportType.TELEPHONE_DICTIONARY:
                        return TelCableNumber;
                }
            }
                
            return SpecNumber;
        }

        #endregion
        #region словарь лвс

        /// <summary>
        /// The captions do not follow the property names: DocName is shown under the Номер key,
        /// Title under Имя and Number under Шифр.
        /// </summary>
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Номер, Category = CaeProjectLocalizationDictionary.Словарь_лвс)]
        [PropertyOrder(0x71)]
        [ColumnInfo(Name = "LvsDocName")]
        public string LvsDocName { get; set; }

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Имя, Category = CaeProjectLocalizationDictionary.Словарь_лвс)]
        [PropertyOrder(0x72)]
        [ColumnInfo(Name = "LvsDocTitle")]
        public string LvsDocTitle { get; set; }

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Шифр, Category = CaeProjectLocalizationDictionary.Словарь_лвс)]
        [PropertyOrder(0x73)]
        [ColumnInfo(Name = "LvsNumber")]
        public string LvsNumber { get; set; }
         
        #endregion

        #region основной кабель

        /// <summary>
        /// The order values 0x71 to 0x73 repeat those of the LVS group, and only the Category key
        /// tells the groups apart.
        /// </summary>
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Номер, Category = CaeProjectLocalizationDictionary.Основной_кабель)]
        [PropertyOrder(0x71)]
        [ColumnInfo(Name = "MainCableDocName")]
        public string MainCableDocName { get; set; }

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Имя, Category = CaeProjectLocalizationDictionary.Основной_кабель)]
        [PropertyOrder(0x72)]
        [ColumnInfo(Name = "MainCableDocTitle")]
        public string MainCableDocTitle { get; set; }

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Шифр, Category = CaeProjectLocalizationDictionary.Основной_кабель)]
        [PropertyOrder(0x73)]
        [ColumnInfo(Name = "MainCableNumber")]
        public string MainCableNumber { get; set; }

        #endregion

        #region телефонный кабель

        /// <summary>
        /// The telephone group repeats the same caption keys and order values, under its own
        /// category.
        /// </summary>
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Номер, Category = CaeProjectLocalizationDictionary.Телефонный_кабель)]
        [PropertyOrder(0x71)]
        [ColumnInfo(Name = "TelCableDocName")]
        public string TelCableDocName { get; set; }

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Имя, Category = CaeProjectLocalizationDictionary.Телефонный_кабель)]
        [PropertyOrder(0x72)]
        [ColumnInfo(Name = "TelCableDocTitle")]
        public string TelCableDocTitle { get; set; }

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Шифр, Category = CaeProjectLocalizationDictionary.Телефонный_кабель)]
        [PropertyOrder(0x73)]
        [ColumnInfo(Name = "TelCableNumber")]
        public string TelCableNumber { get; set; }

        #endregion
    }
}
