/*
 * Describes one row of a cable record table: string and numeric fields for a cable's number, type,
 * endpoints and lengths, with the CableDicField-tagged ones carrying localized captions, plus
 * untagged data such as the socket number, the ScsCord in use and several flags. A row flagged as
 * a title blanks its formatted length-with-reserve text, and the converter interface maps NaN
 * doubles to empty text.
 */
using Prisarix.Extensions;
using Prisarix.Kit.Doc_Core.IFaces;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Reports;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.OPS
{
    [CableDicTable(Text = WireCommonLocalizationDictionary.Содержание)]
    public sealed class OpsCableRecordRec : IDocFieldNanDoubleValueConverter
    {
        public string SocketNumber { get; set; }
        
        [CableDicField(Text = OpsCoreLocalizationDictionary.НомерКабеля)]
        public string CableNumber { get; set; }

        public ScsCord UsingCord { get; set; }

        public bool IsCableUnion { get; set; }

        [CableDicField(Text = WireCommonLocalizationDictionary.ТипКабеля)]
        public string CableType { get; set; }

        [CableDicField(Text = OpsCoreLocalizationDictionary.Начало)]
        public string Start { get; set; }

        [CableDicField(Text = OpsCoreLocalizationDictionary.Конец)]
        public string End { get; set; }

        [CableDicField(Text = OpsCoreLocalizationDictionary.ОбщаяДлина_М_)]
        public string GeneralLength { get; set; }

        [CableDicField(Text = OpsCoreLocalizationDictionary.ОбщаяДлина_М_Число)]
        public double Length { get; set; }

        [CableDicField(Text = OpsCoreLocalizationDictionary.ОбщаяДлинаСУчетомЗапаса_М_Число)]
        public double GeneralLengthWithSafe { get; set; }

        [CableDicField(Text = OpsCoreLocalizationDictionary.ОбщаяДлинаСУчетомЗапаса_М_)]
        public string GeneralLengthWithSafeStr
        {
            get
            {
                // Computed on every read from GeneralLengthWithSafe, so it has no setter and
                // always follows the number; title rows yield an empty string whatever the number
                // holds.
                return IsTraintTitle ? string.Empty : DoubleParser.ToString(GeneralLengthWithSafe, (string)null);
            }
        }
        
        [ColumnInfo(Name = "IsTraintTitle", Text = OpsCoreLocalizationDictionary.ЯвляетьсяЛиЗаголовком, ColumnNumber = 7, Visible = false)]
        public bool IsTraintTitle { get; set; }

        public bool IsFireProtectSystem { get; set; }

        public string Convert(double val)
        {
            // NaN becomes an empty string; every other value, including zero or infinity, returns
            // null.
            return double.IsNaN(val) ? string.Empty : null;
        }
    }
}
