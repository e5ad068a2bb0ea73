namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    using Localization;
    using Reflection;

    /// <summary>
    ///     Флаг. Защищенный/не защищенный. Диапазон IP20-23 или IP44-55
    /// </summary>
    [EnumAttribute(ElCoveredEnum.NOT_COVERED, WireCommonLocalizationDictionary.НеЗащищенный_IP20_23_, ElCoveredEnum.COVERED, WireCommonLocalizationDictionary.Защищенный_IP44_55_)]
    public enum ElCoveredEnum
    {
        /// <summary>
        ///     Не защищенный
        /// </summary>
        NOT_COVERED,

        /// <summary>
        ///     Защищенный
        /// </summary>
        COVERED
    }
}
