/*
 * Defines one record shape, with an integer first column and a double second column, that two
 * interpolating int-keyed tables share. T6_4_1 and T6_4_2 differ only in their localization keys,
 * XML file names and SpTableEnum values. Both return their table name from ToString.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    /// <summary>
    /// Both tables below use this record, so changing a column attribute here changes the layout of
    /// both.
    /// </summary>
    public class T6_4Record:ArgValRecord<int,double> {
        #region Properties
        [ColumnInfo(Name = "Число лифтовых установок", Text=Sp130LocalizationDictionary.ЧислоЛифтовыхУстановок,Width = 8, ColumnNumber = 1)]
        public int Arg {
            get => Argument;
            set => Argument = value;
        }
        [ColumnInfo(Name = "Кс для лифтовых установок", Text = Sp130LocalizationDictionary.КсДляЛифтовыхУстановок, Width = 8, ColumnNumber = 2)]
        public double Value {
            get=>ArgValue;
            set=>ArgValue=value;
        }
        #endregion
    }
    public class T6_4_1: RangeIntDoubleTable<T6_4Record> {
        #region Constructors
        public T6_4_1() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КоэффициентСпросаЛифтовыхУстановокВДомахДо12_иЭтажей);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.T6_4П1);
            // This is set after the captions, which has no effect because the assignments do not
            // depend on each other.
            IsInterpolate = true;
            FileName = nameof(T6_4_1) + ".xml";
        }
        #endregion
        /// <summary>
        /// Returns the localized table name, rather than the type name, when the table is turned
        /// into text.
        /// </summary>
        public override string ToString() => TableName;

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_4_1;
    }
    public class T6_4_2: RangeIntDoubleTable<T6_4Record> {
        #region Constructors
        public T6_4_2() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КоэффициентСпросаЛифтовыхУстановокВДомах12ИСвышеЭтажей);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_4П2);
            IsInterpolate = true;
            FileName = nameof(T6_4_2) + ".xml";
        }
        #endregion

        public override string ToString() => TableName;

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_4_2;
    }
}
