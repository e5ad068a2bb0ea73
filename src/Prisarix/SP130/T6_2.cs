/*
 * Declares two lookup tables with their record types: T6_2 maps a double argument to a double, and
 * T6_3 maps an integer argument to a double. Each record forwards its Arg and Value to the
 * inherited Argument and ArgValue, so ColumnInfo can place them as columns 1 and 2. Each table
 * turns interpolation on and sets its localized captions, an XML file name and its SpTableEnum
 * value.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_2Record:ArgValRecord<double,double> {
        #region Properties
        [ColumnInfo(Name = "Заявленная мощность, кВт", Text = Sp130LocalizationDictionary.ЗаявленнаяМощность_КВт, Width = 8, ColumnNumber = 1)]
        public double Arg {
            get => Argument;
            set => Argument = value;
        }
        [ColumnInfo(Name = "Коэффициент спроса", Text = Sp130LocalizationDictionary.КоэффициентСпроса, Width = 8, ColumnNumber = 2)]
        public double Value {
            get=>ArgValue;
            set=>ArgValue=value;
        }
        #endregion
    }
    /// <summary>
    /// Also implements IRangeDoubleTable, so it can be handled through that interface as well as
    /// through its generic base.
    /// </summary>
    public class T6_2: RangeDoubleTable<T6_2Record>, IRangeDoubleTable {
        #region Constructors
        public T6_2() {
            IsInterpolate = true;
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КоэффициентыСпросаДляКвартирПовышеннойКомфортности);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_2);
            FileName = nameof(T6_2) + ".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_2;
    }

    /// <summary>
    /// Unlike T6_2Record, the argument here is an int, which matches T6_3's int-keyed range base.
    /// </summary>
    public class T6_3Record:ArgValRecord<int,double> {
        #region Properties
        [ColumnInfo(Name = "Число квартир", Text = Sp130LocalizationDictionary.ЧислоКвартир, Width = 8, ColumnNumber = 1)]
        public int Arg {
            get => Argument;
            set => Argument = value;
        }
        [ColumnInfo(Name = "Коэффициент одновременности", Text = Sp130LocalizationDictionary.КоэффициентОдновременности, Width = 8, ColumnNumber = 2)]
        public double Value {
            get=>ArgValue;
            set=>ArgValue=value;
        }
        #endregion
    }
    /// <summary>
    /// Implements IRangeIntTable where T6_2 implements IRangeDoubleTable, in line with its int
    /// argument.
    /// </summary>
    public class T6_3: RangeIntDoubleTable<T6_3Record>, IRangeIntTable {
        #region Constructors
        public T6_3() {
            IsInterpolate = true;
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КоэффициентыОдновременностиДляКвартирПовышеннойКомфортности);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_3_Т6_2_);
            FileName = nameof(T6_3) + ".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_3;
    }
}
