/*
 * Declares a T6_5Base table with localized captions, the file name "T6_5_7.xml" and the
 * SpTableEnum value SP_T_6_5_7. Interpolation and ToString come from the base.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_5_7:T6_5Base {
        #region Constructors
        public T6_5_7() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляКинотеатров);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_5П_7);
            FileName = nameof(T6_5_7)+".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_5_7;
    }
}
