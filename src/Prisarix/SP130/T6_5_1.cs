/*
 * Declares a T6_5Base table that supplies only its localized description and table name, its XML
 * file name and its SpTableEnum value. Interpolation and ToString come from the base.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_5_1:T6_5Base {
        #region Constructors
        public T6_5_1() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляГостиниц_СпальныхКорпусовИАдминистративныхПомещений_Санаториев_ДомовОтдыха_Пансионатов_Турбаз_ОздоровительныхЛагерей);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_5П_1);
            FileName = nameof(T6_5_1)+".xml";
        }
        #endregion

        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_5_1;
    }
}
