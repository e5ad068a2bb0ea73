namespace Prisarix.CAE.Db;

/// <summary>
/// Перечисление id-ресурсов изображений
/// </summary>
// ReSharper disable once InconsistentNaming
public enum Images
{
    /// <summary>
    /// ID ресурса для изображения набора инструментов объекта
    /// </summary>
    UtilitySet = 0,

    /// <summary>
    /// ID ресурса для изображения инструмента студии
    /// </summary>
    UtilityUnit,

    /// <summary>
    /// ID ресурса для изображения кнопки редактирования
    /// </summary>
    Edit,

    /// <summary>
    /// ID ресурса для изображения кнопки материала ппо
    /// </summary>
    Material,

    /// <summary>
    /// ID ресурса для изображения кнопки создания нового
    /// </summary>
    NewMaterial,

    /// <summary>
    /// ID ресурса для изображения кнопки обновления изображения
    /// </summary>
    RefreshElement,
}
