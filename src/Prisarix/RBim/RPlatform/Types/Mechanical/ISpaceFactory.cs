using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// Recognises spaces among elements and wraps them.
    /// </summary>
    public interface ISpaceFactory : ITypedRevitElementFactory<ISpace>
    {
    }
}
