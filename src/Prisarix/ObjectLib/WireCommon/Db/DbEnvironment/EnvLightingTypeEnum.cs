namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    using Localization;
    using Reflection;

    /// <summary>
    ///     Перечисление EnvLightingTypeEnum
    /// </summary>
    [Enum(EnvLightingTypeEnum.LN, WireCommonLocalizationDictionary.ЛН, EnvLightingTypeEnum.LL, WireCommonLocalizationDictionary.ЛЛ, EnvLightingTypeEnum.KLL, WireCommonLocalizationDictionary.КЛЛ, EnvLightingTypeEnum.KG, WireCommonLocalizationDictionary.КГ, EnvLightingTypeEnum.MGL, WireCommonLocalizationDictionary.МГЛ, EnvLightingTypeEnum.NLND, WireCommonLocalizationDictionary.НЛНД, EnvLightingTypeEnum.NLVD, WireCommonLocalizationDictionary.НЛВД, EnvLightingTypeEnum.RLVD, WireCommonLocalizationDictionary.РЛВД, EnvLightingTypeEnum.DIOD, WireCommonLocalizationDictionary.СД, EnvLightingTypeEnum.IL, WireCommonLocalizationDictionary.ИЛ)]
    public enum EnvLightingTypeEnum
    {
        /// <summary>
        ///     ЛН
        /// </summary>
        LN = 0,

        /// <summary>
        ///     ЛЛ
        /// </summary>
        LL = 1,

        /// <summary>
        ///     КЛЛ
        /// </summary>
        KLL = 4,

        /// <summary>
        ///     КГ
        /// </summary>
        KG = 5,

        /// <summary>
        ///     МГЛ
        /// </summary>
        MGL = 6,

        /// <summary>
        ///     НЛНД
        /// </summary>
        NLND = 7,

        /// <summary>
        ///     НЛВД
        /// </summary>
        NLVD = 8,

        /// <summary>
        ///     РЛВД
        /// </summary>
        RLVD = 2,

        /// <summary>
        ///     СД
        /// </summary>
        DIOD = 3,

        /// <summary>
        ///     ИЛ
        /// </summary>
        IL = 9,

        // Members the callers name beyond the ones above.
        LowerCir = 10
    }
}
