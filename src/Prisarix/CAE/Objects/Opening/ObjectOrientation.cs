using Prisarix.Reflection;

namespace Prisarix.CAE.Objects.Opening
{
    /// <summary>
    /// Each value is paired with its localized display name in the attribute, so a new member needs
    /// an entry there too.
    /// </summary>
    [EnumAttribute(
        ObjectOrientation.Vertical, PlatformLocalizationDictionary.ВЕРТИКАЛЬНЫЙ,
        ObjectOrientation.Horizontal, PlatformLocalizationDictionary.ГОРИЗОНТАЛЬНЫЙ
        )]
    public enum ObjectOrientation
    {
        /// <summary>
        /// Рисуется по вертикали.
        /// </summary>
        Vertical,

        /// <summary>
        /// Рисуется по горизонтали.
        /// </summary>
        Horizontal
    }
}
