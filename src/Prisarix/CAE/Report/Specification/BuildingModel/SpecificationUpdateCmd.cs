/*
 * Rebuilds a specification document and its child documents from the building model of a freshly
 * built net. DoImpl acts only on a root document. It clears collected extra data and closes and
 * removes the old children. When child reports are enabled, it creates and saves a child per
 * building with a child per floor under it, one for unknown-floor equipment if that has records,
 * and a tree of children for equipment groups. It then rebuilds the root report over all buildings
 * plus group objects. CreateCustomSpecReport follows the same path but only returns a report for a
 * given pattern.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Data;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using Prisarix.WireCommon.Reports;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Studio.Kit.FormsToWpf;
using IO = System.IO;

namespace Prisarix.CAE.Report.Specification.BuildingModel
{
    /// <summary>
    /// Реализация команды обновления спецификации.
    /// </summary>
    /// <typeparam name="TSpecificationFloorType">Тип этажа в модели здания.</typeparam>
    /// <typeparam name="TFloorType">Тип контура этажа в чертеже.</typeparam>
    public abstract class SpecificationUpdateCmd<TSpecificationFloorType, TFloorType> : DocReportCommand<CAE.Specification> 
        where TSpecificationFloorType : SpecificationFloor, new()
        where TFloorType : class, IBuildingModelFloorContour
    {
        #region Private Fields

        /// <summary>
        /// Shared across a whole run: DoImpl clears its ExtraData list, each child that is built
        /// and saved adds its entry, and group records are turned into spec objects through it.
        /// </summary>
        private readonly ExtraDataCollector _extraDataCollector;
        private readonly IAcadNetFactory _netFactory;
        /// <summary>
        /// Set by DoImpl before any child is built; reading RootSpecification before that throws.
        /// </summary>
        private CAE.Specification? _rootSpecification;
        /// <summary>
        /// Path of the root document. Its directory and extension are used to name every child
        /// file, so every child lands beside the root with the same extension.
        /// </summary>
        private string _specPath = string.Empty;
        #endregion

        #region Properties

        private CAE.Specification RootSpecification
        {
            get
            {
                Guard.ThrowIf.Variable.IsNull(_rootSpecification);
                return _rootSpecification!;
            }
        }

        protected override bool OnlyForRootDocument => true;

        #endregion

        #region .ctor

        /// <summary>
        /// Конструктор команды обновления спецификации.
        /// </summary>
        /// <param name="caeApplication">Ссылка на приложение.</param>
        /// <param name="messageBoxOutput">Вывод сообщений приложению.</param>
        protected SpecificationUpdateCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
            IDocReportSettingsService docReportSettings, IDatabaseProxyComponent databaseProxyComponent, IAcadNetFactory netFactory)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory);
            _netFactory = netFactory;
            // The collector is created once with the fixed schema name and lives as long as the
            // command.
            _extraDataCollector = new ExtraDataCollector("SpecificationPattern", databaseProxyComponent, netFactory);
        }

        #endregion

        #region Abstract methods

        /// <summary>
        /// Переопределить в потомке.
        /// Создать построитель спецификации.
        /// </summary>
        /// <returns>Построитель спецификации.</returns>
        protected abstract CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> CreateBuilder();

        /// <summary>
        /// Переопределить в потомке.
        /// </summary>
        /// <returns>Активный источник данных.</returns>
        protected abstract IDataSource GetActiveDataSource();

        /// <summary>
        /// Переопределить в потомке.
        /// </summary>
        /// <param name="acadNet">Nets.</param>
        protected abstract void CustomInitNet(IAcadNet acadNet);

        /// <summary>
        /// Default of no groups: no group children are created and no group objects are added to
        /// the root report.
        /// </summary>
        protected virtual ImmutableArray<SpecificationGroup> CollectEquipmentGroups()
        {
            return ImmutableArray<SpecificationGroup>.Empty;
        }

        #endregion
        #region Public methods

        /// <inheritdoc />
        public override void DoImpl()
        {
            // If the Solution Explorer bar does not hold a TreeControl, the command returns before
            // touching any state. Otherwise the tree's expand state is saved here and restored at
            // the end, around the replacement of the children.
            var treeControl = ((ICommandControl)CaeApplication.Studio.Bars["Solution Explorer"]).Control as TreeControl;
            if (treeControl == null)
            {
                return;
            }

            ((FormsToWpfTreeControl)treeControl).SaveSelectedItemsExpandState();
            // Clearing before the parent check means extra data from an earlier run is dropped
            // even when the command then returns without rebuilding.
            _extraDataCollector.ExtraData.Clear();

            // A document whose parent is another document is a child, and it is not rebuilt.
            if (DocumentObject.Document!.Parent is IDocument)
            {
                return;
            }

            // Both fields must be set before FillChildren, because file names are built from
            // _specPath and RootSpecification throws while _rootSpecification is null.
            _specPath = DocumentObject.Document!.Path;
            _rootSpecification = DocumentObject;

            try
            {
                FillChildren();
            }
            catch (FileNotFoundException ex)
            {
                // Only missing files and argument errors are caught and shown as an error box,
                // after which the tree state is still restored. Any other exception leaves the
                // method before the restore.
                MessageBoxOutput.Show(ex.Message, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (ArgumentException ex)
            {
                MessageBoxOutput.Show(ex.Message, PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            ((FormsToWpfTreeControl)treeControl).LoadSelectedItemsExpandState();
        }

        /// <summary>
        /// Создать спецификацию с указанным шаблоном.
        /// </summary>
        /// <param name="pattern">Xml шаблона.</param>
        /// <returns>Спецификация.</returns>
        public DocReport CreateCustomSpecReport(string? pattern)
        {
            // Builds a fresh net and builder. The unplaced list is the current document's extra
            // data followed by objects from all equipment groups. The report is returned without
            // being assigned to a document or saved, and the extra data is not added to the
            // collector's list.
            var net = GetNet();
            var specBuilder = InitSpecificationBuilder(net);
            var unknownObjects = _extraDataCollector.AddExtraData(
                    net,
                    DocumentObject.Document!.Path,
                    DocumentObject.Document,
                    GetActiveDataSource())
                .SpecificationObjects.Concat(CreateGroupObjects(net, CollectEquipmentGroups())).ToList();

            return specBuilder.BuildDocument(
                net, specBuilder.BuildingModel.SpecObjects,        
                unknownObjects,
                pattern,
                DocumentTypeName);
        }

        /// <summary>
        /// Обвновление дочерней части спецификации.
        /// </summary>
        private void FillChildren()
        {
            // The existing children are closed and then removed from the root, so the rebuild
            // starts from an empty child list.
            CloseAllDocument(DocumentObject.Document);
            RootSpecification.Document!.Children.Clear();

            CreateBuildingSpecifications();
        }

        /// <summary>
        /// Создать спецификацию для здания, суммирование по спецификациям для комнат и эатажей.
        /// </summary>
        private void CreateBuildingSpecifications()
        {
            // One net and one builder serve every document of this run, so every child and the
            // root are built from the same building model.
            var net = GetNet();
            var specBuilder = InitSpecificationBuilder(net);
            var groups = CollectEquipmentGroups();

            // Without child reports, only the root report is rebuilt, although groups are still
            // collected for its unplaced objects.
            if (CAE.Specification.HasChildReports)
            {
                var type = CaeApplication.Studio.DocTypes![typeof(CAE.Specification)];

                CreateSpecificationForEachBuilding(net, type, specBuilder);
                // File names are computed once for the whole group tree. Nested groups are looked
                // up in the same map by the recursive CreateGroupSpecifications.
                var fileNames = SpecificationFileNames.OfTree(groups, group => group.Name, group => group.Groups);
                // Group children hang directly under the root document, beside the building
                // children.
                CreateGroupSpecifications(
                    net,
                    type,
                    specBuilder,
                    RootSpecification.Document!,
                    groups,
                    fileNames);
            }

            // Runs in both branches, so the root report always includes group objects as unplaced
            // equipment.
            CreateSpecationForAllBuildings(net, specBuilder, CreateGroupObjects(net, groups));
        }

        private IReadOnlyList<IDbSpecificationObject> CreateGroupObjects(IAcadNet net,
            ImmutableArray<SpecificationGroup> groups)
        {
            // The records of every top-level group are flattened through AllRecords and turned
            // into spec objects in a single call.
            IEnumerable<CatalogRecordCount> allRecords = groups.SelectMany(group => group.AllRecords());
            return _extraDataCollector.CreateSpecificationObjects(net, allRecords);
        }

        private IAcadNet GetNet()
        {
            var net = _netFactory.NewNet();

            CustomInitNet(net);
            // Objects are attached to contours only after the subclass has filled the net.
            net.ModelAreaData.AttachObjectsToContours();

            return net;
        }

        /// <summary>
        /// Инициализировать построитель спецификации.
        /// </summary>
        /// <param name="net">Сеть.</param>
        /// <returns>Построитель спецификации.</returns>
        private CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> InitSpecificationBuilder(IAcadNet net)
        {
            var specBuilder = CreateBuilder();
            specBuilder.InitBuildingModel(net);
            return specBuilder;
        }

        /// <summary>
        /// Создать спецификацию по всем зданиям.
        /// </summary>
        /// <param name="net">Сеть.</param>
        /// <param name="specBuilder">Построитель спецификации,</param>
        private void CreateSpecationForAllBuildings(IAcadNet net,
            CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> specBuilder,
            IReadOnlyList<IDbSpecificationObject> unplaced)
        {
            // Overload that targets the root specification itself.
            CreateSpecationForAllBuildings(net, specBuilder, RootSpecification, unplaced);
        }

        /// <summary>
        /// Создать спецификацию по всем зданиям.
        /// </summary>
        /// <param name="net">Сеть.</param>
        /// <param name="specBuilder">Построитель спецификации.</param>
        /// <param name="specification">Спецификация по всем зданиям.</param>
        private void CreateSpecationForAllBuildings(IAcadNet net,
            CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> specBuilder, ReportDocument specification,
            IReadOnlyList<IDbSpecificationObject> unplaced)
        {
            // The old report is cleared before the extra data is collected and the new report is
            // built.
            specification.Report = null;
            // The unknown objects are this document's extra data followed by the unplaced group
            // objects.
            var unknownObjects = _extraDataCollector
                .AddExtraData(
                    net, 
                    specification.Document!.Path, 
                    specification.Document, 
                    GetActiveDataSource()).SpecificationObjects.Concat(unplaced)
                .ToList();

            // The root report covers the spec objects of the whole building model, not just one
            // building.
            specification.Report = specBuilder.BuildDocument(
                net,
                specBuilder.BuildingModel.SpecObjects,
                    unknownObjects,
                GetPattern(),
                DocumentTypeName);

            // Unlike the children, the root is only marked as changed here and is not saved to a
            // file.
            specification.OnChange();
        }

        /// <summary>
        /// Создать спецификацию для каждого здания.
        /// </summary>
        /// <param name="net">Сеть.</param>
        /// <param name="specBuilder">Построитель спецификации.</param>
        private void CreateSpecificationForEachBuilding(IAcadNet net, IDocumentType type,
            CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> specBuilder)
        {
            // For each building, the child document is created and its floor children are filled
            // first, and only then is the building's own report built.
            foreach (var building in specBuilder.BuildingModel.Buildings.Values)
            {
                // The localized format gets the root's directory, the building id and the root's
                // extension, which gives each building file a distinct name per id.
                var specFile = string.Format(CaeProjectLocalizationDictionary._0__СпецификацияПоЗданию_1__2_.GetLocalizedString(), 
                    Path.GetDirectoryName(_specPath),
                    building.BuildingId, 
                    Path.GetExtension(_specPath));

                var buildingDoc = CreateChild(type, RootSpecification.Document!, RootSpecification.ConfigItem);
                CreateFloorSpecifications(net, type, specBuilder, building, buildingDoc);

                // If the new document does not hold a Specification, the building gets no report
                // and is not saved, but its floor children already exist.
                if (((IObjectProvider<object>) buildingDoc).Object is not CAE.Specification specification)
                {
                    continue;
                }

                var extraData =
                    _extraDataCollector.AddExtraData(net, specFile, buildingDoc, GetActiveDataSource());

                specification.Report = specBuilder.BuildDocument(
                    net,
                    building.SpecObjects,
                    extraData.SpecificationObjects,
                    GetPattern(), 
                    DocumentTypeName);

                specification.OnChange();
                buildingDoc.SaveAs(specFile);
                buildingDoc.Text = Path.GetFileNameWithoutExtension(specFile);
                // Extra data is stored only for documents that were built and saved.
                _extraDataCollector.ExtraData.Add(extraData);
            }

            // Unknown-floor equipment is reported from the unknown floor's spec objects alone,
            // with an empty unknown-object list.
            var unknownFile = string.Format(CaeProjectLocalizationDictionary._0__НеподключенноеОборудование_1_.GetLocalizedString(), Path.GetDirectoryName(
                DocumentObject.Document!.Path), Path.GetExtension(_specPath));

            var docReport = specBuilder.BuildDocument(net, 
                specBuilder.BuildingModel.UnknownFloor.SpecObjects, 
                new List<IDbSpecificationObject>(), 
                GetPattern(), DocumentTypeName);

            // The child is created only when that report has records, so an empty unknown floor
            // adds no document.
            if (docReport != null && docReport.DocRecords.Count != 0)
            {
                // This child hangs under the current document, the same one as RootSpecification
                // at this point, and it gets no extra data entry.
                var unknownDoc = CreateChild(type, DocumentObject.Document!, RootSpecification.ConfigItem);
                
                if (((IObjectProvider<object>)unknownDoc).Object is not CAE.Specification unknownSpec)
                {
                    // Here a document without a Specification is an error, unlike the per-building
                    // loop, which just skips it.
                    throw new Exception("specification == null");
                }
                
                unknownSpec.Report = docReport;
                unknownSpec.OnChange();
                unknownDoc.SaveAs(unknownFile);
                unknownDoc.Text = Path.GetFileNameWithoutExtension(unknownFile);
            }
        }

        private void CreateGroupSpecifications(IAcadNet net, IDocumentType type,
          CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> specBuilder, IDocument parent,
          ImmutableArray<SpecificationGroup> groups, ConstantDictionary<SpecificationGroup, string> fileNames)
        {
            // Depth first: each group's document is created, its nested groups are built under it,
            // and then its own report is built.
            foreach (var group in groups)
            {
                // The map from OfTree must hold every group reached here, nested ones included, or
                // the indexer fails.
                var specFile = SpecificationFileNames.PathOf(_specPath, fileNames[group]);
                var groupDoc = CreateChild(type, parent, RootSpecification.ConfigItem);
                CreateGroupSpecifications(net, type, specBuilder, groupDoc, group.Groups, fileNames);

                // A group document without a Specification is skipped, but its nested group
                // children have already been created.
                if (((IObjectProvider<object>)groupDoc).Object is not CAE.Specification groupSpecification)
                {
                    continue;
                }

                var extraData = _extraDataCollector.AddExtraData(net, specFile, groupDoc, GetActiveDataSource());
                // A group report has no placed objects: the group's records turned into spec
                // objects, followed by its extra data, all go in as unknown objects.
                var records = new List<IDbSpecificationObject>(
                    _extraDataCollector
                        .CreateSpecificationObjects(net, group.AllRecords())
                        .Concat(extraData.SpecificationObjects));

                groupSpecification.Report = specBuilder.BuildDocument(
                    net,
                    new List<IDbSpecificationObject>(),
                    records,
                    GetPattern(),
                    DocumentTypeName);

                groupSpecification.OnChange();
                groupDoc.SaveAs(specFile);
                groupDoc.Text = Path.GetFileNameWithoutExtension(specFile);
                _extraDataCollector.ExtraData.Add(extraData);
            }
        }

        /// <summary>
        /// Создать спецификацию для всех этажей.
        /// </summary>
        /// <param name="net">Сеть.</param>
        /// <param name="type">Тип документа.</param>
        /// <param name="specBuilder">Построитель спецификации.</param>
        /// <param name="building">Здание.</param>
        /// <param name="root">Документ-родитель.</param>
        private void CreateFloorSpecifications(IAcadNet net, IDocumentType type,
            CaeSpecificationBuilder<TSpecificationFloorType, TFloorType> specBuilder,
            SpecificationBuilding<TSpecificationFloorType> building, IDocument root)
        {
            // Floor children are created under the building document passed in as root.
            foreach (var floor in building.FloorList.Values)
            {
                // The file name combines the root's directory, the floor's building id and floor
                // name, and the root's extension.
                var specFile = string.Format(CaeProjectLocalizationDictionary._0__Здание_1_Этаж_2__3_.GetLocalizedString(),
                    Path.GetDirectoryName(_specPath),
                    floor.BuildingId, floor.FloorName, Path.GetExtension(_specPath));

                var floorDoc = CreateChild(type, root, RootSpecification.ConfigItem);

                // A floor document without a Specification is skipped and not saved.
                if (((IObjectProvider<object>)floorDoc).Object is not CAE.Specification floorSpecification)
                {
                    continue;
                }

                var extraData = _extraDataCollector.AddExtraData(net, specFile, floorDoc, GetActiveDataSource());

                floorSpecification.Report = specBuilder.BuildDocument(
                    net,
                    floor.SpecObjects,
                    extraData.SpecificationObjects,
                    GetPattern(),
                    DocumentTypeName);

                floorSpecification.OnChange();
                floorDoc.SaveAs(specFile);
                floorDoc.Text = Path.GetFileNameWithoutExtension(specFile);
                // Stored only after the floor file has been saved.
                _extraDataCollector.ExtraData.Add(extraData);
            }
        }

        #endregion
   }
}
