using Prisarix.Acad.Ifaces;

namespace Prisarix.Acad
{
    /// <summary>
    /// Stands for a drawn object whose data names a type this program does not know: it keeps the
    /// object in the net as a plain node, with none of the unknown type's properties.
    /// </summary>
    internal sealed class AcadNodeMock : AcadNode, IAcadObjectMock
    {
        public AcadNodeMock(IAcadNet net) : base(net)
        {
        }
    }
}
