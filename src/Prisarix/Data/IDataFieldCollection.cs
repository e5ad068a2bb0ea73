using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Коллекция полей типа данных.
/// </summary>
public interface IDataFieldCollection : IItemCollection<IDataField>
{
}
