/*
 * Builds the numbered rows of the heating device node table from a report's first net. The table
 * is tied to the schema named HtDeviceNodeListReport.SoundTableSchemaName.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Heating.Nets.GUI;
using Prisarix.Heating.Reports;
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.Heating.AddIn.Report.HeatingDeviceNodes
{
    [DocSchema(HtDeviceNodeListReport.SoundTableSchemaName)]
    public class HtDeviceNodeListParams
    {
        List<IAcadDeviceHtNode> _nodes;


        public void Initialize(ReportDocument report)
        {
            // Reads only Nets[0], so the report must have at least one net. Virtual nodes are left
            // out.
            _nodes = report.Nets[0].InsideNetsDevices.OfType<IAcadDeviceHtNode>().Where(d => !d.IsVirtual).ToList();
            // Sorts by building, then by floor, then by node name.
            _nodes = _nodes.OrderBy(n => n.BuildingIndex).ThenBy(n => n.FloorNumber).ThenBy(n => n.HtDeviceNodeName).ToList();

            TableRecords = new Dictionary<object, int>();
            int counter = 0;
            foreach (IAcadDeviceHtNode node in _nodes)
            {
                HtDeviceNodeListRecord record = new HtDeviceNodeListRecord
                    {
                        BuildingIndex = node.BuildingIndex,
                        FloorNumber = node.FloorNumber,
                        HtDeviceNodeName = node.HtDeviceNodeName,
                        Count = node.DevicesCount
                    };
                // Each key is a new record object, and the value is its 1-based row number in
                // sorted order. For example, three nodes get the numbers 1, 2 and 3.
                TableRecords.Add(record, ++counter);
            }
        }

        //Для таблицы
        public Dictionary<object, int> TableRecords { get; set; }

        public void OnChanged(Report report, Dictionary<string, object> oldValues, ChangedReportsValues rvchanged)
        {
        }
    }
}
