using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.Spatial.Cad.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("SpatialCadLocalizationDictionary")]
    public enum SpatialCadLocalizationDictionary
    {
        [DefaultLocalizeValue("Базовая точка плана")]
        БазоваяТочкаПлана,
        [DefaultLocalizeValue("Вид 3 D места на плане")]
        Вид3DМестаНаПлане,
        [DefaultLocalizeValue("Контур на плане")]
        КонтурНаПлане,
        [DefaultLocalizeValue("Место на плане")]
        МестоНаПлане,
        [DefaultLocalizeValue("Помещение на плане")]
        ПомещениеНаПлане,
        [DefaultLocalizeValue("Точка")]
        Точка,
        [DefaultLocalizeValue("Уровень 0")]
        Уровень__0_,
        [DefaultLocalizeValue("Этаж плана")]
        ЭтажПлана,
    }
}
