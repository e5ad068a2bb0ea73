/*
 * Defines a table type on T6_11Base that sets its localized description and table name, its XML
 * file name, and the SpTableEnum value that identifies it.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_11_5 : T6_11Base {
        #region Constructors
        public T6_11_5() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_11П_5_безКондиц__ОрганизацииИУчрежденияУправления_ФинансированияИКредитования_ПроектныеИКонструкторскиеОрганизации);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_11П_5_безКондиц_);
            // nameof keeps the file name in step with the class name, giving "T6_11_5.xml".
            FileName = nameof(T6_11_5) + ".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_11_5;
    }
}
