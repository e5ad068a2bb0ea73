using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Коллекция объектов данных типизированного источника.
/// </summary>
public interface IDataObjectCollection : IItemCollection<IDataObject>
{
}
