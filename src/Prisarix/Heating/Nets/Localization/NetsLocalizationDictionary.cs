using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("NetsLocalizationDictionary")]
    public enum NetsLocalizationDictionary
    {
        [DefaultLocalizeValue("Length M")]
        LengthM,
        [DefaultLocalizeValue("Категория результаты расчета")]
        Категория_Результаты_расчета,
        [DefaultLocalizeValue("Категория технические данные")]
        Категория_Технические_данные,
    }
}
