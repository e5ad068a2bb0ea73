namespace Prisarix.ObjectLib.WireCommon.Db.DbFider
{
    using Localization;
    using Reflection;

    /// <summary>
    ///     Виды фидеров
    /// </summary>
    [EnumAttribute(FiderTypeEnum.INPUT_FIDER, WireCommonLocalizationDictionary.Вводной, FiderTypeEnum.OUTPUT_FIDER, WireCommonLocalizationDictionary.Отходящий, FiderTypeEnum.SECTION_FIDER, WireCommonLocalizationDictionary.Секционный)]
    public enum FiderTypeEnum
    {
        /// <summary>
        ///     Вводной фидер
        /// </summary>
        INPUT_FIDER = 1,

        /// <summary>
        ///     Отходящий фидер
        /// </summary>
        OUTPUT_FIDER,

        /// <summary>
        ///     Секционный фидер
        /// </summary>
        SECTION_FIDER
    }
}
