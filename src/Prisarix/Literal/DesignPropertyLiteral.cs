using Prisarix.Platform.Localization;

namespace Prisarix.Literal;

/// <summary>
/// Names of the property groups of design objects. Each member name is the lookup key of its
/// translations (see the dictionary name passed to LocalizationEnum).
/// </summary>
[LocalizationEnum("DesignPropertyLiteral")]
public enum DesignPropertyLiteral
{
    [DefaultLocalizeValue("Основные")]
    Основные,
}
