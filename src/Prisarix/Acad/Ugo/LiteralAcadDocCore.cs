using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Ugo;

/// <summary>
/// Texts of the note fields of drawing objects. Each member name is the lookup key of its
/// translations (see the dictionary name passed to LocalizationEnum).
/// </summary>
[LocalizationEnum("LiteralAcadDocCore")]
public enum LiteralAcadDocCore
{
    [DefaultLocalizeValue("Ширина")]
    Ширина,

    [DefaultLocalizeValue("Высота")]
    Высота,

    [DefaultLocalizeValue("Глубина")]
    Глубина,
}
