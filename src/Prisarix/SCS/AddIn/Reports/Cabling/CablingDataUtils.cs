/*
 * Turns a traced cable route between a shell and a port into cabling table rows.
 * CreatePortRecords, reached directly or through ProcessPort, takes the first valid joint of the
 * port's object that has a way in the Dijkstra result, lists that way's segments once each and
 * sums their lengths. It then calls ProcessCord once per cable copy. ProcessCord splits the port's
 * length over the segments by their share of the total and adds the extra lengths read from the
 * injected settings service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.SCS.Reports.Cabling;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn.Reports.Cabling
{
    [Component]
    public sealed class CablingDataUtils : ICablingDataUtils
    {
        /// <summary>
        /// Supplies the extra lengths that GetFirstRecord turns into the in-construct first entry
        /// and that GetLastRecord adds to the last segment.
        /// </summary>
        private readonly IScsValueSettingService _scsValueSettingService;

        public CablingDataUtils(IScsValueSettingService scsValueSettingService)
        {
            _scsValueSettingService = scsValueSettingService;
        }

        /// <summary>
        ///     Порядковый номер кабеля в таблице
        /// </summary>
        public int CableNumber { private get; set; }
        /// <summary>
        ///     Достает именно правильные джойнты
        /// </summary>
        public List<IJointObject> GetValidJoint(DijkstraAlgorithm algorithm, IAcadObject obj)
        {
            var result = new List<IJointObject>();
            // Keeps only the joint nodes of obj that the algorithm accepts, in node order; an
            // object with no such nodes gives an empty list.
            foreach (var joint in obj.Nodes.OfType<IJointObject>())
            {
                if (algorithm.IsJoint(joint))
                {
                    result.Add(joint);
                }
            }
            return result;
        }
        /// <summary>
        /// Обрабатывает полку
        /// </summary>
        /// <param name="shell">Полка</param>
        /// <param name="net">Сеть</param>
        /// <param name="port">Порт</param>
        public List<ScsTableCablingRecord> ProcessPort(IScsShell shell, IAcadNet net, ScsPort port, DijkstraResult dijRes)
        {
            var slaveObject = port.MainAcadNodeOwner;
            // The port's main owning node is the slave side, and the full cord mark becomes the
            // first row's segment number.
            return CreatePortRecords(port, net, slaveObject, dijRes, port.PortName, shell, port.CordMarkFull);
        }
        public List<ScsTableCablingRecord> CreatePortRecords(IScsPort port, IAcadNet net,
                                                             IAcadObject slaveObject, DijkstraResult dijRes,
                                                             string slaveName, IScsShell shell, string partNumber)
        {
            var resultTable = new List<ScsTableCablingRecord>();
            var way = new DijkstraShotestWay();
            var validJoints = GetValidJoint(net.DijkstraAlgorithm.Algorithm, slaveObject);
            // Stops at the first joint whose way exists, so joint order decides which route is
            // reported.
            foreach (var val in validJoints)
            {
                way = dijRes.GetWay(val);
                if (way.IsExist())
                {
                    break;
                }
            }
            // If no joint yields an existing way, the port gets no rows at all.
            if (!way.IsExist())
            {
                return resultTable;
            }
            //строим эстфетку
            var segDataList = ScsCablingRecordCreator.CollectSegmentData(GetTraceSegmentList(way));
            //определяем полную длину пятна
            var fullSegLength = GetFullSegLength(segDataList);
            // Each cord entry is repeated CabelCount times with a 1-based copy index; a count of 3
            // gives indexes 1, 2 and 3.
            foreach (var cabel in port.UsingCords)
            {
                for (var i = 0; i < cabel.CabelCount; i++)
                {
                    var res = ProcessCord(port, slaveName, shell, segDataList, cabel, fullSegLength,
										  partNumber, i + 1);
                    if (res.Count == 0)
                        continue;
                    resultTable.AddRange(res);
                    // Incremented only after rows were added, so copies that produced nothing do
                    // not advance the number.
                    CableNumber++;
                }
            }
            return resultTable;
        }
        private List<ITraceSegment> GetTraceSegmentList(DijkstraShotestWay way)
        {
            var segs = new List<ITraceSegment>();
            foreach (var item in way.bridges)
            {
                var segment = item.Segment as ITraceSegment;
                // Several bridges can lie on the same segment; Contains keeps each segment once,
                // in first-seen order.
                if (!segs.Contains(segment))
                    segs.Add(segment);
            }
            return segs;
        }

        private List<ScsTableCablingRecord> ProcessCord(IScsPort port, string slaveTitle,
                                                        IScsShell cross,
                                                        IReadOnlyList<ScsCablingRecord> dic,
                                                        CabelRecord cabelRecord, double fullSegLength,
                                                        string partNumber, int cableNumber)
        {
            var resultTable = new List<ScsTableCablingRecord>();
            // With no segment data there is nothing to split, so the cord yields no rows and
            // CreatePortRecords skips it.
            if (dic.Count == 0)
            {
                return resultTable;
            }
            var firstRecord = new ScsTableCablingRecord(cross.Label, slaveTitle) {SegmentNumber = partNumber};
            // Group ports are numbered by cord mark, with the copy index appended only when there
            // are several copies: mark A with CabelCount 2 gives A.1 and A.2, and with CabelCount
            // 1 it gives just A.
            if (port is ScsGroupPort)
                firstRecord.SegmentNumber = cabelRecord.UsingCordMark +
                                            (cabelRecord.CabelCount > 1 ? $".{cableNumber}" : string.Empty);
            resultTable.Add(firstRecord);

#region Заполнение длины и путей в трассе после настроек

            var firstValNullable = GetFirstRecord(cross, port);
            var lastValNullable = GetLastRecord(cross, port);
            var createFirst = true;
            // A shell-end extra length takes the first row as an in-construct entry, truncated to
            // a whole number, and pushes the first segment onto a row of its own.
            if (firstValNullable.HasValue)
            {
                firstRecord.Canal =
                    LocalizationManagerExtension.GetLocalizedString(ScsAddinLocalizationDictionary.УкладкаВКонструктиве);
                firstRecord.CanalLength = ((int)(firstValNullable.Value)).ToString();
                createFirst = false;
            }
            if (cabelRecord.UsingCord.IsValidDbRef())
            {
                var wire = cabelRecord.UsingCord as ScsCord;
                if (wire != null)
                {
                    firstRecord.Wire = wire.Db;
                }
            }
            // len is the length that gets split over the segments; the row's wire length is set
            // separately from the port's real cable length.
            var len = GetSpecLength(port);
            firstRecord.WireLength = port.RealCabelLengthInMeters;

#endregion
            for (var i = 0; i < dic.Count; i++)
            {
                var item = dic[i];
                var canal = item.CableName;
                // Segment share of len, scaled by 1/1000: segments of 3000 and 1000 with len 20000
                // give 15 and 5.
                var addVal = item.Length / fullSegLength * len;
                var addValMeters = addVal / 1000;
                // The port-end extra length is added to the last segment before rounding, so 5
                // plus 2 gives 7.
                if (i == dic.Count - 1 && lastValNullable.HasValue)
                {
                    addValMeters = addValMeters + lastValNullable.Value;
                }
                // Math.Round on a double rounds halves to even, so 2.5 becomes 2 and 3.5 becomes
                // 4.
                addValMeters = Math.Round(addValMeters);

                var canalVal = DoubleParser.ToString(addValMeters, null);
                // A positive share that rounds to zero, such as 0.4, is shown as 1, so a used
                // segment never reads as zero length.
                if (addValMeters.EqualsWithEpsilon(0) && addVal > 0)
                {
                    canalVal = 1.ToString();
                }
                // Without an in-construct entry, the first segment fills the first row instead of
                // getting its own row.
                if (i == 0 && createFirst)
                {
                    firstRecord.Canal = canal;
                    firstRecord.CanalLength = canalVal;
                    continue;
                }
                var record = new ScsTableCablingRecord {Canal = canal, CanalLength = canalVal};
                resultTable.Add(record);
            }
            return resultTable;
        }

        private double GetSpecLength(IScsPort port)
        {
            // The port's cable length minus its extra length, clamped at 0: 10 minus 12 gives 0,
            // and every segment share then becomes 0.
            var result = port.SafeCabelLength;
            result = result - port.GetExtraLength();
            if (result <= 0)
                return 0;
            return result;
        }

        private double? GetLastRecord(IScsShell cross, IScsPort port)
        {
            // Only an ScsPort gets a port-end addition, and only when AddLengthPort is non-zero;
            // any other port gives null.
            var panelPort = port as ScsPort;
            if (panelPort != null)
            {
                if (!_scsValueSettingService.AddLengthPort.EqualsWithEpsilon(0))
                    return _scsValueSettingService.AddLengthPort;
            }
            return null;
        }

        /// <summary>
        /// Picks the shell-end extra length by shell and port type. A distribution shell uses
        /// AddLengthPan for an ScsPort and AddLengthPtoP for an ScsGroupPort, and ScsPhoneCross
        /// uses AddLengthPtoP only for group ports, each only when non-zero. ScsPhoneCrossWp with
        /// an ScsPort returns AddLengthPan with no zero check.
        /// </summary>
        private double? GetFirstRecord(IScsShell cross, IScsPort port)
        {
            var panel = cross as ScsShellDistr;
            if (panel != null)
            {
                var panelPort = port as ScsPort;
                if (panelPort != null)
                {
                    if (!_scsValueSettingService.AddLengthPan.EqualsWithEpsilon(0))
                        return _scsValueSettingService.AddLengthPan;
                }
                else
                {
                    var groupPort = port as ScsGroupPort;
                    if (groupPort != null)
                    {
                        if (!_scsValueSettingService.AddLengthPtoP.EqualsWithEpsilon(0))
                            return _scsValueSettingService.AddLengthPtoP;
                    }
                }
                // A distribution shell returns here, so the phone cross checks below never run for
                // it.
                return null;
            }
            var cross1 = cross as ScsPhoneCross;
            if (cross1 != null)
            {
                var groupPort = port as ScsGroupPort;
                if (groupPort != null)
                {
                    if (!_scsValueSettingService.AddLengthPtoP.EqualsWithEpsilon(0))
                        return _scsValueSettingService.AddLengthPtoP;
                }
                return null;
            }
            if (cross is ScsPhoneCrossWp && port is ScsPort)
            {
                return _scsValueSettingService.AddLengthPan;
            }
            return null;
        }

        private double GetFullSegLength(IEnumerable<ScsCablingRecord> segDataList)
        {
            return segDataList.Sum(record => record.Length);
        }
    }
}
