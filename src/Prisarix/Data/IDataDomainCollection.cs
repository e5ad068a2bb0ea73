using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Коллекция доменов данных базы данных.
/// </summary>
public interface IDataDomainCollection : IItemCollection<IDataDomain>
{
}
