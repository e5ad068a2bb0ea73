using Prisarix.Reflection;

namespace Prisarix.Data.DataModel;

/// <summary>
/// Тип простых типов
/// </summary>
[Reflection.Enum(PrimitiveType.Integer, PlatformLocalizationDictionary.Primitive_Integer,
                 PrimitiveType.Double, PlatformLocalizationDictionary.Primitive_Float,
                 PrimitiveType.String, PlatformLocalizationDictionary.Primitive_String,
                 PrimitiveType.Boolean, PlatformLocalizationDictionary.Primitive_Logical,
                 PrimitiveType.Enum, PlatformLocalizationDictionary.Primitive_Enumerated,
                 PrimitiveType.Image, PlatformLocalizationDictionary.Primitive_Image,
                 PrimitiveType.File, PlatformLocalizationDictionary.Primitive_File)]
public enum PrimitiveType
{
    /// <summary>
    /// Целый тип
    /// </summary>
    Integer,

    /// <summary>
    /// Вещественный тип
    /// </summary>
    Double,

    /// <summary>
    /// Строковый тип
    /// </summary>
    String,

    /// <summary>
    /// Логический тип
    /// </summary>
    Boolean,

    /// <summary>
    /// Перечисление
    /// </summary>
    Enum,

    /// <summary>
    /// Has no entry in the Enum attribute above, so it has no localized display name there.
    /// </summary>
    Color,

    /// <summary>
    /// Изображение
    /// </summary>
    Image,

    /// <summary>
    /// Файл
    /// </summary>
    File
}
