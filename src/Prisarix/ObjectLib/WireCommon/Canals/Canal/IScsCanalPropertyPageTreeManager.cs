using Prisarix.Studio.PropertyGrid;

namespace Prisarix.ObjectLib.WireCommon.Canals.Canal
{
    /// <summary>
    /// The tree manager of the canal property page: builds its tree and adds or removes the nodes of
    /// canals that are relinked while the page is open.
    /// </summary>
    public interface IScsCanalPropertyPageTreeManager : IPropertyPageTreeManager
    {
    }
}
