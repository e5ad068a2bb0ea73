using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// Recognises ceilings and floors among elements and wraps them.
    /// </summary>
    public interface ICeilingAndFloorFactory : ITypedRevitElementFactory<ICeilingAndFloor>
    {
    }
}
