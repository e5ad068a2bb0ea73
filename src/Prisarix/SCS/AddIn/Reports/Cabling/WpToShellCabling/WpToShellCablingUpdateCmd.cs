/*
 * Builds a cabling table that links the ports of switch panels in distribution shells to where
 * their cords lead in the traced network. A fresh network is loaded, auto-traced and prepared for
 * Dijkstra, then every distribution shell from the wire-to-shell dictionary helper is walked
 * through its switch panels and the shell's valid joints. For each joint, one shortest-path search
 * is run and the cabling utilities turn each panel port into table records. All records go into
 * one list in shell, panel, joint and port order, and that list is merged with the report pattern
 * into the stored document.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.AddIn.Reports.CableDictionary.WpToShellReport;
using Prisarix.SCS.Reports.Cabling;
using Prisarix.Studio.DocCore;
using Prisarix.SCS.AddIn.Reports.Cabling;

namespace Prisarix.SCS.AddIn.Reports.Cabling.WpToShellCabling
{
    /// <summary>
    /// Rebuilds the wire-to-shell cabling report from the traced network and stores the built
    /// document on the report object.
    /// </summary>
    internal sealed class WpToShellCablingUpdateCmd : DocReportCommand<SCS.Reports.Cabling.WpToShellCabling>
    {
        public WpToShellCablingUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IScsAutoTracer scsAutoTracer,
            ICablingDataUtils cablingDataUtils, IWoBankCollection bankCollectionService,
            IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            // Only the four services this command uses directly are checked here; the others are
            // passed to the base class.
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));
            Guard.ThrowIf.Argument.IsNull(cablingDataUtils, nameof(cablingDataUtils));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            _scsAutoTracer = scsAutoTracer;
            _cablingDataUtils = cablingDataUtils;
            _bankCollectionService = bankCollectionService;
            _netFactory = netFactory;
        }
        private readonly IScsAutoTracer _scsAutoTracer;
        private readonly ICablingDataUtils _cablingDataUtils;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly IAcadNetFactory _netFactory;
        public override void DoImpl()
        {
            var table = BuildReport();
            var pattern = GetPattern();
            var builder = new DocBuilder(null);
            // The freshly built document replaces whatever report the object held before.
            DocumentObject.Report = builder.BuildDocument(table, pattern, DocumentTypeName);
            // Raises the change notification after the report is replaced.
            DocumentObject.OnChange();
        }

        /// <summary>
        /// The network must be loaded, auto-traced and have Dijkstra initialized before the
        /// distribution shells are listed and routed.
        /// </summary>
        private List<ScsTableCablingRecord> BuildReport()
        {
            var net = _netFactory.NewNet();
            net.Load(false);
            _scsAutoTracer.AutoTrace(net);
            net.DijkstraAlgorithm.Initialize();
            // Reuses the shell list that the wire-to-shell dictionary command's helper builds from
            // the same loaded network.
            var listDistr = CabelDictWpToShellUpdateCmd.GetDistrList(net, _bankCollectionService);
            var pattern = new List<ScsTableCablingRecord>();
            foreach (var ls in listDistr)
            {
                // Every shell appends to the same list, so rows stay grouped by shell in the order
                // the helper returns them.
                ProcessShell(ls, pattern, net);
            }
            return pattern;
        }

        private void ProcessShell(
            ScsShellDistr shell, List<ScsTableCablingRecord> result, IAcadNet net)
        {
            //выбираем панели
            foreach (var sw in shell.PanelList.OfType<ScsSwitchPanel>())
            {
                // Only switch panels among the shell's panels produce rows; other panel types are
                // skipped.
                ProcessShellPanel(shell, sw, result, net);
            }
        }

        private void ProcessShellPanel(ScsShellDistr shell, ScsSwitchPanel switchPanel,
            List<ScsTableCablingRecord> result, IAcadNet net)
        {
            var ports = switchPanel.PortList;
            var contour = shell.GetContour<ScsFloorContour>();
            // Each valid joint gets its own pass over all the panel's ports. A shell with two
            // valid joints therefore processes every port twice, once per joint.
            var validJoints = _cablingDataUtils.GetValidJoint(net.DijkstraAlgorithm.Algorithm, shell);
            foreach (var joint in validJoints)
            {
                ProcessShellJoint(shell, result, net, joint, ports, contour);
            }
        }

        /// <summary>
        /// Runs Dijkstra from the shell joint, limited to the shell's floor contour. When a port
        /// gets no records, the search is rerun without a contour and that result is kept for the
        /// remaining ports.
        /// </summary>
        private void ProcessShellJoint(
            IScsShell shell, List<ScsTableCablingRecord> result, IAcadNet net, IDijkstraJoint joint,
            List<ScsPort> ports, IAreaContour contour)
        {
            // One search per joint is shared by all ports of the panel, unless a fallback replaces
            // it.
            var dijRes = net.DijkstraAlgorithm.DoDijkstra(joint, contour);
            foreach (var port in ports)
            {
                var createPortRecords = _cablingDataUtils.ProcessPort(shell, net, port, dijRes);
                if (createPortRecords.Count == 0)
                {
                    // If the unbounded search also finds no way, the empty list is still added, so
                    // that port has no rows.
                    dijRes = net.DijkstraAlgorithm.DoDijkstra(joint, null);
                    createPortRecords = _cablingDataUtils.ProcessPort(shell, net, port, dijRes);
                }
                result.AddRange(createPortRecords);
            }
        }
    }
}
