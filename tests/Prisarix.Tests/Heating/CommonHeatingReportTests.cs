using System.Globalization;
using System.Linq;
using System.Threading;
using Prisarix.Heating.AddIn.Report.CommonReport;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The rows of the common heating report of a calculated net, as its update command fills them: the net's data
    /// records (project, coolant, heat source, each pipe type, results) are flattened into group / parameter / value
    /// rows in that order, one row a captioned property, and a pipe type's row is captioned with its label.
    /// </summary>
    public sealed class CommonHeatingReportTests
    {
        [Fact]
        public void A_nets_records_become_rows_grouped_in_order_with_one_row_a_pipe_type()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var container = new CommonHeatingRecordContainer();
                container.ProjectRecord.Net = "Net 1";
                container.ProjectRecord.BuildingIndex = 2;
                container.HeatAgentRecord.Tp = 95;
                container.HeatAgentRecord.To = 70;
                container.HeatSourceRecord.Volume = 1.5;
                container.PipeTypeRecords.Add(new PipeTypeRecord { TypePipeLabel = "T1", TypePipe = "Steel 20x2.8" });
                container.PipeTypeRecords.Add(new PipeTypeRecord { TypePipeLabel = "T2", TypePipe = "Copper 15x1" });
                container.CalcDataRecord.FullPower = 12500;

                var rows = CommonHeatingReportRecordExtractor.GetReportRecords(container).Cast<CommonHeatingReportRecord>().ToList();

                // project 5, coolant 3, source 2, pipe types 1 each, results 5
                Assert.Equal(17, rows.Count);
                var groups = rows.Select(r => r.GroupName).Distinct().ToList();
                Assert.Equal(5, groups.Count);
                Assert.All(groups, g => Assert.False(string.IsNullOrEmpty(g)));
                Assert.Equal(new[] { 5, 3, 2, 2, 5 }, groups.Select(g => rows.Count(r => r.GroupName == g)));
                Assert.Contains(rows.Take(5), r => r.Value == "Net 1");
                Assert.Contains(rows.Take(5), r => r.Value == "2");
                Assert.Equal(new[] { "95", "70" }, rows.Skip(5).Take(2).Select(r => r.Value));
                var pipes = rows.Skip(10).Take(2).ToList();
                Assert.Equal(new[] { "Steel 20x2.8", "Copper 15x1" }, pipes.Select(r => r.Value));
                Assert.Contains("T1", pipes[0].Parameter);
                Assert.Contains("T2", pipes[1].Parameter);
                Assert.Contains(rows.Skip(12), r => r.Value == "12500");
                Assert.All(rows.Where(r => r.GroupName != groups[3]), r => Assert.False(string.IsNullOrEmpty(r.Parameter)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
