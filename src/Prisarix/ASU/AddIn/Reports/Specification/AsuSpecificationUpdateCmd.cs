/*
 * Builds the ASU specification. Data comes from the ASU database, and the builder receives a canal
 * collector and a gutter-post collector. Project equipment is added as groups, each with a cable
 * route length. CustomInitNet loads the net and keeps the routes counted over it, and
 * CollectEquipmentGroups looks lengths up in those routes. The net must therefore be initialised
 * before equipment is collected; otherwise every length is null.
 */
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ASU.AddIn.ProjectFiles;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.WireCommon.Reports;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.SCS;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Команда формирования спецификации АСУ: данные берутся из базы проекта АСУ,
/// помимо каналов (<see cref="SpecCanalCollector"/>) и стоек лотков
/// (<see cref="SpecGutterPostCollector"/>) в спецификацию попадает оборудование
/// проекта (<see cref="IProjectEquipment"/>) с длинами трасс кабелей.
/// </summary>
public sealed class AsuSpecificationUpdateCmd : SpecificationUpdateCmd<WireSpecificationFloor, PlanFloorContour>
{
    private readonly IDatabaseProxyComponent _databaseProxy;
    private readonly IProjectEquipment _projectEquipment;
    /// <summary>
    /// Counts cable routes over a loaded net; it is used only in CustomInitNet.
    /// </summary>
    private readonly Cables.IProjectCableCount _count;

    /// <summary>Длины трасс кабелей проекта, подсчитанные при <see cref="CustomInitNet"/>.</summary>
    private CableRoutes? _routes;

    public AsuSpecificationUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings, IDatabaseProxyComponent databaseProxyComponent, IAcadNetFactory netFactory,
        IProjectEquipment projectEquipment, Cables.IProjectCableCount count)
        : base(caeApplication, messageBoxOutput, docReportSettings, databaseProxyComponent, netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(messageBoxOutput);
        Guard.ThrowIf.Argument.IsNull(docReportSettings);
        Guard.ThrowIf.Argument.IsNull(databaseProxyComponent);
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(projectEquipment);
        Guard.ThrowIf.Argument.IsNull(count);

        _databaseProxy = databaseProxyComponent;
        _projectEquipment = projectEquipment;
        _count = count;
    }

    protected override CaeSpecificationBuilder<WireSpecificationFloor, PlanFloorContour> CreateBuilder()
    {
        // A new builder is made on each call, using the document's current specification filter
        // and filter info.
        var builder = new CaeSpecificationBuilder<WireSpecificationFloor, PlanFloorContour>(DocumentObject.SpecificationFilter, DocumentObject.FiltersInfo);
        builder.AddCollector(new SpecCanalCollector(false));
        builder.AddCollector(new SpecGutterPostCollector());

        return builder;
    }

    protected override Data.IDataSource GetActiveDataSource() => _databaseProxy.GetAsuDb();

    /// <summary>
    /// Загружает сеть и подсчитывает по ней трассы кабелей проекта
    /// (<see cref="Cables.IProjectCableCount"/>), длины которых попадают
    /// в спецификацию оборудования.
    /// </summary>
    protected override void CustomInitNet(IAcadNet acadNet)
    {
        Guard.ThrowIf.Argument.IsNull(acadNet);
        // Loading comes first so the route count works on the loaded net.
        acadNet.Load(false, null);

        // Only the Routes part of the count result is kept, and it replaces any routes stored by
        // an earlier run.
        _routes = _count.Count(acadNet).Routes;
    }

    /// <summary>
    /// Each equipment key is given its route length. Before CustomInitNet has run, _routes is null,
    /// so every length is null too.
    /// </summary>
    protected override ImmutableArray<SpecificationGroup> CollectEquipmentGroups() =>
        _projectEquipment.Collect(key => _routes?.LengthOf(key));
}
