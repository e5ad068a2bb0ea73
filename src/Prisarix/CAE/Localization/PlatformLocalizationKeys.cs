using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("PlatformLocalizationKeys")]
    public enum PlatformLocalizationKeys
    {
        [DefaultLocalizeValue("Document label")]
        DocumentLabel,
        [DefaultLocalizeValue("Document title")]
        DocumentTitle,
        [DefaultLocalizeValue("Name object")]
        NameObject,
        [DefaultLocalizeValue("Number label page")]
        NumberLabelPage,
        [DefaultLocalizeValue("Option type advanced")]
        OptionTypeAdvanced,
        [DefaultLocalizeValue("Wall lxt instance line offset")]
        WallLxtInstanceLineOffset,
    }
}
