using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Интерфейс - поле данных.
/// </summary>
public interface IDataField : IItemProperty, ICategoryProvider
{
    /// <summary>
    /// Возвращает родительский тип.
    /// </summary>
    IDataType DataType { get; }
}
