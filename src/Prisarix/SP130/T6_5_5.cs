/*
 * Declares the T6_5_5 variant of T6_5Base; its constructor sets localized captions and
 * "T6_5_5.xml", and its SpTable returns SP_T_6_5_5.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_5_5:T6_5Base {
        #region Constructors
        public T6_5_5() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляАктовыхЗалов_Конференц_залов_освещенияЗалаИПрезидиума__Спортзалов);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_5П_5);
            // nameof ties the file name to the class name, so renaming the class also changes the
            // file name.
            FileName=nameof(T6_5_5)+".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_5_5;
    }
}
