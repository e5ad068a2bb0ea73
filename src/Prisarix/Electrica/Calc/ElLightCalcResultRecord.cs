/*
 * A single result row of the lighting calculation, laid out as a table row. Each property marked
 * with ColumnInfo gives a read-only column: ColumnNumber sets its position from 1 to 9, Name holds
 * the header text and Text holds the localization key. LightInfo, ErrorList and RecordColor have
 * no ColumnInfo attribute. They carry the source data, the messages and the row color alongside
 * the displayed values.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Implements IRecordColor through RecordColor, so the row's display color travels with the
    /// record itself.
    /// </summary>
    public class ElLightCalcResultRecord : IRecordColor
    {
        #region Свойства

        /// <summary>
        /// The lighting calculation info this row was produced from. It has no column attribute and
        /// is never set here, so it stays null until a caller assigns it.
        /// </summary>
        public ILightingCalcInfo LightInfo { get; set; }

        /// <summary>
        /// Светильник
        /// </summary>
        [ColumnInfo(Name = "Светильник", Text = WireCommonLocalizationDictionary.Светильник,  ColumnNumber = 1, ReadOnly = true,Width = 40)]
        public string Lighting { get; set; } = string.Empty;

        /// <summary>
        /// Тип ламп
        /// </summary>
        [ColumnInfo(Name = "Тип ламп", Text = ТипЛамп, ColumnNumber = 2, ReadOnly = true)]
        public string LightingType { get; set; }

        /// <summary>
        /// Количество ламп
        /// </summary>
        [ColumnInfo(Name = "Количество\nламп", Text = КоличествоЛамп, ColumnNumber = 3, ReadOnly = true, ColumnType = typeof(int))]
        public int LampNumber { get; set; }

        /// <summary>
        /// Необходимое количество светильников
        /// </summary>
        [ColumnInfo(Name = "Необходимое количество\nсветильников", Text = НеобходимоеКоличествоСветильников, ColumnNumber = 4, ReadOnly = true, Width = 25, ColumnType = typeof(int))]
        public int LightingNumber { get; set; }

        /// <summary>
        /// Освещенность от необходимого количества светильников
        /// </summary>
        [ColumnInfo(Name = "Освещенность от\nнеобходимого количества\nсветильников", Text = ОсвещенностьОтНеобходимогоКоличестваСветильников, ColumnNumber = 5,  ReadOnly = true, Width = 25, ColumnType = typeof(double))]
        public double ActLux { get; set; }

        /// <summary>
        /// Рекомендуемое количество светильников
        /// </summary>
        [ColumnInfo(Name = "Рекомендуемое количество\nсветильников", Text = РекомендуемоеКоличествоСветильников, ColumnNumber = 6, ReadOnly = true, Width = 25, ColumnType = typeof(int))]
        public int RecommendedLightingNumber { get; set; }

        /// <summary>
        /// Освещенность от рекомендуемого количества светильников
        /// </summary>
        [ColumnInfo(Name = "Освещенность от\nрекомендуемого количества\nсветильников", Text = ОсвещенностьОтРекомендуемогоКоличестваСветильников, ColumnNumber = 7,  ReadOnly = true, Width = 25, ColumnType = typeof(double))]
        public double RecommendedLux { get; set; }

        /// <summary>
        /// Column 8. It has no Width, unlike columns 4 to 7 and 9, which set Width = 25.
        /// </summary>
        [ColumnInfo(Name = "Индекс помещения", Text = WireCommonLocalizationDictionary.Индекс_помещения, ColumnNumber = 8, ReadOnly = true, ColumnType = typeof(double))]
        public double RoomIdx { get; set; }

        /// <summary>
        /// Column 9, headed "Ки", holds the value named Eta.
        /// </summary>
        [ColumnInfo(Name = "Ки", Text = WireCommonLocalizationDictionary.Кимп, ColumnNumber = 9, ReadOnly = true, Width = 25, ColumnType = typeof(double))]
        public double Eta { get; set; }
       
        /// <summary>
        /// Not initialized, so it is null until assigned, and readers must check for null before
        /// iterating it.
        /// </summary>
        public List<string> ErrorList { get; set; }
        /// <summary>
        /// Defaults to black, so a row that nobody recolors shows in black.
        /// </summary>
        public CwColor RecordColor { get; set; } = CwColors.Black;

        #endregion
    }
}
