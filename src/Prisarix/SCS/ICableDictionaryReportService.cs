using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.SCS
{
    /// <summary>
    /// Shared steps of the cable dictionary and cabling reports: the phone crosses made for
    /// workplaces, two-digit port numbers, and the crosses and cabinets of a drawing made ready for
    /// the report.
    /// </summary>
    public interface ICableDictionaryReportService
    {
        List<ScsPhoneCrossWp> GetPhoneCrossWpList(IAcadNet net);

        string DoubleFormatPort(int portNum);

        void PrepareShells(IAcadNet net, out List<ScsPhoneCross> phCrosses, out List<ScsShellDistr> shells);
    }
}
