using Prisarix.Platform.Localization;

namespace Prisarix.Acad.Net.VerticalObjects
{
    /// <summary>
    /// Texts of the vertical stands: the names of their properties and of the category that holds
    /// them.
    /// </summary>
    public static class StrMap
    {
        /// <summary>
        /// Names of the properties and links of a vertical stand.
        /// </summary>
        [LocalizationEnum("StrMap.PropertyMap")]
        public enum PropertyMap
        {
            [DefaultLocalizeValue("Тип стояка")]
            StrVsType,

            [DefaultLocalizeValue("Низ стояка, мм")]
            StrNizSt,

            [DefaultLocalizeValue("Верх стояка, мм")]
            StrVyssSt,

            /// <summary>
            /// The link of the stand to the object above it.
            /// </summary>
            [DefaultLocalizeValue("Связь с верхним стояком")]
            StrRvSystemPipe0,

            /// <summary>
            /// The link of the stand to the object below it.
            /// </summary>
            [DefaultLocalizeValue("Связь с нижним стояком")]
            StrRvSystemPipe1,
        }

        /// <summary>
        /// Categories of the properties of a vertical stand.
        /// </summary>
        [LocalizationEnum("StrMap.CategoryProperty")]
        public enum CategoryProperty
        {
            [DefaultLocalizeValue("Стояк")]
            StrCatVertical,
        }
    }
}
