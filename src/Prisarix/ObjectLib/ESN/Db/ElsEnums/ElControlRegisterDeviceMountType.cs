using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Способ монтажа аппарата управления, учёта или измерения внутри оболочки
    /// </summary>
    [EnumAttribute(ElControlRegisterDeviceMountType.MOUNT_RAIL, ElsLocalizationDictionary.МонтажнаяРейка,
        ElControlRegisterDeviceMountType.MOUNT_BOARD, ElsLocalizationDictionary.МонтажнаяПлата,
        ElControlRegisterDeviceMountType.MOUNT_RAIL_OR_BOARD, ElsLocalizationDictionary.МонтажнаяРейкаИлиПлата)]
    public enum ElControlRegisterDeviceMountType
    {
        /// <summary>
        /// Монтажная рейка; тип рейки задаётся отдельно
        /// </summary>
        MOUNT_RAIL,

        /// <summary>
        /// Монтажная плата
        /// </summary>
        MOUNT_BOARD,

        /// <summary>
        /// Монтажная рейка или плата; тип рейки задаётся, как для рейки
        /// </summary>
        MOUNT_RAIL_OR_BOARD
    }
}
