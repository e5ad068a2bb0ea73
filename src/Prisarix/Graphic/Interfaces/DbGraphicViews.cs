/*
 * Two 3d view kinds, each labelled through the graphic localization dictionary.
 */
using Prisarix.Reflection;

namespace Prisarix.Graphic.Interfaces
{
    [EnumAttribute(
        DbGraphicViews.DEFAULT, PrisarixGraphicLocalizationDictionary._3D_Вид_по_умолчанию,
        DbGraphicViews.MODEL_3D, PrisarixGraphicLocalizationDictionary._3D_Вид
    )]
    public enum DbGraphicViews
    {
        /// <summary>
        /// Value 0, so an unset field reads as DEFAULT.
        /// </summary>
        DEFAULT,
        MODEL_3D
    }
}
