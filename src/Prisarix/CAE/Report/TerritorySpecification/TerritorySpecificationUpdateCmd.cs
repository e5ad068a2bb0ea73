using System;
using System.Collections.Generic;
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.AreaDocuments;
using Prisarix.Data;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.UI;
using Prisarix.WireCommon.Reports;
using global::Studio.Kit.FormsToWpf;

namespace Prisarix.CAE.Report.TerritorySpecification;

/// <summary>
///     Общая команда автообновления отчётов со спецификацией в корневых документах: синхронизирует
///     дерево областей/контуров, выгружает дополнительные данные из БД и собирает области, контуры и
///     корневой документ спецификации.
/// </summary>
public abstract class TerritorySpecificationUpdateCmd : DocReportCommand<CAE.TerritorySpecification>
{
    private readonly ExtraDataCollector _extraDataCollector;
    private readonly IAcadNetFactory _netFactory;

    protected TerritorySpecificationUpdateCmd(ICaeApplication caeApplication,
        IMessageBox messageBoxOutput,
        IDocReportSettingsService docReportSettings,
        IDatabaseProxyComponent databaseProxyComponent,
        IAcadNetFactory netFactory) : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

        _netFactory = netFactory;
        _extraDataCollector = new ExtraDataCollector("SpecificationPattern",
            databaseProxyComponent, netFactory);
    }

    protected override bool OnlyForRootDocument => true;

    /// <summary>
    ///     Доинициализация экземпляра движка геометрии, созданного через
    ///     <c>IAcadNetFactory.NewNet()</c>, перед построением дерева областей/контуров.
    /// </summary>
    protected abstract void CustomInitNet(IAcadNet net);

    /// <summary>
    ///     Дополнительные (вне дерева областей/контуров) коллекторы объектов для корневого отчёта
    ///     спецификации. При нескольких коллекторах их результаты объединяются.
    /// </summary>
    protected abstract IReadOnlyList<IExtraObjectCollector> CreateExtraCollectors();

    /// <summary>
    ///     Активный <see cref="IDataSource" />, передаваемый в <see cref="ExtraDataCollector" />
    ///     для выгрузки дополнительных данных.
    /// </summary>
    protected abstract IDataSource GetActiveDataSource();

    /// <summary>
    ///     Стратегия раскладки записей из net по областям/контурам: какие объекты считать записями
    ///     дерева и как их привязывать к области (см. <see cref="ISpecAreaObjectExtractor" />).
    /// </summary>
    protected abstract ISpecAreaObjectExtractor CreateObjectExtractor();

    public override void DoImpl()
    {
        // Обновлять только корневые документы.
        if (!DocumentObject.IsRootDocument)
            return;

        // Without the Solution Explorer tree control the update does nothing at all.
        var tc = ((ICommandControl)CaeApplication.Studio.Bars["Solution Explorer"]).Control
            as Studio.Forms.TreeControl;
        if (tc == null)
            return;

        // The expand and selection state is saved before rebuilding documents and restored in
        // finally, so the tree comes back as it was even after an error.
        tc.SaveSelectedItemsExpandState();

        // Only missing-template and argument errors become a message box; any other exception
        // propagates after the tree state is restored.
        try
        {
            UpdateDocuments();
        }
        catch (FileNotFoundException ex)
        {
            // не нашёлся шаблон отчёта
            MessageBoxOutput.Show(ex.Message, PlatformLocalizationDictionary.ОБНОВЛЕНИЕ_ОТЧЕТА,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
        catch (ArgumentException ex)
        {
            MessageBoxOutput.Show(ex.Message, PlatformLocalizationDictionary.ОБНОВЛЕНИЕ_ОТЧЕТА,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
        finally
        {
            tc.LoadSelectedItemsExpandState();
        }
    }

    private void UpdateDocuments()
    {
        var net = _netFactory.NewNet();
        // The subclass must finish preparing the net before the area tree reads it.
        CustomInitNet(net);

        var areaTree = ReportAreaTreeBuilder.BuildFull<IDbSpecificationObject>(net);
        FillTree(areaTree, net);

        // Data from a previous run is cleared because the collector is held for the command's
        // lifetime.
        _extraDataCollector.ExtraData.Clear();
        var extraData = _extraDataCollector.AddExtraData(net, Document.Path, Document, GetActiveDataSource());
        var extraCollectors = CreateExtraCollectors();
        // With no collectors the factory receives null and the root report gets no collected
        // extras.
        IExtraObjectCollector? extraCollector = extraCollectors.Count > 0
            ? new CompositeExtraObjectCollector(extraCollectors)
            : null;

        var settings = new ReportAreaDocumentSettings<IDbSpecificationObject>(
            new SpecTableReportFactory(net,
                SpecTableReportSettings.FromRootReport(DocumentObject),
                extraCollector,
                extraData.SpecificationObjects),
            NodeOwnNaming.Instance,
            ReportAreaDocumentScope.AllNodes);

        var rootRecords = areaTree.CollectRootRecords(settings.RecordOrder);
        ReportAreaDocumentOrchestrator.Orchestrate(DocumentObject, areaTree, rootRecords, settings);
    }

    private void FillTree(ReportAreaTree<IDbSpecificationObject> areaTree, IAcadNet net)
    {
        var extractor = CreateObjectExtractor();
        var filtersInfo = DocumentObject.FiltersInfo;

        // Contours and non-owner nodes are skipped so each area contributes its records once,
        // through its main owner.
        foreach (var areaObject in net.GetNodes<IAreaObject>())
        {
            if (areaObject is IAreaContour)
                continue;

            if (areaObject.MainAcadNodeOwner != areaObject)
                continue;

            areaTree.AddRangeToNodeOrUnattached(areaObject, Extract(extractor, areaObject, filtersInfo));
        }
    }

    /// <summary>
    ///     Объекты спецификации <paramref name="areaObject"/> через переданный
    ///     <paramref name="extractor"/> с фильтром маркировки: маркируемые под фильтр маркировки
    ///     объекты отбрасываются до заполнения дерева областей/контуров (не-маркируемые объекты
    ///     отчёта проходят всегда).
    /// </summary>
    private static IEnumerable<IDbSpecificationObject> Extract(
        ISpecAreaObjectExtractor extractor,
        IAreaObject areaObject,
        IMarkersFiltersInfo filtersInfo)
    {
        foreach (var record in extractor.Extract(areaObject))
        {
            if (record is not IMarkableObject markableObject || filtersInfo.ShowObject(markableObject))
                yield return record;
        }
    }

    /// <summary>
    ///     Объединяет результаты нескольких <see cref="IExtraObjectCollector"/>-ов.
    /// </summary>
    private sealed class CompositeExtraObjectCollector(IReadOnlyList<IExtraObjectCollector> collectors)
        : IExtraObjectCollector
    {
        public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net,
            HashSet<IDbSpecificationObject> rootObjects,
            HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo)
        {
            var result = new HashSet<IDbSpecificationObject>();

            // Дочерние объекты (потомки) объектов входящих областей тоже должны фильтроваться
            // в collectors. Добавляем к rootObjects рекурсивно все дочерние объекты.
            var extendedObjects = CollectRecurseChildObjects(rootObjects, specFiltersInfo);

            foreach (var collector in collectors)
                result.UnionWith(collector.CollectObjects(net, extendedObjects, rootSpecObjects, specFiltersInfo));

            return result;
        }

        private HashSet<IDbSpecificationObject> CollectRecurseChildObjects(
            IReadOnlyCollection<IDbSpecificationObject> rootObjects, IMarkersFiltersInfo specFiltersInfo)
        {
            // Breadth-first walk; the set both collects results and stops revisiting, so shared
            // children or cycles are expanded only once.
            var ret = new HashSet<IDbSpecificationObject>(rootObjects);
            var queue = new Queue<IDbSpecificationObject>(rootObjects);

            while (queue.TryDequeue(out var obj))
            {
                var childReportObjects = obj?.GetChildReportObjects(specFiltersInfo);
                // A null child list, or a null object in the queue, throws here.
                Guard.ThrowIf.Variable.IsNull(childReportObjects);

                foreach (var child in childReportObjects)
                {
                    if (ret.Add(child))
                        queue.Enqueue(child);
                }
            }

            return ret;
        }
    }
}
