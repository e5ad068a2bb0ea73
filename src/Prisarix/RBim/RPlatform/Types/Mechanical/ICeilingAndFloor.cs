using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// A ceiling or a floor element.
    /// </summary>
    public interface ICeilingAndFloor : ITypedRevitElement
    {
    }
}
