namespace Prisarix.Data;

/// <summary>
/// Источник объектов данных, которые можно экспортировать в другую базу.
/// </summary>
public interface IExportable : Prisarix.Studio.Tree.IItem
{
    /// <summary>
    /// Тип данных экспортируемых объектов.
    /// </summary>
    IDataType DataType { get; }

    /// <summary>
    /// Количество экспортируемых объектов.
    /// </summary>
    int GetExportableObjectsCount();

    /// <summary>
    /// Экспортируемые объекты данных.
    /// </summary>
    IDataObject[] GetExportableDataObjects();
}
