using Prisarix.Studio.PropertyGrid;

namespace Prisarix.CAE.Module;

/// <summary>
/// Builds the tree of the property grid shown for several objects at once.
/// </summary>
public interface IMultiplePropertyPageTreeManager : IPropertyPageTreeManager
{
}
