/*
 * Holds one project, heat agent, heat source and calculation data record plus any number of pipe
 * type records, and hands them out as one ordered sequence.
 */
using System.Collections.Generic;

namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    public sealed class CommonHeatingRecordContainer : ICommonHeatingRecordContainer
    {
        internal readonly ProjectRecord ProjectRecord = new ProjectRecord();
        internal readonly HeatAgentRecord HeatAgentRecord = new HeatAgentRecord();
        internal readonly HeatSourceRecord HeatSourceRecord = new HeatSourceRecord();
        internal readonly List<PipeTypeRecord> PipeTypeRecords = new List<PipeTypeRecord>();
        internal readonly CalcDataRecord CalcDataRecord = new CalcDataRecord();

        public IEnumerable<ICommonHeatingRecord> GetRecords()
        {
            // The order is fixed: project, heat agent, heat source, then every pipe type record in
            // list order, and the calculation data record last. A new list is built on each call.
            var result = new List<ICommonHeatingRecord>() { ProjectRecord, HeatAgentRecord, HeatSourceRecord };
            result.AddRange(PipeTypeRecords);
            result.Add(CalcDataRecord);
            return result;
        }
    }
}
