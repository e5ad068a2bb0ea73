/*
 * Defines tables keyed by SpNetCategory with double values. T6_6Record forwards its Arg and Value
 * to the inherited Argument and ArgValue for the two attributed columns. T6_6_1 and T6_6_2 build
 * on StrictTable rather than a range table, so they set no interpolation flag. Both also implement
 * ISocketSpTable, IElectricalRecordContainer and ICaeColumnInfoTable, and they differ only in
 * their captions, file names and SpTableEnum values.
 */
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.TableService;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    /// <summary>
    /// The first column holds an SpNetCategory rather than a numeric argument.
    /// </summary>
    public class T6_6Record:ArgValRecord<SpNetCategory, double> {
        #region Properties
        [ColumnInfo(Name = "Тип сети", Text = Sp130LocalizationDictionary.ТипСети, Width = 8, ColumnNumber = 1)]
        public SpNetCategory Arg {
            get => Argument;
            set => Argument = value;
        }
        [ColumnInfo(Name = "Расчетный коэффициент спроса", Text = Sp130LocalizationDictionary.РасчетныйКоэффициентСпроса, Width = 8, ColumnNumber = 2)]
        public double Value {
            get=>ArgValue;
            set=>ArgValue=value;
        }
        #endregion
    }
    public class T6_6_1:StrictTable<SpNetCategory, double, T6_6Record>,
        ISocketSpTable, IElectricalRecordContainer, ICaeColumnInfoTable {
        #region Constructors
        /// <summary>
        /// Unlike the range tables, this constructor sets no IsInterpolate; it only fills in the
        /// captions and the file name.
        /// </summary>
        public T6_6_1() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary._6_6_1ОрганизацииИУчрежденияУправления_ПроектныеИКонструкторскиеОрганизации_Научно_исследовательскиеИнституты_УчрежденияФинансирования_КредитованияИГосударственногоСтрахования_ОбщеобразовательныеШколы_СпециальныеУчебныеЗаведения_УчебныеЗданияПрофтехучилищ);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_6П_1);
            FileName = nameof(T6_6_1) + ".xml";
        }
        #endregion

        public override string ToString() => TableName;

        /// <summary>
        /// Declared without override, unlike in the range tables, so this property is defined by
        /// the class itself.
        /// </summary>
        public SpTableEnum SpTable => SpTableEnum.SP_T_6_6_1;
    }
    public class T6_6_2:StrictTable<SpNetCategory, double, T6_6Record>,
        ISocketSpTable, IElectricalRecordContainer, ICaeColumnInfoTable {
        #region Constructors
        public T6_6_2() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary._6_6_2Гостиницы_ОбеденныеЗалыРесторанов_КафеИСтоловых_ПредприятияБытовогоОбслуживания_Библиотеки_Архивы);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_6П_2);
            FileName = nameof(T6_6_2) + ".xml";
        }
        #endregion

        public SpTableEnum SpTable => SpTableEnum.SP_T_6_6_2;
        public override string ToString() => TableName;
    }
}
