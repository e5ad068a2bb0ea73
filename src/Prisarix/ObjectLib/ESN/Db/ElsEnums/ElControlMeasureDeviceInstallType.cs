using Prisarix.Reflection;
using Prisarix.ObjectLib.ESN.Db.Localization;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Способ присоставления 
    /// </summary>
    [EnumAttribute(ElControlMeasureDeviceInstallType.DIRECT_INTO_LINE,
        ElsLocalizationDictionary.НепосредственноВСиловуюЦепь, ElControlMeasureDeviceInstallType.THROUGH_TRANSFORMATOR, ElsLocalizationDictionary.ЧерезТрансформаторТока)]
    public enum ElControlMeasureDeviceInstallType
    {
        /// <summary>
        /// Непосредственно в силовую цепь
        /// </summary>
        DIRECT_INTO_LINE,
        /// <summary>
        /// Через трансформатор тока
        /// </summary>
        THROUGH_TRANSFORMATOR,

        // Members the callers name beyond the ones above.
        IN_SHIELD,
        Parallel,
        IT_DIN
    }
}
