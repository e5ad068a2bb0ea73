using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// A domain connects one data assembly to its sources inside one database.
/// </summary>
public interface IDataDomain : IItemComposite, ICategoryProvider
{
    /// <summary>
    /// Возвращает коллекцию источников данных.
    /// </summary>
    IDataSourceCollection DataSources { get; }

    /// <summary>
    /// Возвращает ссылку на сборку, к которой привязан домен.
    /// </summary>
    IDataAssembly DataAssembly { get; }

    /// <summary>
    /// Возвращает ссылку на базу данных.
    /// </summary>
    IDataBase DataBase { get; }
}
