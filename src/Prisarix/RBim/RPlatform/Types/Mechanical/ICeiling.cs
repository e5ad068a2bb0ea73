using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// A ceiling element.
    /// </summary>
    public interface ICeiling : ITypedRevitElement
    {
    }
}
