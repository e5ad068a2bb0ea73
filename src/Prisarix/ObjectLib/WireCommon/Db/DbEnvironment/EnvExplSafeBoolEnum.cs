namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    using Localization;
    using Reflection;

    /// <summary>
    ///     Перечисление EnvExplSafeBoolEnum
    /// </summary>
    [Enum(EnvExplSafeBoolEnum.EXPL_SAFE_YES, WireCommonLocalizationDictionary.СоВзрывозащитой, EnvExplSafeBoolEnum.EXPL_SAFE_NO, WireCommonLocalizationDictionary.БезВзрывозащиты)]
    public enum EnvExplSafeBoolEnum
    {
        /// <summary>
        ///     Без взрывозащиты
        /// </summary>
        EXPL_SAFE_NO,

        /// <summary>
        ///     Со взрывозащитой
        /// </summary>
        EXPL_SAFE_YES
    }
}
