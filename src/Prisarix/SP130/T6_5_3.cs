/*
 * Declares a T6_5Base table whose constructor sets a localized description from a long dictionary
 * key, a localized table name and the file name "T6_5_3.xml". The SpTable override gives it its
 * own SpTableEnum value.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_5_3:T6_5Base {
        #region Constructors
        public T6_5_3() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляОрганизацийИУчрежденийУправления_УчрежденийФинансирования_КредитованияИГосударственногоСтрахования_ОбщеобразовательныхШколы_СпециальныхУчебныеЗаведения_УчебныхЗданийПрофтехучилищ_ПредприятийБытовогоОбслуживания_Торговли_Парикмахерских);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_5П_3);
            FileName = nameof(T6_5_3)+".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_5_3;
    }
}
