/*
 * Contract for any source that yields common heating report records on request.
 */
using System.Collections.Generic;

namespace Prisarix.Heating.AddIn.Report.CommonReport;

public interface ICommonHeatingRecordContainer
{
    IEnumerable<ICommonHeatingRecord> GetRecords();
}
