using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.Spatial.Db.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("SpatialDbLocalizationDictionary")]
    public enum SpatialDbLocalizationDictionary
    {
        [DefaultLocalizeValue("Building")]
        Building,
        [DefaultLocalizeValue("Rotation")]
        Rotation,
        [DefaultLocalizeValue("X")]
        X,
        [DefaultLocalizeValue("X координата")]
        X_координата,
        [DefaultLocalizeValue("Y")]
        Y,
        [DefaultLocalizeValue("Y координата")]
        Y_координата,
        [DefaultLocalizeValue("Высота")]
        Высота,
        [DefaultLocalizeValue("Высота установки")]
        Высота_установки,
        [DefaultLocalizeValue("Знак")]
        Знак,
        [DefaultLocalizeValue("Номер")]
        Номер,
        [DefaultLocalizeValue("Объект")]
        Объект,
        [DefaultLocalizeValue("План")]
        План,
        [DefaultLocalizeValue("Помещение")]
        Помещение,
        [DefaultLocalizeValue("Территория")]
        Территория,
        [DefaultLocalizeValue("Угол поворота")]
        Угол_поворота,
        [DefaultLocalizeValue("Уровень")]
        Уровень,
    }
}
