using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// Recognises ceilings among elements and wraps them.
    /// </summary>
    public interface ICeilingFactory : ITypedRevitElementFactory<ICeiling>
    {
    }
}
