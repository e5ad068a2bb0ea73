/*
 * Supplies the OPS-specific parts of the territory specification update: net preparation, the
 * active data source, the area object extractor and the extra collectors. Net preparation loads
 * the net, then builds element groups on it, then auto-traces slots, in that order. The collector
 * list depends on a single flag that is true only when fire-proof tracing is enabled globally and
 * the document also asks for fire-proof objects. When the flag is set, fire-proof systems get a
 * collector of their own and are filtered out of the other lists.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.TerritorySpecification;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.OPS.AddIn.Reports.Specification;

public sealed class OpsTerritorySpecificationUpdateCommand : TerritorySpecificationUpdateCmd
{
    private readonly IElGroupBuilder _groupNetBuilderService;
    private readonly IAutoTraceService _autoTraceService;
    private readonly IOpsCordCalcService _opsCordCalcService;

    /// <inheritdoc />
    public OpsTerritorySpecificationUpdateCommand(ICaeApplication caeApplication,
        IMessageBox messageBoxOutput, IElGroupBuilder elGroupBuilder, IAutoTraceService autoTraceService,
        IDocReportSettingsService docReportSettings, IDatabaseProxyComponent databaseProxyComponent, 
        IAcadNetFactory netFactory, IOpsCordCalcService opsCordCalcService) 
        : base(caeApplication, messageBoxOutput, docReportSettings, databaseProxyComponent, netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(opsCordCalcService);
        Guard.ThrowIf.Argument.IsNull(elGroupBuilder);
        Guard.ThrowIf.Argument.IsNull(autoTraceService);

        _groupNetBuilderService = elGroupBuilder;
        _autoTraceService = autoTraceService;
        _opsCordCalcService = opsCordCalcService;
    }

    protected override void CustomInitNet(IAcadNet net)
    {
        // Group building and slot tracing both run on the net loaded here, after the load and in
        // this order.
        net.Load(false, null);
        _groupNetBuilderService.BuildNetGroups(net);
        _autoTraceService.AutoTraceSlots(net);
    }

    protected override Data.IDataSource GetActiveDataSource() =>
        Data.AddIn.GetActiveSource(typeof(Prisarix.OPS.Db.DbTables.DbAnnunciators.DbOpsFirePointSensor));

    protected override ISpecAreaObjectExtractor CreateObjectExtractor() => new WireCommon.Reports.WireSpecAreaObjectExtractor();

    protected override IReadOnlyList<IExtraObjectCollector> CreateExtraCollectors()
    {
        // Both conditions must hold; for example, trace mode on with the document flag off gives
        // false, and the collectors below are built without any fire-proof handling.
        var fireProofCableMode = BusBuilder.OpsBusBuilder.IsTraceFireProofMode &&
                                 DocumentObject.FireProofSpecObjectsMode;
        SCS.ISpecCanalCollectorFilter? filter = null;

        if (fireProofCableMode)
        {
            // In fire-proof mode the canal collector is given a filter built with isFireProof
            // false, while fire-proof systems are collected separately below.
            filter = new OpsSpecCanalCollectorFilter(isFireProof: false);
        }

        var collectors = new List<IExtraObjectCollector>
        {
            new OpsSpecCanalCollector(segregateByHeight: false, filter)
        };
        
        if (fireProofCableMode)
        {
            collectors.Add(new OpsSpecFireProofSystemCollector(segregateByHeight: false,
                 DocumentObject.FireProofSpecObjectsRoundPrecision));
        }

        // excludeFireProofCables follows the same flag, so fire-proof cables are dropped from the
        // cord list only when the fire-proof system collector is present.
        collectors.Add(new SpecCordCollector(_opsCordCalcService, excludeFireProofCables: fireProofCableMode));
        collectors.Add(new ObjectLib.WireCommon.Canals.Specification.SpecGutterPostCollector());

        return collectors;
    }
}
