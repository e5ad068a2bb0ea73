using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Назначение ящика (блока предохранителей). Ответвительный ящик рисуется своей иконкой.
    /// </summary>
    [EnumAttribute(ElBoxAppointment.ENGINE_BOX, ElsLocalizationDictionary.ЯщикУправленияЭлектродвигателями,
        ElBoxAppointment.Tap, ElsLocalizationDictionary.ОтветвительныйЯщик)]
    public enum ElBoxAppointment
    {
        /// <summary>
        /// Ящик управления электродвигателями
        /// </summary>
        ENGINE_BOX,

        /// <summary>
        /// Ответвительный ящик
        /// </summary>
        Tap
    }
}
