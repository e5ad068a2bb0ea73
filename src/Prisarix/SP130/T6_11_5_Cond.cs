/*
 * Defines the companion of T6_11_5 on the same T6_11Base; it differs only in its localization
 * keys, its XML file name and its SpTableEnum value.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_11_5_Cond : T6_11Base {
        #region Constructors
        public T6_11_5_Cond() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_11П_5_cКондиц__ОрганизацииИУчрежденияУправления_ФинансированияИКредитования_ПроектныеИКонструкторскиеОрганизации);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_11П_5_cКондиц_);
            // This is a literal rather than nameof, so the name keeps a lowercase "cond" and does
            // not change if the class is renamed.
            FileName = "T6_11_5_cond.xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_11_5_COND;
    }
}
