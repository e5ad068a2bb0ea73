using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Common;

namespace Prisarix.RBim.RPlatform.Types.Architecture
{
    /// <summary>
    /// An architectural room.
    /// </summary>
    public interface IRoom : ISpatialElement, ITypedRevitElement
    {
    }
}
