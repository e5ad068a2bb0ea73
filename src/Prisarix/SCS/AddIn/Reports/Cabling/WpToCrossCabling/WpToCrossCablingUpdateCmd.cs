/*
 * Builds the workplace-to-cross cabling table. BuildReport loads and auto-traces a new net,
 * initializes Dijkstra, and takes the cross list from GetPhoneCrossWpList. Each cross is
 * auto-connected through the shell filler service, with false as the second argument, and is then
 * processed profile by profile. Every workplace port is routed from every valid joint and turned
 * into records by ProcessPort. Unlike the main-line table, CableNumber is not set here.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.Reports.Cabling;
using Prisarix.Studio.DocCore;
using Prisarix.SCS;
using Prisarix.SCS.AddIn.Reports.Cabling;

namespace Prisarix.SCS.AddIn.Reports.Cabling.WpToCrossCabling;

internal sealed class WpToCrossCablingUpdateCmd : DocReportCommand<Prisarix.SCS.Reports.Cabling.WpToCrossCabling>
{
    private readonly IScsAutoTracer _scsAutoTracer;
    private readonly ICableDictionaryReportService _cableDictionaryReportService;
    private readonly IScsShellFillerService _scsShellFillerService;
    private readonly ICablingDataUtils _cablingDataUtils;
    private readonly IAcadNetFactory _netFactory;

    public WpToCrossCablingUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
        IScsAutoTracer scsAutoTracer,
        ICableDictionaryReportService cableDictionaryReportService, IScsShellFillerService scsShellFillerService,
        ICablingDataUtils cablingDataUtils,
        IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        ThrowIf.Argument.IsNull(scsAutoTracer, nameof(scsAutoTracer));
        ThrowIf.Argument.IsNull(cableDictionaryReportService, nameof(cableDictionaryReportService));
        ThrowIf.Argument.IsNull(scsShellFillerService, nameof(scsShellFillerService));
        ThrowIf.Argument.IsNull(cablingDataUtils, nameof(cablingDataUtils));
        _scsAutoTracer = scsAutoTracer;
        _cableDictionaryReportService = cableDictionaryReportService;
        _scsShellFillerService = scsShellFillerService;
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
        var net = _netFactory.NewNet();
        net.Load();
        _scsAutoTracer.AutoTrace(net);
        net.DijkstraAlgorithm.Initialize();

        var crossList = _cableDictionaryReportService.GetPhoneCrossWpList(net);
        var result = new List<ScsTableCablingRecord>();
        foreach (var cross in crossList)
        {
            // AutoConnectCrossWp runs for each cross right before that cross is processed, not for
            // all crosses at the start.
            _scsShellFillerService.AutoConnectCrossWp(cross, false);
            ProcessCross(cross, result, net);
        }

        return result;
    }

    private void ProcessCross(ScsBaseCross cross, List<ScsTableCablingRecord> result, IAcadNet net)
    {
        // Every profile is cast to ScsPhoneProfile, so a profile of another type throws
        // InvalidCastException.
        foreach (ScsPhoneProfile phoneProfile in cross.ProfileList)
        {
            ProcessShellPanel(cross, phoneProfile, result, net);
        }
    }

    /// <summary>
    /// There is no early return on an empty port list, so Dijkstra still runs once per valid joint
    /// when no port uses the result. A port with no records under the floor contour is retried
    /// without the contour. The uncontoured result is then kept for the later ports of that joint.
    /// </summary>
    private void ProcessShellPanel(ScsBaseCross shell, ScsPhoneProfile phoneProfile, List<ScsTableCablingRecord> result,
        IAcadNet net)
    {
        var firstStagePorts = phoneProfile.GetWpPorts();
        // The contour is read once per cross here, not once per joint.
        var contour = shell.GetContour<ScsFloorContour>();
        foreach (var joint in _cablingDataUtils.GetValidJoint(net.DijkstraAlgorithm.Algorithm, shell))
        {
            var diJResult = net.DijkstraAlgorithm.DoDijkstra(joint, contour);
            foreach (var port in firstStagePorts)
            {
                //Формируем отчет без учета котуров 1 этажа 
                var records = _cablingDataUtils.ProcessPort(shell, net, port, diJResult);
                if (records.Count == 0 && contour is not null)
                {
                    //Формирование пустой записи с учетом контура 1-го этажа
                    diJResult = net.DijkstraAlgorithm.DoDijkstra(joint, null);
                    //Формируем запись о прокладке без учета контура 1 этажа
                    records = _cablingDataUtils.ProcessPort(shell, net, port, diJResult);
                }


                result.AddRange(records);
            }
        }
    }
}
