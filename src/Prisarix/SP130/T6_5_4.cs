/*
 * Declares a T6_5Base table with its own localized captions, the file name "T6_5_4.xml" and its
 * own SpTableEnum value. The base constructor has already set IsInterpolate.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_5_4:T6_5Base {
        public T6_5_4() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляПроектных_КонструкторскихОрганизаций_Научно_исследовательскихИнститутов);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_5П_4);
            FileName = nameof(T6_5_4) + ".xml";
        }

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_5_4;
    }
}
