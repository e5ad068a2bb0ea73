using System;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Коллекция типизированных источников данных с поиском по типу.
/// </summary>
public interface IDataTypedSourceCollection : IItemCollection<IDataTypedSource>
{
    /// <summary>
    /// Источник, тип данных которого описывает заданный тип.
    /// </summary>
    IDataTypedSource this[Type type] { get; }

    /// <summary>
    /// Источник заданного типа данных.
    /// </summary>
    IDataTypedSource this[IDataType dataType] { get; }
}
