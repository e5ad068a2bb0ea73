using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("WireCommonLocalizationDictionaryExtension")]
    public enum WireCommonLocalizationDictionaryExtension
    {
        [DefaultLocalizeValue("Cord specification default name")]
        WireCommonLocalizationNameCordSpecificationDefaultName,
        [DefaultLocalizeValue("M unit M")]
        WireCommonLocalizationNameMUnitM,
        [DefaultLocalizeValue("S cular cabel count")]
        WireCommonLocalizationNameSCularCabelCount,
        [DefaultLocalizeValue("S cular cord mark column")]
        WireCommonLocalizationNameSCularCordMarkColumn,
        [DefaultLocalizeValue("S cular mark")]
        WireCommonLocalizationNameSCularMark,
        [DefaultLocalizeValue("S cular spec settings")]
        WireCommonLocalizationNameSCularSpecSettings,
        [DefaultLocalizeValue("S cular table node")]
        WireCommonLocalizationNameSCularTableNode,
        [DefaultLocalizeValue("S cular using cord")]
        WireCommonLocalizationNameSCularUsingCord,
        [DefaultLocalizeValue("Safe coefficient")]
        WireCommonLocalizationNameSafeCoefficient,
        [DefaultLocalizeValue("Scs")]
        WireCommonLocalizationNameScs,
        [DefaultLocalizeValue("Spec count by user select")]
        WireCommonLocalizationNameSpecCountByUserSelect,
        [DefaultLocalizeValue("Spec count measure unit")]
        WireCommonLocalizationNameSpecCountMeasureUnit,
        [DefaultLocalizeValue("Ugo type cord")]
        WireCommonLocalizationNameUgoTypeCord,
    }
}
