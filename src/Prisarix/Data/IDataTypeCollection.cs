using System;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Коллекция типов данных сборки.
/// </summary>
public interface IDataTypeCollection : IItemCollection<IDataType>
{
    /// <summary>
    /// Тип данных, описывающий заданный тип; null, если такого нет.
    /// </summary>
    IDataType this[Type type] { get; }
}
