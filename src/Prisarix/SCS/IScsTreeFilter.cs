using Prisarix.ModuleBase;

namespace Prisarix.SCS;

/// <summary>
/// Фильтр дерева проекта СКС.
/// </summary>
public interface IScsTreeFilter : ICwComponent
{
}
