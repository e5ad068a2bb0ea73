using Prisarix.Platform.Localization;

namespace Prisarix
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("PlatformLocalizationDictionaryExtension")]
    public enum PlatformLocalizationDictionaryExtension
    {
        [DefaultLocalizeValue("Graphic properties")]
        PlatformLocalizationNameGraphicProperties,
        [DefaultLocalizeValue("Is spec")]
        PlatformLocalizationNameIsSpec,
        [DefaultLocalizeValue("Reference")]
        PlatformLocalizationNameReference,
        [DefaultLocalizeValue("Report structure group by count")]
        PlatformLocalizationNameReportStructureGroupByCount,
    }
}
