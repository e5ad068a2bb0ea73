/*
 * Another T6_5Base table: its constructor sets its localized captions and "T6_5_2.xml", and it
 * inherits interpolation and ToString from T6_5Base.
 */
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using L = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.SP130 {
    public class T6_5_2:T6_5Base {
        #region Constructors
        public T6_5_2() {
            Description = L.GetLocalizedString(Sp130LocalizationDictionary.КсНагрузокРабочегоОсвещенияПитающейСетиИВводовЗданийДляПредприятийОбщественногоПитания_ДетскихЯслей_садов_Учебно_производственныхМастерскихПрофтехучилищ);
            TableName = L.GetLocalizedString(Sp130LocalizationDictionary.Т6_5П_2);
            FileName = nameof(T6_5_2) + ".xml";
        }
        #endregion

        /// <summary>
        /// Ties this table to its own SpTableEnum member.
        /// </summary>
        public override SpTableEnum SpTable => SpTableEnum.SP_T_6_5_2;
    }
}
