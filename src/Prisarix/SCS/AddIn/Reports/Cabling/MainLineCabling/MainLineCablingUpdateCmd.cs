/*
 * Builds the main-line cabling table from a freshly traced net. BuildReport sets the cable number
 * on the shared cabling utilities, then loads and auto-traces a new net, initializes its Dijkstra
 * search, and gets the distribution shells and the crosses from the cable dictionary service.
 * Shells are processed before crosses, so shell records come first in the list. For every valid
 * joint of a shell or a cross, one Dijkstra result is computed, and CreatePortRecords turns each
 * first-stage port into records. DoImpl then builds the report from the whole list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.Reports.Cabling;
using Prisarix.Studio.DocCore;
using Prisarix.SCS;
using Prisarix.SCS.AddIn.Reports.Cabling;

namespace Prisarix.SCS.AddIn.Reports.Cabling.MainLineCabling;

internal sealed class MainLineCablingUpdateCmd : DocReportCommand<Prisarix.SCS.Reports.Cabling.MainLineCabling>
{
    private readonly IScsAutoTracer _scsAutoTracer;
    private readonly ICableDictionaryReportService _cableDictionaryReportService;
    private readonly ICablingDataUtils _cablingDataUtils;
    private readonly IAcadNetFactory _netFactory;

    public MainLineCablingUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IScsAutoTracer scsAutoTracer, ICableDictionaryReportService cableDictionaryReportService,
        ICablingDataUtils cablingDataUtils, IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));
        ThrowIf.Argument.IsNull(cableDictionaryReportService, nameof(cableDictionaryReportService));
        ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        ThrowIf.Argument.IsNull(cablingDataUtils, nameof(cablingDataUtils));
        _scsAutoTracer = scsAutoTracer;
        _cableDictionaryReportService = cableDictionaryReportService;
        _cablingDataUtils = cablingDataUtils;
        _netFactory = netFactory;
    }

    public override void DoImpl()
    {
        var report = BuildReport();
        var pattern = GetPattern();
        var docBuilder = new DocBuilder(null);
        DocumentObject.Report = docBuilder.BuildDocument(report, pattern, DocumentTypeName);
        DocumentObject.OnChange();
    }

    private List<ScsTableCablingRecord> BuildReport()
    {
        // CableNumber is set to 1 before any port records are created in this run.
        _cablingDataUtils.CableNumber = 1;
        var net = _netFactory.NewNet();
        net.Load();
        _scsAutoTracer.AutoTrace(net);
        // Initialize runs after tracing and before PrepareShells and every DoDijkstra call.
        net.DijkstraAlgorithm.Initialize();
        _cableDictionaryReportService.PrepareShells(net, out var crossList, out var shellDistrList);
        var result = new List<ScsTableCablingRecord>();
        foreach (var shell in shellDistrList)
        {
            ProcessShell(shell, result, net);
        }

        foreach (var cross in crossList)
        {
            ProcessCross(cross, result, net);
        }

        return result;
    }

    private void ProcessCross(ScsBaseCross cross, List<ScsTableCablingRecord> result, IAcadNet net)
    {
        // The foreach casts each profile to ScsPhoneProfile, so a profile of another type throws
        // InvalidCastException.
        foreach (ScsPhoneProfile panel in cross.ProfileList)
        {
            ProcessPanelToPhoneProfile(cross, panel, result, net);
        }
    }

    /// <summary>
    /// Ports are first routed with the cross's floor contour. When a port yields no records and a
    /// contour exists, the search is redone without the contour and the port is retried. That
    /// uncontoured result then replaces dijkstraResult for the remaining ports of the same joint.
    /// With no group ports, the method returns before any search.
    /// </summary>
    private void ProcessPanelToPhoneProfile(ScsBaseCross cross, ScsPhoneProfile panel, List<ScsTableCablingRecord> result,
        IAcadNet net)
    {
        var firstStagePorts = panel.GetGroupPortList();
        if (firstStagePorts.Count == 0)
        {
            return;
        }

        foreach (var joint in _cablingDataUtils.GetValidJoint(net.DijkstraAlgorithm.Algorithm, cross))
        {
            // The contour is read again for each joint, and a null contour skips the retry.
            var contour = cross.GetContour<ScsFloorContour>();
            var dijkstraResult = net.DijkstraAlgorithm.DoDijkstra(joint, contour);
            foreach (var port in firstStagePorts)
            {
                //Формируем отчет без учета котуров 1 этажа 
                var records = ProcessGroupPort(cross, net, port, dijkstraResult);

                if (records.Count == 0 && contour is not null)
                {
                    //Формирование пустой записи с учетом контура 1-го этажа
                    dijkstraResult = net.DijkstraAlgorithm.DoDijkstra(joint, null);
                    //Формируем запись о прокладке без учета контура 1 этажа
                    records = ProcessGroupPort(cross, net, port, dijkstraResult);
                }

                result.AddRange(records);
            }
        }
    }

    private List<ScsTableCablingRecord> ProcessGroupPort(IScsShell cross, IAcadNet net, IScsPort port,
        DijkstraResult diJResult)
    {
        // The node that owns the port serves as the floor node, and its TitleName as the panel
        // name. notToPort is always empty here.
        var floorNode = port.MainAcadNodeOwner;
        var panelName = floorNode.TitleName;
        var notToPort = string.Empty;
        return _cablingDataUtils.CreatePortRecords(port, net, floorNode, diJResult, panelName, cross, notToPort);
    }

    private void ProcessShell(IScsShellDistr shell, List<ScsTableCablingRecord> result, IAcadNet net)
    {
        var panelList = shell.PanelList;
        foreach (var switchPanel in panelList.OfType<ScsSwitchPanel>())
        {
            ProcessShellPanelToPanel(shell, switchPanel, result, net);
        }
    }


    /// <summary>
    /// Shell panels are routed with no contour, so there is no retry step. The ports are skipped
    /// entirely when the group list is empty.
    /// </summary>
    private void ProcessShellPanelToPanel(IScsShell shell, ScsSwitchPanel switchPanel,
        List<ScsTableCablingRecord> result, IAcadNet net)
    {
        var firstStagePorts = switchPanel.GroupPortList;
        if (firstStagePorts.Count == 0)
        {
            return;
        }

        foreach (var joint in _cablingDataUtils.GetValidJoint(net.DijkstraAlgorithm.Algorithm, shell))
        {
            var dijkstraResult = net.DijkstraAlgorithm.DoDijkstra(joint, null);
            foreach (var port in firstStagePorts)
            {
                //Формируем отчет без учета котуров 1 этажа 
                var records = ProcessGroupPort(shell, net, port, dijkstraResult);

                result.AddRange(records);
            }
        }
    }
}
