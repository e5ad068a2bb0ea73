/*
 * Pairs a record type with an interpolating double-keyed range table. T6_11_K1Record exposes one
 * row as two attributed columns, and T6_11_K1 holds those rows under localized captions. The table
 * also sets its own XML file name and names itself through SpTableEnum.
 */
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    /// <summary>
    /// Arg and Value only forward to the inherited Argument and ArgValue. This lets the ColumnInfo
    /// attributes label and order the two columns without storing the data twice.
    /// </summary>
    public class T6_11_K1Record:ArgValRecord<double,double> {
        #region Properties
        [ColumnInfo(Name = "Отношение расчетной нагрузки освещения к расчетной нагрузке холодильного оборудования холодильной станции, %",
            Text = Sp130LocalizationDictionary.ОтношениеРасчетнойНагрузкиОсвещенияКРасчетнойНагрузкеХолодильногоОборудованияХолодильнойСтанции__,
            Width = 8, ColumnNumber = 1)]
        public double Arg {
            get => Argument;
            set => Argument = value;
        }
        [ColumnInfo(Name = "Коэффициент К1", Text = Sp130LocalizationDictionary.КоэффициентК1, Width = 8, ColumnNumber = 2)]
        public double Value {
            get=>ArgValue;
            set=>ArgValue=value;
        }
        #endregion
    }
    public class T6_11_K1: RangeDoubleTable<T6_11_K1Record> {
        #region Constructors
        public T6_11_K1() {
            // Turns on the inherited interpolation flag for this table.
            IsInterpolate = true;
            Description =
                L.GetLocalizedString(Sp130LocalizationDictionary.КоэффициентК1ПриОтношенииРасчетнойНагрузкиОсвещенияКРасчетнойНагрузкеХолодильногоОборудованияХолодильнойСтанции);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_11_отношениеНагрузки_);
            FileName = nameof(T6_11_K1)+".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_11_K1;
    }

}
