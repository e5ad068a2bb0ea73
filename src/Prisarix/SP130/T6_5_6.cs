/*
 * Declares a T6_5Base table that differs from its siblings only in its localization keys, the file
 * name "T6_5_6.xml" and the SpTableEnum value SP_T_6_5_6.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_5_6:T6_5Base {
        #region Constructors
        public T6_5_6() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляКлубовИДомовКультуры);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_5П_6);
            FileName = nameof(T6_5_6)+".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_5_6;
    }
}
