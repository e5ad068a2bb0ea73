using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Коллекция источников данных домена.
/// </summary>
public interface IDataSourceCollection : IItemCollection<IDataSource>
{
}
