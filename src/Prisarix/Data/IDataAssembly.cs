using System.Collections.Generic;
using System.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Ties a data model and its data types to one reflection Assembly.
/// </summary>
public interface IDataAssembly : IItemComposite, ICategoryProvider
{
    /// <summary>
    /// Возвращает модель данных.
    /// </summary>
    IDataModel DataModel { get; }

    /// <summary>
    /// Возвращает типы данных.
    /// </summary>
    IDataTypeCollection DataTypes { get; }
    /// <summary>
    /// Создает источник данных.
    /// </summary>
    /// <returns>Новый источник данных.</returns>
    IDataSource CreateSource();

    string AssemblyName { get; }

    /// <summary>
    /// Возвращает ссылку на сборку.
    /// </summary>
    Assembly Assembly { get; }
}

/// <summary>
/// The indexer looks up a data assembly by its reflection Assembly.
/// </summary>
public interface IDataAssemblyCollection : IItemCollection<IDataAssembly>, IList<IDataAssembly>
{
    IDataAssembly this[Assembly type] { get; }
}
