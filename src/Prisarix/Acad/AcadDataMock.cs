/*
 * AcadData flagged by IAcadObjectMock, with nothing added beyond the constructor.
 */
using Prisarix.Acad.Ifaces;

namespace Prisarix.Acad
{
    internal sealed class AcadDataMock: AcadData, IAcadObjectMock
    {
        public AcadDataMock(IAcadNet net) : base(net)
        {
        }
    }
}
