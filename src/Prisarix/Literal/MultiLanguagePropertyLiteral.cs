using Prisarix.Platform.Localization;

namespace Prisarix.Literal;

/// <summary>
/// Property texts shared by the applications. Each member name is the lookup key of its
/// translations (see the dictionary name passed to LocalizationEnum).
/// </summary>
[LocalizationEnum("MultiLanguagePropertyLiteral")]
public enum MultiLanguagePropertyLiteral
{
    [DefaultLocalizeValue("Размещение")]
    Размещение,

    [DefaultLocalizeValue("Высота установки, см")]
    ВысотаУстановкиСМ,
}
