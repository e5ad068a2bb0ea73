/*
 * Builds a three-dimensional building model in a new CAD drawing from the plan objects of a loaded
 * net, and runs the wizard that shows buildings, floors and room contours as a tree.
 * CreateBuildings groups floor markers and model-object providers into BuildingModel entries keyed
 * by the BuildingIndex of their floor contour. Generate and GenerateModelForNet pick a building
 * and floors, and GenerateModelForBuilding opens a new drawing, places each generated object by
 * floor marker, height and the building's transform matrix, then joins objects through link
 * symbols. ShowBuildingModelWizard loops over reload, tree rebuild, dialog and ProcessResult,
 * keeping the wizard in _wizardInner only while that loop runs, so context menu commands can reach
 * it. Each build path ends in AfterGenerateActions, which sets layer visibility, view, visual
 * style and zoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;
using Prisarix.CAE.CadCommand.Commands;
using Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.CAE.CadContextMenu.ImportRoomsCommand;
using Prisarix.CAE.GUI;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.CAE.Module.BuildingModel.GUI;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;
using Prisarix.CAE.Module.BuildingModel.TerritoryServices.ViewModels;
using Prisarix.Extensions;
using Prisarix.Kit.ContextMenu;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Module;
using Prisarix.Settings;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using MessageBox = System.Windows.MessageBox;
using DialogResult = System.Windows.Forms.DialogResult;
using ModelObjectsDwgViewsCreators = Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.Localization;
using ApplicationTypeEnum = Prisarix.Studio.ApplicationTypeEnum;

namespace Prisarix.CAE.Module.BuildingModel
{
    /// <summary>
    /// Сервис построения трехмерной модели здания
    /// </summary>
    [Component]
    public sealed class BuildingModelService : IBuildingModelService, IBuildingModelDwgBuilder, IBuildingModelBuilder, IWizardExternalActionContext
    {
        #region fields

        /// <summary>
        /// Used at the end of every build for event checks and command end, and by LinkModelObjects
        /// to join a model object's connection point to a link symbol.
        /// </summary>
        private readonly IAcadWoLinker _acadServicesLinkService;
        private readonly ICwDatabaseInfo _cwDatabaseInfo;
        /// <summary>
        /// Supplies the symbol data for the link symbol that LinkModelObjects places at each link
        /// position.
        /// </summary>
        private readonly IWoUgoManager _woUgoManager;
        /// <summary>
        /// Queried per connection point in LinkModelObjects to see whether a node is already
        /// attached there before a link is made.
        /// </summary>
        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly IUgoTypes _ugoTypes;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IView3DService _view3DService;
        private readonly IAcadCmdService _acadArxService;
        private readonly ISettingsService _settingsService;
        private readonly IRoomNumeratorService _roomNumeratorService;
        private readonly IDialogStack _dialogStack;
        private readonly IAcadNetFactory _netFactory;
        private readonly ICwCadLayerManager _layerManager;
        private readonly ICwCadDocService _cwCadDocService;
        private readonly IAcadDBSetter _acadDBSetter;
        private readonly IEngProjectService _engProjectService;
        private readonly ICwCadDrawManager _cwCadDrawManager;
        private readonly ICadShowOnPlanService _cadShowOnPlanService;
        private readonly ModelObjectsDwgViewsCreators.IModelFittingDwgCreator _modelFittingDwgCreator;
        private readonly IImportFloorFromIfcContextMenuCommand _fromIfcFileCommand;
        private readonly IImportRoomsFromRevitContextMenuCommand _fromRevitFileCommand;
        private readonly IImportRoomsFromRevitPipeContextMenuCommand _fromRevitPipeCommand;
        private readonly IImportRoomsFromEvosContextMenuCommand _fromEvosCommand;
        /// <summary>
        /// Holds the stored transform matrices per building. SelectBuildingAndFloors loads it
        /// before choosing a matrix, and both selection forms receive it.
        /// </summary>
        private readonly IBuildingTransformationStorageService _buildingTransformationStorageService;
        /// <summary>
        /// Carries an ErrCode between context menu actions and the wizard loop. An OKCancel stored
        /// here ends the loop at the start of its next pass.
        /// </summary>
        private readonly IShowDialogResultHelper _showDialogResultHelper;
        private readonly ICae3dPreconditionCheckService _preconditionCheckService;
        /// <summary>
        /// Builds the object model subtree that BuildWizardModel appends after the buildings
        /// subtree on every wizard pass.
        /// </summary>
        private readonly ObjectModelTreeBuilder _objectModelTreeBuilder;
        /// <summary>
        /// Each contributor registers its own type handlers on the wizard's context menu manager
        /// after the built-in handlers are added, and receives this service as the context.
        /// </summary>
        private readonly IReadOnlyList<IModelWizardContextMenuContributor> _contextMenuContributors;
        private readonly IAreaHierarchyBuilder _areaHierarchyBuilder;
        private readonly IProgressShowerFactory _progressFactory;
        private readonly IAreaHierarchyTreeProjector _areaHierarchyTreeProjector;
        private readonly IAreaHierarchyDiagnosticsReporter _areaHierarchyDiagnosticsReporter;
        /// <summary>
        /// Each provider names a layer key. AfterGenerateActions looks the key up in the layer
        /// settings and hides the layer if it exists.
        /// </summary>
        private readonly IReadOnlyList<IBuildingModelHiddenLayerProvider> _hiddenLayerProviders;
        /// <summary>
        /// Providers supply the extra floor commands appended after the four import commands, and
        /// all of the building commands in the wizard's context menu.
        /// </summary>
        private readonly IReadOnlyList<IBuildingModelMenuProvider> _menuProviders;

        /// <summary>
        /// Backing field for ModelBuilder, created on first access and reused for the life of the
        /// service.
        /// </summary>
        private IBuildingModelBuilder _modelBuilder;
        /// <summary>
        /// Set and cleared only by Generate, and read through IsGenerating3DModelForNet.
        /// </summary>
        private bool _isGenerating3DModelForNet;
        /// <summary>
        /// Non-null only inside ShowBuildingModelWizard. Everything that reads Wizard depends on
        /// this field being set.
        /// </summary>
        private GUI.BuildingModelWizard? _wizardInner;
        /// <summary>
        /// Unlike _wizardInner this field is never cleared, so the last selected tree item is
        /// restored in the next wizard session as well as on the next pass of the same loop.
        /// </summary>
        private TreeItemSelection? _lastWizardSelection;

        /// <summary>
        /// Raised once per generated model object in the floor-based build, and in the hierarchy
        /// build only for objects that have a floor number.
        /// </summary>
        public event EventHandler<ModelObjectGeneratedEventArgs>? ModelObjectGenerated;

        /// <summary>
        /// With no subscribers the null-conditional call does nothing, so generation does not
        /// depend on anyone listening.
        /// </summary>
        private void OnModelObjectGenerated(ModelObjectGeneratedEventArgs e)
        {
            ModelObjectGenerated?.Invoke(this, e);
        }

        #endregion

        #region ctor

        /// <summary>
        /// Receives every collaborator by injection and keeps it in a read-only field. The service
        /// keeps no other state beyond the lazily created builder, sorter, the generation flag and
        /// the wizard fields.
        /// </summary>
        public BuildingModelService(
            IUgoTypes ugoTypes, 
            IWoObjectFactory woObjectFactory, 
            IView3DService view3DService,
            IAcadCmdService acadArxService, 
            ISettingsService settingsService, 
            IRoomNumeratorService roomNumeratorService, 
            IDialogStack dialogStack, 
            IAcadWoLinker acadServicesLinkService,
            ICwDatabaseInfo cwDatabaseInfo,
            IWoUgoManager woUgoManager, 
            IWoHLGraphIterator woHLGraphIterator,
            IAcadNetFactory netFactory,
            ICwCadLayerManager layerManager,
            ICwCadDocService cwCadDocService, 
            IAcadDBSetter acadDBSetter, 
            IEngProjectService engProjectService,
            ICwCadDrawManager cwCadDrawManager,
            ICadShowOnPlanService cadShowOnPlanService,
            ModelObjectsDwgViewsCreators.IModelFittingDwgCreator modelFittingDwgCreator, 
            IImportFloorFromIfcContextMenuCommand fromIfcFileCommand,
            IImportRoomsFromRevitContextMenuCommand fromRevitFileCommand, 
            IImportRoomsFromRevitPipeContextMenuCommand fromRevitPipeCommand, 
            IImportRoomsFromEvosContextMenuCommand fromEvosCommand,
            IBuildingTransformationStorageService buildingTransformationStorageService,
            IShowDialogResultHelper showDialogResultHelper, 
            IReadOnlyList<IBuildingModelMenuProvider> menuProviders,
            ICae3dPreconditionCheckService preconditionCheckService,
            ObjectModelTreeBuilder objectModelTreeBuilder,
            IReadOnlyList<IModelWizardContextMenuContributor> contextMenuContributors,
            IAreaHierarchyBuilder areaHierarchyBuilder,
            IAreaHierarchyTreeProjector areaHierarchyTreeProjector,
            IAreaHierarchyDiagnosticsReporter areaHierarchyDiagnosticsReporter,
            IReadOnlyList<IBuildingModelHiddenLayerProvider> hiddenLayerProviders,
            IProgressShowerFactory progressFactory)
        {
            // Each guard throws with the argument's name before any field is assigned, so a failed
            // construction never leaves a half-filled service.
            Guard.ThrowIf.Argument.IsNull(preconditionCheckService, nameof(preconditionCheckService));
            Guard.ThrowIf.Argument.IsNull(showDialogResultHelper, nameof(showDialogResultHelper));
            Guard.ThrowIf.Argument.IsNull(menuProviders, nameof(menuProviders));
            Guard.ThrowIf.Argument.IsNull(buildingTransformationStorageService, nameof(buildingTransformationStorageService));
            Guard.ThrowIf.Argument.IsNull(modelFittingDwgCreator, nameof(modelFittingDwgCreator));
            Guard.ThrowIf.Argument.IsNull(cwCadDocService, nameof(cwCadDocService));
            Guard.ThrowIf.Argument.IsNull(layerManager, nameof(layerManager));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(view3DService, nameof(view3DService));
            Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(settingsService, nameof(settingsService));
            Guard.ThrowIf.Argument.IsNull(roomNumeratorService, nameof(roomNumeratorService));
            Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
            Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
            Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, nameof(cwCadDrawManager));
            Guard.ThrowIf.Argument.IsNull(cadShowOnPlanService, nameof(cadShowOnPlanService));
            Guard.ThrowIf.Argument.IsNull(fromIfcFileCommand, nameof(fromIfcFileCommand));
            Guard.ThrowIf.Argument.IsNull(fromRevitFileCommand, nameof(fromRevitFileCommand));
            Guard.ThrowIf.Argument.IsNull(fromRevitPipeCommand, nameof(fromRevitPipeCommand));
            Guard.ThrowIf.Argument.IsNull(fromEvosCommand, nameof(fromEvosCommand));
            Guard.ThrowIf.Argument.IsNull(objectModelTreeBuilder, nameof(objectModelTreeBuilder));
            Guard.ThrowIf.Argument.IsNull(contextMenuContributors, nameof(contextMenuContributors));
            Guard.ThrowIf.Argument.IsNull(areaHierarchyBuilder, nameof(areaHierarchyBuilder));
            Guard.ThrowIf.Argument.IsNull(areaHierarchyTreeProjector, nameof(areaHierarchyTreeProjector));
            Guard.ThrowIf.Argument.IsNull(areaHierarchyDiagnosticsReporter, nameof(areaHierarchyDiagnosticsReporter));
            Guard.ThrowIf.Argument.IsNull(hiddenLayerProviders, nameof(hiddenLayerProviders));
            Guard.ThrowIf.Argument.IsNull(progressFactory, nameof(progressFactory));

            _ugoTypes = ugoTypes;
            _woObjectFactory = woObjectFactory;
            _view3DService = view3DService;
            _acadArxService = acadArxService;
            _settingsService = settingsService;
            _roomNumeratorService = roomNumeratorService;
            _dialogStack = dialogStack;
            _acadServicesLinkService = acadServicesLinkService;
            _cwDatabaseInfo = cwDatabaseInfo;
            _woUgoManager = woUgoManager;
            _woHLGraphIterator = woHLGraphIterator;
            _netFactory = netFactory;
            _layerManager = layerManager;
            _cwCadDocService = cwCadDocService;
            _acadDBSetter = acadDBSetter;
            _engProjectService = engProjectService;
            _cwCadDrawManager = cwCadDrawManager;
            _cadShowOnPlanService = cadShowOnPlanService;
            _modelFittingDwgCreator = modelFittingDwgCreator;
            _fromIfcFileCommand = fromIfcFileCommand;
            _fromRevitFileCommand = fromRevitFileCommand;
            _fromRevitPipeCommand = fromRevitPipeCommand;
            _fromEvosCommand = fromEvosCommand;
            _buildingTransformationStorageService = buildingTransformationStorageService;
            _showDialogResultHelper = showDialogResultHelper;
            _menuProviders = menuProviders;
            _preconditionCheckService = preconditionCheckService;
            _objectModelTreeBuilder = objectModelTreeBuilder;
            _contextMenuContributors = contextMenuContributors;
            _areaHierarchyBuilder = areaHierarchyBuilder;
            _areaHierarchyTreeProjector = areaHierarchyTreeProjector;
            _areaHierarchyDiagnosticsReporter = areaHierarchyDiagnosticsReporter;
            _hiddenLayerProviders = hiddenLayerProviders;
            _progressFactory = progressFactory;
        }

        #endregion

        #region not interface

        /// <summary>
        /// Read by AfterGenerateActions after every build. Left at its default of false, the room
        /// contour layer is hidden in the generated drawing.
        /// </summary>
        public bool RoomLayerVisibleIn3D { get; set; }

        /// <summary>
        /// The null-coalescing assignment creates the VirtualBuildingModelBuilder on first use, so
        /// LinksGenerator and GenerateBuildingModel share one builder instance.
        /// </summary>
        private IBuildingModelBuilder ModelBuilder => _modelBuilder ??= new VirtualBuildingModelBuilder();

        /// <summary>
        /// Because only Generate sets the flag, calls to GenerateModelForNet or
        /// GenerateModelForBuilding from other callers report false here while they run.
        /// </summary>
        public bool IsGenerating3DModelForNet()
        {
            return _isGenerating3DModelForNet;
        }

        #endregion

        #region implementation of IBuildingModelService

        /// <summary>
        /// Перестраивает 3д модель здания
        /// </summary>
        public void Generate()
        {
            // Load is called without a type filter, so the whole net is read here, unlike the
            // wizard, which loads only contours and floor markers.
            var net = _netFactory.NewNet();
            net.Load();
            // Broken symbol data stops the build and queues the repair command instead. The model
            // is rebuilt only on a later run.
            if (net.ModelErrors.GetErrors<UgoDataError>().Count > 0)
            {
                _acadArxService.SendStringToExecute($"{CadCommand.Commands.CommandNames.NetRepairCommand}\n");
                return;
            }
            // An empty list means no floor marker or model object lies inside a floor contour, so
            // no building could be formed.
            var buildings = CreateBuildings(net);
            if (buildings.Count == 0)
            {
                // An error box explains that floors or alignment markers are not defined, and
                // nothing is built.
                System.Windows.MessageBox.Show(CaeProjectLocalizationDictionary.ВПроектеНеОпределеныЭтажиИлиМаркерыСовмещения.GetLocalizedString(), CadToolwareLocalizationDictionary.Внимание.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                // The flag is set only around the build and is reset in the finally block, so
                // IsGenerating3DModelForNet is true only during this call, even if the build
                // throws.
                _isGenerating3DModelForNet = true;
                // Plant mode is true for the PlantCAD and SteelCAD application types and false for
                // any other type. The value travels inside BuildingModelContext to
                // GenerateModelObjects of each provider.
                var isPlant = ApplicationInformation.ApplicationType == ApplicationTypeEnum.PlantCAD ||
                              ApplicationInformation.ApplicationType == ApplicationTypeEnum.SteelCAD;
                // The call is not silent, so the user picks the building and floors. The building
                // it returns is not used here.
                GenerateModelForNet(net, buildings, new BuildingModelContext(isPlant));
            }
            finally
            {
                _isGenerating3DModelForNet = false;
            }
        }

        public IBuildingModelBuilding? GenerateModelForNet(
            IAcadNet net,
            List<BuildingModel> buildings,
            BuildingModelContext context, 
            bool isSilent = false)
        {
            // Both arguments are guarded before the precondition service sees the net.
            Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            // A failed precondition check ends the call with null before any selection dialog or
            // new drawing.
            if (!_preconditionCheckService.PreCheckNet(net))
            {
                return null;
            }

            // In silent mode the building with the lowest BuildingIndex is used with all of its
            // floors. Otherwise the user chooses, and a null result means the dialog was
            // cancelled.
            var selection = SelectBuildingAndFloors(buildings, isSilent);
            if (selection != null)
            {
                // Floors is materialised into a list here, because the selection only holds an
                // enumerable.
                GenerateModelForBuilding(selection.Building, selection.Floors.ToList(), context);
                return selection.Building;
            }

            return null;
        }

        /// <summary>
        /// Builds the given building with all of its floors. A null context falls back to
        /// BuildingModelContext.Default, and the result is false only when a floor lacks its
        /// marker.
        /// </summary>
        public bool GenerateModelForBuilding(IBuildingModelBuilding building, BuildingModelContext? context = null)
        {
            Guard.ThrowIf.Argument.IsNull(building, nameof(building));
            return GenerateModelForBuilding(building, building.Floors.ToList(), context ?? BuildingModelContext.Default);
        }

        private bool GenerateModelForBuilding(
            IBuildingModelBuilding building, 
            IList<IBuildingModelFloorWrapper> floors,
            BuildingModelContext context)
        {
            // Every floor of the building must have a marker, even floors that were not selected.
            // The check runs before a new drawing is opened, so a failure leaves no empty document
            // behind.
            if (!CheckFloorsWoMarkers(building))
            {
                return false;
            }

            // Each build opens a new document, and only then is a new net created, so the net
            // belongs to the new drawing.
            CreateNewDrawing();
            // The net is created after the new document, so every view created from it lands in
            // the new drawing.
            var net = _netFactory.NewNet();
            GenerateBuildingModel(net, building, floors, context);
            AfterGenerateActions();
            return true;
        }

        public void GenerateBuildingOnPlan(IBuildingModelBuilding buildingModel)
        {
            // Resets the fitting creator before any view is created, as GenerateBuildingModel and
            // GenerateHierarchy3DDwg also do.
            _modelFittingDwgCreator.ReinitializeFittingCreator();

            CreateNewDrawing();
            var net = _netFactory.NewNet();

            // The synchronous progress instance runs the lambda before Start returns, so
            // LinkModelObjects below runs only after every view has been generated.
            _progressFactory.CreateSynchronousInstance(new ProgressBarOptions {
                HeaderText = CaeProjectLocalizationDictionary.ПостроениеМодели.GetLocalizedString(), 
                ProgressMaximum = buildingModel.AllObjects.Count })
                .Start(state => 
                {
                    // Views are created against the new net. Objects whose view creator returns a
                    // non-dwg view are skipped, but they still count toward the progress bar.
                    foreach (var buildingModelObjectDwgView in from buildingModelObject in buildingModel.AllObjects
                             select buildingModelObject.ViewCreator.ProvideView(net, buildingModelObject) into buildingModelObjectDwgView 
                             select buildingModelObjectDwgView as IBuildingModelObjectDwgView)
                    {
                        buildingModelObjectDwgView?.GenerateView();
                        state.ProgressValue++;
                    }
                });

            // The building's stored Links are reused as they are, with no new link generation in
            // this path.
            LinkModelObjects(net, buildingModel.Links);
            AfterGenerateActions();
        }

        /// <summary>
        /// Replays model objects paired with their plan objects into a new drawing. Each object
        /// keeps the position it already has, with no move by floor marker and no building matrix
        /// applied.
        /// </summary>
        public void GenerateHierarchy3DDwg(IReadOnlyList<ModelObjectWithPlanObject> modelObjects)
        {
            Guard.ThrowIf.Argument.IsNull(modelObjects, nameof(modelObjects));

            _modelFittingDwgCreator.ReinitializeFittingCreator();
            // The model-object list serves twice: as the progress maximum and as the input for
            // computing links after the views exist.
            var buildingModelObjects = modelObjects.Select(x => x.ModelObject).ToList();

            CreateNewDrawing();
            var net = _netFactory.NewNet();

            _progressFactory.CreateSynchronousInstance(new ProgressBarOptions {
                    HeaderText = CaeProjectLocalizationDictionary.ПостроениеМодели.GetLocalizedString(), 
                    ProgressMaximum = buildingModelObjects.Count })
                .Start(state =>
                {
                    foreach (var modelObjectWithPlanObject in modelObjects)
                    {
                        var modelObject = modelObjectWithPlanObject.ModelObject;
                        // The floor number comes from the object's floor, and is null when the
                        // object has none, which suppresses the event for that object.
                        GenerateHierarchyModelObject(net, modelObjectWithPlanObject.PlanObject, modelObject, modelObject.Floor?.RoomFloor);
                        state.ProgressValue++;
                    }
                });
            
            // Links are computed from the model objects here, not taken from a building's stored
            // links.
            var linkPointModels = new VirtualBuildingModelConnector(_progressFactory).CreateLinks(buildingModelObjects);
            LinkModelObjects(net, linkPointModels);
            
            AfterGenerateActions();
        }

        /// <summary>
        /// Unlike GenerateModelElementForFloor, this neither moves nor transforms the object and
        /// does not add it to any building's AllObjects. The steps run in order: view, tooltip and
        /// note, save, event, then graphics.
        /// </summary>
        private void GenerateHierarchyModelObject(IAcadNet net, IAcadObject planObject, IBuildingModelObject? modelObject, int? floorNumber)
        {
            // The view creator is reached through modelObject without a null check on modelObject
            // itself.
            IBuildingModelObjectDwgView? buildingModelObjectDwgView = modelObject.ViewCreator?.ProvideView(net, modelObject)
                as IBuildingModelObjectDwgView;

            // Tooltip and note are copied only when the plan object is an AcadNode and a dwg view
            // exists. Other plan objects still get the event and the graphics.
            if (planObject is AcadNode acadObject && buildingModelObjectDwgView is not null)
            {
                buildingModelObjectDwgView.ToolTipString = acadObject.GetObjectTooltip(0);
                buildingModelObjectDwgView.NoteName = acadObject.TitleName;
                // SaveMe follows both assignments, so the tooltip and note name are set before it
                // is called.
                buildingModelObjectDwgView.SaveMe();
            }

            // The event fires only for objects that have a floor. GenerateView runs either way.
            if (floorNumber is not null)
            {
                OnModelObjectGenerated(new ModelObjectGeneratedEventArgs(planObject, buildingModelObjectDwgView, floorNumber.Value));
            }

            buildingModelObjectDwgView?.GenerateView();
        }

        /// <summary>
        /// Finishes every build path in a fixed order: layer visibility, view command, axonometric
        /// view flag, visual style, link service events, then zoom and window activation.
        /// </summary>
        private void AfterGenerateActions()
        {
            // The room contour layer is looked up by the settings key "RoomContour". If the
            // settings have no such layer, its visibility is left unchanged.
            var roomLayer = _settingsService.LayerSettings.GetLayer("RoomContour");
            if (roomLayer != null)
            {
                // The room contour layer follows RoomLayerVisibleIn3D. Layers from the hidden
                // layer providers are always hidden.
                _layerManager.SetLayerVisibility(roomLayer.LayerName, RoomLayerVisibleIn3D);
            }

            foreach (var hiddenLayerProvider in _hiddenLayerProviders)
            {
                // A provider whose key has no layer in the settings is skipped without error.
                var layer = _settingsService.LayerSettings.GetLayer(hiddenLayerProvider.LayerKey);
                if (layer != null)
                {
                    _layerManager.SetLayerVisibility(layer.LayerName, visMode: false);
                }
            }

            // делаем чтобы по команде Вид-ЗаливкаКонтуры даже в пустом проекте контур нормально отображался
            _acadArxService.SendStringToExecute("_-view\n_swiso\n");
            _view3DService.CurrentView = ViewsEnum.VIEW_AXON; // нужно для корректного знания, что 3д вид, чтобы при совмещении подкладывали помещение в поверхность пола вместо графического пола
            // The realistic visual style is applied to the current document, which at this point
            // is the drawing just created.
            _cwCadDocService.SetCurDocVisualStyle(CadVisualStyles.VSSBRealistic);

            // CheckEvents is called before CommandEnded, both after the view and style are set.
            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();

            // ZoomAll fits the whole new model in view, and the CAD window is activated last so
            // focus returns to the drawing after the progress dialogs.
            _cwCadDocService.ZoomAll();
            CadWindowHelper.ActivateCadWindow(_engProjectService);
        }

        /// <summary>
        /// Reading this property creates the model builder if it does not exist yet.
        /// </summary>
        public IBuildingModelLinksGenerator LinksGenerator => ModelBuilder.LinksGenerator;

        /// <summary>
        /// Returns null for an empty list or a cancelled dialog. With exactly one building no
        /// dialog is shown and that building is returned.
        /// </summary>
        public IBuildingModelBuilding? SelectBuilding(List<BuildingModel> buildings)
        {
            if (buildings.Count == 0)
            {
                return null;
            }

            var building = buildings.First();

            var dlgResult = true;
            // With only one building no dialog is shown, and it is returned directly.
            if (buildings.Count > 1)
            {
                var dlg = new BuildingSelectionForm(buildings, _buildingTransformationStorageService, false);
                // A null dialog result counts as cancel, through the false fallback.
                dlgResult = dlg.ShowDialogOnOwner(_dialogStack) ?? false;
                // SelectedBuilding is read even on cancel, but the check below discards it.
                building = (BuildingModel)dlg.SelectedBuilding;
            }

            if (!dlgResult)
            {
                return null;
            }

            return building;
        }

        /// <summary>
        /// Returns the building and floors to build, or null when the list is empty, the dialog is
        /// cancelled, or the dialog left no building or floors.
        /// </summary>
        public BuildingAndFloorsSelection? SelectBuildingAndFloors(ICollection<BuildingModel> buildings, bool isSilent = false)
        {
            if (buildings.Count == 0)
            {
                return null;
            }

            // Stored matrices are loaded before both the silent and the dialog paths, because each
            // reads them.
            _buildingTransformationStorageService.LoadData();

            if (isSilent)
            {
                // The building with the lowest BuildingIndex is taken. For example, indices 3, 1
                // and 2 select the building with index 1.
                var building = buildings.OrderBy(b => b.BuildingIndex).FirstOrDefault();
                if (building != null)
                {
                    var buildingMatrices = _buildingTransformationStorageService.GetBuildingMatrices(building);
                    // The matrix marked last used is preferred, then the first stored one. If
                    // there are none, the building keeps whatever matrix it already has.
                    var selectedMatrix = buildingMatrices.FirstOrDefault(m => m.LastUsed) 
                                         ?? (buildingMatrices.Count > 0 ? buildingMatrices[0] : null);
                    if (selectedMatrix != null)
                    {
                        building.SelectedTransformMatrix = selectedMatrix;
                    }
                    // Silent mode always returns every floor of the chosen building.
                    return new BuildingAndFloorsSelection(building, building.Floors);
                }
            }

            // The third argument differs from SelectBuilding, which passes false, while this
            // dialog returns both a building and a floor set.
            var dlg = new BuildingSelectionForm(buildings, _buildingTransformationStorageService, true);
            var dlgResult = dlg.ShowDialogOnOwner(_dialogStack) ?? false;
            var resultBuilding = dlg.SelectedBuilding;
            var floors = dlg.SelectedFloors;

            // Both a building and a floor set are required, even if the dialog returned OK.
            if ((resultBuilding == null) || (floors == null))
            {
                return null;
            }

            if (!dlgResult)
            {
                return null;
            }

            return new BuildingAndFloorsSelection(resultBuilding, floors);
        }

        /// <summary>
        /// Pairs a chosen building with its chosen floors. Floors holds the enumerable it was
        /// given, and callers turn it into a list when they need one.
        /// </summary>
        public sealed class BuildingAndFloorsSelection
        {
            public BuildingAndFloorsSelection(IBuildingModelBuilding building, IEnumerable<IBuildingModelFloorWrapper> floors)
            {
                Building = building;
                Floors = floors;
            }

            public IBuildingModelBuilding Building { get; }

            public IEnumerable<IBuildingModelFloorWrapper> Floors { get; }
        }

        /// <summary>
        /// BuildWizardModel and ShowWizard read this property too, so they work only after
        /// ShowBuildingModelWizard has assigned _wizardInner.
        /// </summary>
        private GUI.BuildingModelWizard Wizard => _wizardInner ?? throw new NullReferenceException();

        public void ShowBuildingModelWizard()
        {
            try
            {
                // One net serves the whole wizard session and is reloaded at the start of every
                // pass, so changes made by external actions appear in the next tree.
                var net = _netFactory.NewNet();

                // The wizard and its context menu manager are created once per session and reused
                // on every pass of the loop.
                _wizardInner = new GUI.BuildingModelWizard(_acadDBSetter, _engProjectService, _cwCadDrawManager)
                {
                    ContextMenuManager = CreateWizardContextMenuManager()
                };

                // The loop first consumes a pending OKCancel left by an external action: it resets
                // the result to OK and ends the wizard. Otherwise it reloads only contours and
                // floor markers and reopens the wizard, until ProcessResult returns false.
                do
                {
                    if (_showDialogResultHelper.GetDialogResult() == ErrCode.OKCancel)
                    {
                        _showDialogResultHelper.SetDialogResult(ErrCode.OK);
                        break;
                    }

                    // The type filter restricts loading to area contours and floor markers.
                    net.Load(TypeFilter);

                    var model = BuildWizardModel(net);
                    // A null model means the area hierarchy has errors. Returning here skips
                    // saving the modified objects, while the finally block still clears the
                    // wizard.
                    if (model == null)
                    {
                        return;
                    }

                    ShowWizard(model);

                } while (ProcessResult(Wizard.DlgResult, Wizard.SelectedContour, net));

                // Modified objects are saved only when the loop ends through ProcessResult or the
                // OKCancel break. An exception skips this and goes straight to the finally block.
                net.ModelObjects.SaveMeModifiedObjects();
            }
            finally
            {
                // Wizard throws when _wizardInner is null, so menu commands may run only while the
                // wizard is open.
                _wizardInner = null;
            }
        }

        /// <summary>
        /// Maps each tree item type to the function that builds its commands. The four area
        /// hierarchy view model types share one handler, and external contributors add their
        /// handlers after the built-in ones.
        /// </summary>
        private ContextMenuManagerByType CreateWizardContextMenuManager()
        {
            var manager = new ContextMenuManagerByType()
                .WithTypeHandler<BuildingModelContourWrapper>(RoomCommands)
                .WithTypeHandler<BuildingModelFloorWrapper>(FloorCommands)
                .WithTypeHandler<AreaHierarchyContourViewModel>(AreaHierarchyContourCommands)
                .WithTypeHandler<AreaHierarchySingleContourTerritoryViewModel>(AreaHierarchyContourCommands)
                .WithTypeHandler<AreaHierarchySingleContourZoneViewModel>(AreaHierarchyContourCommands)
                .WithTypeHandler<AreaHierarchySingleContourBuildingViewModel>(AreaHierarchyContourCommands)
                .WithTypeHandler<BuildingModel>(BuildingModelCommands);

            foreach (var contributor in _contextMenuContributors)
            {
                contributor.Register(manager, this);
            }

            return manager;
        }

        /// <summary>
        /// Builds the tree shown by the wizard: a buildings subtree from floor contours and room
        /// contours, merged with the area hierarchy projection, followed by the object model
        /// subtree. Returns null when the hierarchy has errors.
        /// </summary>
        private ProjectModel? BuildWizardModel(IAcadNet net)
        {
            var projectModel = new ProjectModel();

            // The light model is built from floor contours and room contours only, so it does not
            // need floor markers or model objects.
            var lightBuildingsModel = GenerateLightBuildingsModel(net);
            var warnings = new List<OperationOutputEntry>();
            var areaHierarchyModel = _areaHierarchyBuilder.Build(net, warnings);
            // Diagnostics are shown before the error test, so the user sees the messages even when
            // the wizard then does not open.
            _areaHierarchyDiagnosticsReporter.ShowHierarchyBuilt(warnings);

            // Errors in the area hierarchy block the wizard. Warnings of other levels are only
            // reported.
            var hasInvalidBuildings = warnings.Any(x => x.Level == OutputLevel.Error);
            if (hasInvalidBuildings)
            {
                return null;
            }

            // The projection turns the area hierarchy into tree nodes that
            // MergePlanBuildingWithLogical attaches to the buildings subtree.
            var contourBuildingsModel = _areaHierarchyTreeProjector.Project(areaHierarchyModel);

            // The merge must run before sorting, so the plan buildings that replace logical ones
            // are sorted along with the rest.
            MergePlanBuildingWithLogical(lightBuildingsModel, contourBuildingsModel);
            
            BuildingModelServiceSortHelper.SortBuildingModel(lightBuildingsModel);
            // The buildings subtree is added first, so it precedes the object model subtree in the
            // tree.
            projectModel.Children.Add(lightBuildingsModel);

            // Wizard.Coordinator is read here, which needs the wizard to exist already.
            projectModel.Children.AddRange(_objectModelTreeBuilder.Build(net, Wizard.Coordinator));

            projectModel.IsSorted = false;

            return projectModel;
        }

        /// <summary>
        /// Prepares sorting, loads the tree, restores the previous selection, shows the dialog
        /// modally, then records the new selection for the next pass.
        /// </summary>
        private void ShowWizard(ProjectModel model)
        {
            // The as-cast yields null when the expand state item is of another type, and that null
            // is passed on to the merge.
            var sortBuildingModel = SortTableItem.BuildExpandStateItem<BuildingSortTableItem>(model) as BuildingSortTableItem;
            // BuildingSorter is created once per service instance and kept, so the same sorter
            // merges the table on every pass and every session.
            Wizard.SortTable = BuildingSorter.MergeSortTables(sortBuildingModel);

            // Data is set before the selection is restored, because the item to select comes from
            // this same model.
            Wizard.SetData(model);
            // The previous selection is matched by the contour's AcId after the tree is rebuilt,
            // because tree items are new objects on each loop.
            var itemToRestore = _lastWizardSelection?.FindIn(model, GetContourAcId);
            if (itemToRestore is not null)
            {
                Wizard.SelectItem(itemToRestore);
            }

            // The call blocks until the dialog is gone. The loop condition then reads DlgResult
            // and SelectedContour from the same wizard.
            Wizard.ShowDialogOnOwner(_dialogStack);

            // The selection is captured by contour AcId, so only contour items can be restored.
            // Other items give a null id.
            _lastWizardSelection = TreeItemSelection.Capture(Wizard.SelectedItem, GetContourAcId);
        }

        /// <summary>
        /// Returns null for items that are not area contour view models and for contours whose AcId
        /// is null.
        /// </summary>
        private static GlobalId? GetContourAcId(IItem item)
        {
            if (item is not IBimAreaContourViewModel viewModel)
            {
                return null;
            }

            var acId = viewModel.AreaContour.AcId;
            return acId.IsNull ? null : (GlobalId?)acId;
        }

        /// <summary>
        /// Adds all projected plan nodes under the floor model root, then moves the children of
        /// each logical building into the plan buildings that share its index.
        /// </summary>
        private static void MergePlanBuildingWithLogical(IItemComposite floorBuildingModel, IReadOnlyCollection<IItemComposite> contourBuildingModel)
        {
            var buildingsOnPlan = GetAllPlanBuildingNodes(contourBuildingModel);

            var logicalBuildings = floorBuildingModel.GetChildrenRecursively<BuildingModel>();
            floorBuildingModel.Children.AddRange(contourBuildingModel);

            foreach (var logicalBuilding in logicalBuildings)
            {
                ReplaceLogicalBuildingWithPlan(logicalBuilding, buildingsOnPlan);
            }
        }

        /// <summary>
        /// Collects plan building nodes from both levels: a top-level node that is itself a
        /// building, and building nodes found anywhere below each top-level node.
        /// </summary>
        private static List<AreaHierarchyBuildingViewModel> GetAllPlanBuildingNodes(IReadOnlyCollection<IItemComposite> contourBuildingModel)
        {
            var buildingsOnPlan = new List<AreaHierarchyBuildingViewModel>();
            foreach (var projectNode in contourBuildingModel)
            {
                if (projectNode is AreaHierarchyBuildingViewModel projectBuilding)
                {
                    buildingsOnPlan.Add(projectBuilding);
                }

                buildingsOnPlan.AddRange(projectNode.GetChildrenRecursively<AreaHierarchyBuildingViewModel>());
            }

            return buildingsOnPlan;
        }

        private static void ReplaceLogicalBuildingWithPlan(
            IBuildingModelBuilding logicalBuilding,
            List<AreaHierarchyBuildingViewModel> buildingsOnPlan)
        {
            // The children of a logical building are added to every plan building with the same
            // index. The logical node is removed only if at least one match exists, so unmatched
            // logical buildings stay in the tree.
            var nodesToAdd = buildingsOnPlan.FindAll(b => b.BuildingId == logicalBuilding.BuildingIndex);
            foreach (var node in nodesToAdd)
            {
                node.Children.AddRange(logicalBuilding.Children);
            }

            if (nodesToAdd.Count > 0)
            {
                var logicalBuildingParent = logicalBuilding.Parent;
                // A matched logical building must have a parent to be removed from. Without one
                // the precondition throws.
                Guard.ThrowIf.Precondition.Failed(logicalBuildingParent != null, nameof(logicalBuildingParent) + " != null");
                logicalBuildingParent.Children.Remove(logicalBuilding);
            }
        }

        /// <summary>
        /// Builds the floor context menu: four room-import commands, each tied to one import
        /// source, followed by the floor commands from each menu provider in provider order.
        /// </summary>
        private List<ContextMenuCommandItem> FloorCommands(bool isReadOnly)
        {
            var commands = new List<ContextMenuCommandItem>
            {
                new("_importRoomsFromIfc", 
                    text: PlatformLocalizationDictionary.Ifc_Файл.GetLocalizedString(),
                    (args) =>
                    {
                        Guard.ThrowIf.Argument.IsNull(args, nameof(args));
                        // Setting the result to ExternalAction and hiding the wizard makes
                        // ProcessResult return true, so the wizard reopens with fresh data after
                        // the import.
                        Wizard.DlgResult = GUI.BuildingModelWizard.DlgResultEnum.ExternalAction;
                        Wizard.Hide();
                        // Each selected item must be a floor wrapper, or Cast throws. Its floor
                        // contour is what the import command works on.
                        var floorContours = args.Items.Cast<BuildingModelFloorWrapper>()
                            .Select(b => b.Contour).ToList<IBuildingModelContour>();
                        // The same contours, as IAcadObject, are what the import command source
                        // uses to build its own context menu commands.
                        var acadObjects = floorContours.Cast<IAcadObject>().ToList().AsReadOnly();
                        // Single() allows exactly one selected floor. The floor's paper is shown
                        // before the import runs on it.
                        var acId = ActivatePlanWithCoundours(floorContours);
                        ((IImportRoomsCommand)_fromIfcFileCommand.GetContextMenuCommands(acadObjects).Single().Command).Invoke(acId);
                    }),
                new("_importRoomsAutodeskRevitFromFile", 
                    text: PlatformLocalizationDictionary.Autodesk_Revit_Файл.GetLocalizedString(),
                    (args) =>
                    {
                        Guard.ThrowIf.Argument.IsNull(args, nameof(args));
                        // Same sequence as the IFC entry, with the Revit file command as the
                        // source.
                        Wizard.DlgResult = GUI.BuildingModelWizard.DlgResultEnum.ExternalAction;
                        Wizard.Hide();
                        var floorContours = args.Items.Cast<BuildingModelFloorWrapper>()
                            .Select(b => b.Contour).ToList<IBuildingModelContour>();
                        var acadObjects = floorContours.Cast<IAcadObject>().ToList().AsReadOnly();
                        var acId = ActivatePlanWithCoundours(floorContours);
                        ((IImportRoomsCommand)_fromRevitFileCommand.GetContextMenuCommands(acadObjects).Single().Command).Invoke(acId);
                    }),
                new("_importRoomsFromAutodeskRevitFromPipe", 
                    text: PlatformLocalizationDictionary.Autodesk_Revit_Из_трубопровода.GetLocalizedString(),
                    (args) =>
                    {
                        Guard.ThrowIf.Argument.IsNull(args, nameof(args));
                        // Same sequence again, with the Revit pipe command as the source.
                        Wizard.DlgResult = GUI.BuildingModelWizard.DlgResultEnum.ExternalAction;
                        Wizard.Hide();
                        var floorContours = args.Items.Cast<BuildingModelFloorWrapper>()
                            .Select(b => b.Contour).ToList<IBuildingModelContour>();
                        var acadObjects = floorContours.Cast<IAcadObject>().ToList().AsReadOnly();
                        var acId = ActivatePlanWithCoundours(floorContours);
                        ((IImportRoomsCommand)_fromRevitPipeCommand.GetContextMenuCommands(acadObjects).Single().Command).Invoke(acId);
                    }),
                new("_importRoomsFromEvos", 
                    text: PlatformLocalizationDictionary.Из_Эвос_Коммуникации.GetLocalizedString(),
                    (args) =>
                    {
                        Guard.ThrowIf.Argument.IsNull(args, nameof(args));
                        // Same sequence again, with the Evos command as the source.
                        Wizard.DlgResult = GUI.BuildingModelWizard.DlgResultEnum.ExternalAction;
                        Wizard.Hide();
                        var floorContours = args.Items.Cast<BuildingModelFloorWrapper>()
                            .Select(b => b.Contour).ToList<IBuildingModelContour>();
                        var acadObjects = floorContours.Cast<IAcadObject>().ToList().AsReadOnly();
                        var acId = ActivatePlanWithCoundours(floorContours);
                        ((IImportRoomsCommand)_fromEvosCommand.GetContextMenuCommands(acadObjects).Single().Command).Invoke(acId);
                    }),
            };

            // Provider commands follow the four built-in imports.
            foreach (var menuProvider in _menuProviders)
            {
                commands.AddRange(menuProvider.GetFloorCommands());
            }
            
            return commands;
        }

        /// <summary>
        /// One show-on-plan command serves every area hierarchy view model type registered for this
        /// handler, reading the contour node from AreaContour.
        /// </summary>
        private List<ContextMenuCommandItem> AreaHierarchyContourCommands(bool isReadOnly)
        {
            return new List<ContextMenuCommandItem>
            {
                ShowOnPlanCommand<IBimAreaContourViewModel>("_showAreaHierarchyContoursOnPlan", model => model.AreaContour),
            };
        }

        /// <summary>
        /// Builds a show-on-plan command that hides the wizard, casts each selected item to T, maps
        /// it to a plan node, and shows those nodes highlighted in the configured model colour.
        /// </summary>
        private ContextMenuCommandItem ShowOnPlanCommand<T>(string commandName, Func<T, IAcadNode> acadNodeSelector)
        {
            return new ContextMenuCommandItem(commandName, CaeProjectLocalizationDictionary.ПоказатьНаПлане.GetLocalizedString(), args =>
            {
                Guard.ThrowIf.Argument.IsNull(args, nameof(args));
                // A null item list throws, while an empty list reaches ShowObjects with no nodes.
                Guard.ThrowIf.Field.IsNull(args.Items, nameof(args.Items));

                Wizard.DlgResult = GUI.BuildingModelWizard.DlgResultEnum.ExternalAction;
                Wizard.Hide();

                // The result is set to OK before showing objects, so it reflects only what
                // ShowObjects returns. If that result is OKCancel, the next loop ends the wizard.
                _showDialogResultHelper.SetDialogResult(ErrCode.OK);
                // SelectNotNull drops items whose selector returns null, so only real plan nodes
                // are shown.
                var result = _cadShowOnPlanService.ShowObjects(
                    args.Items.Cast<T>().SelectNotNull(acadNodeSelector).ToList(),
                    new ShowObjectSettings
                    {
                        Color = _settingsService.GetColor(ColorTypes.ET_MODEL_HL_OBJECTS)
                    });
                // The stored result is what the wizard loop checks for OKCancel on its next pass.
                _showDialogResultHelper.SetDialogResult(result);
            });
        }

        /// <summary>
        /// Building commands come only from the menu providers. With no providers the menu is
        /// empty.
        /// </summary>
        private List<ContextMenuCommandItem> BuildingModelCommands(bool isReadOnly)
        {
            var commands = new List<ContextMenuCommandItem>();

            foreach (var menuProvider in _menuProviders)
            {
                commands.AddRange(menuProvider.GetBuildingCommands());
            }

            return commands;
        }

        /// <summary>
        /// Single throws unless exactly one contour is given. The contour's paper is looked up by
        /// paperId and shown, and the contour's AcId is returned for the import command.
        /// </summary>
        private GlobalId ActivatePlanWithCoundours(IReadOnlyList<IBuildingModelContour> contours)
        {
            var acId = contours.Single().AcId;
            _engProjectService.GetPaperName(acId.paperId, out var paperName);
            CadWindowHelper.ShowPaper(_engProjectService, paperName);
            return acId;
        }

        /// <summary>
        /// Команды для контуров помещений
        /// </summary>
        private List<ContextMenuCommandItem> RoomCommands(bool isReadOnly)
        {
            var commands = new List<ContextMenuCommandItem>();
            // Room commands are offered only when the current document is the project drawing.
            // Otherwise the menu is empty.
            if (!_acadDBSetter.IsCurrentDoc())
            {
                return commands;
            }

            // Show on plan is offered in read-only mode as well, while delete below is not.
            commands.Add(ShowOnPlanCommand<BuildingModelContourWrapper>("_showRoomsOnPlan", model => model.Contour));

            // Delete asks for confirmation and acts on every selected item.
            if (!isReadOnly) commands.Add(new ContextMenuCommandItem("_removeRooms", CaeProjectLocalizationDictionary.Удалить.GetLocalizedString(), args =>
            {
                // A null argument, a null item list or an empty list makes the command do nothing.
                if (args?.Items == null || args.Items.Count == 0)
                {
                    return;
                }

                // The plural question is used when more than one item is selected, the singular
                // one otherwise. Any answer other than Yes cancels.
                if (MessageBox.Show(args.Items.Count > 1 ? CaeProjectLocalizationDictionary.ВыДействительноХотитеУдалитьОбъектыСПлана_.GetLocalizedString() : CaeProjectLocalizationDictionary.ВыДействительноХотитеУдалитьОбъектСПлана_.GetLocalizedString(), CaeProjectLocalizationDictionary.ПодтверждениеУдаленияОбъекта.GetLocalizedString(), MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                {
                    return;
                }

                foreach (var item in args.Items)
                {
                    // The item leaves the tree first. A contour with a parent is detached through
                    // that parent, and only a top-level contour is deleted from the drawing.
                    item.Parent?.Children.Remove(item);
                    // Items that are not contour wrappers are only removed from the tree.
                    var contour = (item as BuildingModelContourWrapper)?.Contour;
                    if (contour is not null)
                    {
                        if (contour.ParentObject is not null)
                        {
                            contour.ParentObject.RemoveChild(contour);
                        }
                        else
                        {
                            contour.Delete();
                        }
                    }
                }
            }));

            return commands;
        }

        /// <summary>
        /// Обрабатывает результат диалога. В случае необходимости запускает другие команды
        /// </summary>
        private bool ProcessResult(GUI.BuildingModelWizard.DlgResultEnum dlgResult, AcadContour selectedContour,
            IAcadNet net)
        {
            // True reopens the wizard on the next pass after a reload, false ends the loop. Every
            // action that queues a CAD command returns false, so the command runs after the wizard
            // closes.
            switch (dlgResult)
            {
                case GUI.BuildingModelWizard.DlgResultEnum.Cancel:
                    // закрывает запущенную команду
                    return false;

                case GUI.BuildingModelWizard.DlgResultEnum.NumberRooms:

                    // Numbering needs every room to be inside a floor. In either case the wizard
                    // reopens.
                    if (!HasValidFloorsForAllRooms(net))
                    {
                        MessageBox.Show(CaeProjectLocalizationDictionary.ВПроектеНеОпределеныЭтажиДляВсехПомещений.GetLocalizedString(),
                            CadToolwareLocalizationDictionary.Вопрос.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else if (MessageBox.Show(
                        CaeProjectLocalizationDictionary.ПроизвестиАвтоматическуюНумерациюПомещенийДляВсегоПроекта_.GetLocalizedString(),
                        CaeProjectLocalizationDictionary.АвтоматическаяНумерацияПомещений.GetLocalizedString(), MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        // Numbering covers the whole project net and happens only after the user
                        // answers Yes.
                        _roomNumeratorService.NumberRooms(net);
                    }
                    return true;

                case GUI.BuildingModelWizard.DlgResultEnum.AttachCustomFloor:
                    // Numbering here is limited to the contour the wizard reports as selected.
                    _roomNumeratorService.NumberFloorRooms(selectedContour, net);
                    return true;

                case GUI.BuildingModelWizard.DlgResultEnum.AttachManualCustomFloor:
                    // Same as above, through the manual numbering path for the selected contour.
                    _roomNumeratorService.NumberManualFloorRooms(selectedContour, net);
                    return true;

                case GUI.BuildingModelWizard.DlgResultEnum.SpdsRoomImport:
                    // The SPDS room import runs immediately, and the wizard then reopens with
                    // fresh data.
                    _roomNumeratorService.SpdsRoomImport();
                    return true;

                case GUI.BuildingModelWizard.DlgResultEnum.IfcFloorImport:
                    // Import commands are queued to run after the wizard closes, so they return
                    // false to end the loop.
                    _acadArxService.SendStringToExecute($"{CadCommand.Commands.CommandNames.ImportFloorFromIfcCommand}\n");
                    return false;
                
                case GUI.BuildingModelWizard.DlgResultEnum.EvosFloorImport:
                    _acadArxService.SendStringToExecute($"{CadCommand.Commands.CommandNames.ImportFloorFromEvosCommand}\n");
                    return false;
                
                case GUI.BuildingModelWizard.DlgResultEnum.RevitFloorImport:
                    _acadArxService.SendStringToExecute($"{CadCommand.Commands.CommandNames.ImportFloorFromRevitCommand}\n");
                    return false;
                
                case GUI.BuildingModelWizard.DlgResultEnum.RevitFromPipeFloorImport:
                    _acadArxService.SendStringToExecute($"{CadCommand.Commands.CommandNames.ImportFloorFromRevitPipeCommand}\n");
                    return false;

                case GUI.BuildingModelWizard.DlgResultEnum.ExternalAction:
                    // External actions already did their work while the wizard was hidden, so the
                    // loop only reloads and reopens.
                    return true;

                default:
                    // An unknown result throws. The finally block of ShowBuildingModelWizard still
                    // clears the wizard, but modified objects are not saved.
                    throw new ArgumentOutOfRangeException(nameof(dlgResult), dlgResult, null);
            }
        }

        /// <summary>
        /// Returns false if any building in the light model has floors that are not defined. With
        /// no buildings at all it returns true.
        /// </summary>
        private bool HasValidFloorsForAllRooms(IAcadNet net)
        {
            var lightBuildingsModel = GenerateLightBuildingsModel(net);
            
            // Only direct children of the project that are buildings are checked.
            var builings = lightBuildingsModel.Children.OfType<IBuildingModelBuilding>().WhereNotNull().ToList();

            if (builings.Any(b => b.NotDefinedFloorsBuilding))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only area contours and floor markers are loaded for the wizard, which keeps the net
        /// small.
        /// </summary>
        private bool TypeFilter(int typeId)
        {
            // An id that resolves to no type yields null, and IsAssignableFrom(null) returns
            // false, so such ids are filtered out.
            var type = _ugoTypes.GetTypeById(typeId);
            return typeof(IAreaContour).IsAssignableFrom(type) || typeof(IFloorMarker).IsAssignableFrom(type);
        }

        #endregion

        #region implementation of IBuildingModelDwgBuilder

        /// <summary>
        /// Created on first use and kept for the life of the service.
        /// </summary>
        private Sorter<BuildingSortTableItem> BuildingSorter => _buildingSorter ??= new Sorter<BuildingSortTableItem>();

        private Sorter<BuildingSortTableItem>? _buildingSorter;

        /// <summary>
        /// Two passes: floor markers create floors and assign markers, then every model-object
        /// provider inside a floor contour is added to its floor. Buildings are returned as a list
        /// in dictionary value order.
        /// </summary>
        public List<BuildingModel> CreateBuildings(IAcadNet net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            var buildings = new Dictionary<int, BuildingModel>();
            // Markers are read from the whole loaded net.
            var floorMarkers = GetFloorMarkers(net);

            // Only main markers with a non-empty label can serve secondary markers. An unlabelled
            // main marker still sets its own floor but is never looked up by label.
            var namedGeneralMarkers = floorMarkers.Where(x => x.IsMainFloorMarker && !string.IsNullOrEmpty(x.MarkerLabel)).ToList();
            // Every marker is visited, main and secondary, in the order the net returns them, so a
            // later main marker on the same floor replaces an earlier one.
            foreach (var floorMarker in floorMarkers)
            {
                Guard.ThrowIf.Variable.IsNull(floorMarker, nameof(floorMarker));
                BuildFloorByMarker(floorMarker, namedGeneralMarkers, buildings);
            }

            // Floors and buildings must exist before objects are sorted into them. An object whose
            // floor contour has no marker still creates its floor through GetOrCreateFloorModel.
            foreach (var node in net.Nodes.OfType<IAcadObject>())
            {
                CheckIfBuildingModelObject(node, buildings);
            }

            // Each building in the list holds the floors created by markers or objects, with their
            // model-object providers attached.
            return buildings.Values.ToList();
        }

        private IReadOnlyList<IFloorMarker> GetFloorMarkers(IAcadNet net)
        {
            // Returns every node in the net that implements IFloorMarker.
            return net.GetNodes<IFloorMarker>();
        }

        /// <summary>
        /// Builds a project of buildings from floor contours and room contours only, with no
        /// markers or objects. Contours outside any floor are grouped under building key -1, and
        /// the project is sorted before return.
        /// </summary>
        private IBuildingModelProject GenerateLightBuildingsModel(IAcadNet net)
        {
            var result = new BuildingModelProject();
            var buildingModels = new Dictionary<int, BuildingModel>();

            // A floor contour is tested before the general contour check. A floor contour may also
            // be an IBuildingModelContour, and if it were tested the other way round it would be
            // filed as a room.
            foreach (var node in net.Nodes)
            {
                if (node is IBuildingModelFloorContour buildingModelFloorContour)
                {
                    GetOrCreateFloorModel(buildingModels, buildingModelFloorContour);
                }
                else if (node is IBuildingModelContour buildingModelContour)
                {
                    CreateContourModel(buildingModels, buildingModelContour);
                }
            }
            // The -1 group, if present, is added like any other building.
            foreach (var buildingModel in buildingModels.Values)
            {
                result.AddBuilding(buildingModel);
            }

            result.Sort();
            return result;
        }

        /// <summary>
        /// Order matters: the fitting creator is reset, objects are generated and added to
        /// building.AllObjects, links are generated from the building, then link symbols join the
        /// objects in the drawing.
        /// </summary>
        private void GenerateBuildingModel(IAcadNet net, IBuildingModelBuilding building, IList<IBuildingModelFloorWrapper> floors,
            BuildingModelContext context)
        {
            _modelFittingDwgCreator.ReinitializeFittingCreator();

            GenerateObjects(net, building, floors, context);

            // Links are generated after GenerateObjects has filled building.AllObjects for this
            // build.
            ModelBuilder.LinksGenerator.GenerateLinks(building);

            LinkModelObjects(net, building.Links);
        }

        /// <summary>
        /// For each link with at least two model objects, places one link symbol at the link
        /// position and connects every linked object's view to it at that object's connection point
        /// index.
        /// </summary>
        private void LinkModelObjects(IAcadNet net, IReadOnlyList<LinkPointModel> links)
        {
            _progressFactory.CreateSynchronousInstance(new ProgressBarOptions {
                HeaderText = CaeProjectLocalizationDictionary.СоединениеТрассВЧертеже.GetLocalizedString(), 
                ProgressMaximum = links.Count }).Start(state =>
            {
                // Symbol data is read once for all links, not once per link.
                WoUgoData ugoData = default;
                // If the symbol data cannot be read, the loop still advances the progress bar for
                // each link but creates nothing.
                var success = _woUgoManager.GetUgoData("HT_MODEL_LINK", out ugoData) == ErrCode.OK;
                foreach (var linkPointModel in links)
                {
                    state.ProgressValue++;
                    // A link that names one object or none is skipped. For example, a link with a
                    // single model object creates no symbol.
                    if (!success || linkPointModel.ModelObjects.Count() < 2)
                    {
                        continue;
                    }

                    // The symbol is placed at the link position with angle 0. A result that is not
                    // a LinkPointModelDwgView skips the whole link.
                    if (_woObjectFactory.CreateObject(net, ugoData, typeof(LinkPointModelDwgView),
                            linkPointModel.Position, 0, Point3d.Zero) is
                        LinkPointModelDwgView linkDwgs)
                    {
                        foreach (var linkedObject in linkPointModel.ModelObjects)
                        {
                            if (linkedObject.ViewCreator is not null)
                            {
                                // Each object has its own connection point index within the link.
                                var cpIndex = linkPointModel.GetObjectCpIndex(linkedObject);
                                if (linkedObject.ViewCreator.ProvideView(net, linkedObject) is AcadNode objDwgs)
                                {
                                    GlobalId gid = default;
                                    // A link is made only when the connection point has no node
                                    // attached yet and really is a connection point. This keeps
                                    // two links from landing on one point when objects share a
                                    // link position.
                                    _woHLGraphIterator.GetNode(out gid, objDwgs.AcId, cpIndex);
                                    if (gid.IsNull && objDwgs.IsConnectionPoint(cpIndex))
                                    {
                                        // The object's connection point is joined to connection
                                        // point 0 of the link symbol, so every object in a link
                                        // meets the same point on the symbol.
                                        _acadServicesLinkService.MakeLink(objDwgs.AcId, cpIndex, linkDwgs.AcId, 0);
                                    }
                                }
                            }
                        }
                    }
                }
            });
        }

        private void GenerateObjects(IAcadNet net, IBuildingModelBuilding building, IList<IBuildingModelFloorWrapper> floors,
            BuildingModelContext context)
        {
            // The progress maximum counts floors that have no marker, while those floors produce
            // no objects. The bar can therefore stop short of its maximum.
            var modelObjectsCount = floors.Sum(floorModel => floorModel.ModelObjects.Count);

            _progressFactory.CreateSynchronousInstance(new ProgressBarOptions {
                HeaderText = CaeProjectLocalizationDictionary.ПостроениеМодели.GetLocalizedString(), 
                ProgressMaximum = modelObjectsCount }).Start(state => 
            {
                foreach (var floorModel in floors)
                {
                    if (floorModel.Marker != null)
                    {
                        // The marker's area position is the base point for every object on this
                        // floor.
                        Point3d markerPoint = floorModel.Marker.AreaPosition;
                        foreach (var modelObject in floorModel.ModelObjects)
                        {
                            GenerateModelElementForFloor(net, modelObject, markerPoint, building, floorModel.FloorContour, context);
                            state.ProgressValue++;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Returns true when every floor of the building has a marker. Otherwise it shows one error
        /// listing the RoomFloor values of the floors without markers and returns false.
        /// </summary>
        public bool CheckFloorsWoMarkers(IBuildingModelBuilding building)
        {
            var floorsWothoutMarker = building.Floors.Where(floorModel => floorModel.Marker == null)
                .Select(floorModel => floorModel.FloorContour.RoomFloor).ToList();
            if (floorsWothoutMarker.Count == 0)
            {
                return true;
            }

            TbFloorMarker.ShowErrorForMissingMarkers(floorsWothoutMarker);

            return false;
        }

        /// <summary>
        /// One provider may yield several model objects for the given context. Each is moved,
        /// assigned its floor, transformed, given a view, recorded in AllObjects, reported through
        /// the event and drawn.
        /// </summary>
        private void GenerateModelElementForFloor(IAcadNet net, IBuildingModelObjectProvider bmObject, Point3d markerPoint,
            IBuildingModelBuilding building, IBuildingModelFloorContour? floor, BuildingModelContext context)
        {
            foreach (var modelObject in bmObject.GenerateModelObjects(context))
            {
                // With absolute floor heights, the floor contour supplies the Z offset and must
                // not be null. Otherwise objects sit at marker height plus zero. For example, a
                // floor at absolute height 6000 lifts every object on it by 6000.
                var zOffset = building.UseFloorAbsoluteHeight ? floor!.FloorAbsolutHeight : 0;

                // The order is fixed: first move by the floor marker and height, then record the
                // floor, then apply the building's selected matrix. Applying the matrix before the
                // move would place objects from plan coordinates rather than from their building
                // position.
                modelObject.MoveToRealPosition(markerPoint, zOffset);
                // The floor is set after the move, as part of the fixed sequence below.
                modelObject.SetFloor(floor);

                var selectedMatrix = building.SelectedTransformMatrix;
                // An empty matrix leaves the object at its floor-based position.
                if (!selectedMatrix.IsEmpty)
                {
                    modelObject.TransformBy(selectedMatrix.InsertPosition, selectedMatrix.InsertRotationAngle);
                }

                var viewCreator = modelObject.ViewCreator;
                var modelObjectDwgView = viewCreator?.ProvideView(net, modelObject) as IBuildingModelObjectDwgView;

                // The object is added to AllObjects whether or not a view was created.
                // GenerateBuildingOnPlan later replays exactly this list.
                building.AllObjects.Add(modelObject);
                // Tooltip and note name are copied only from AcadNode sources that produced a dwg
                // view.
                if (bmObject is AcadNode sourceNode && modelObjectDwgView is not null)
                {
                    modelObjectDwgView.ToolTipString = sourceNode.GetObjectTooltip(0);
                    modelObjectDwgView.NoteName = sourceNode.TitleName;
                    modelObjectDwgView.SaveMe();
                }

                // The source object is cast to IAcadObject, and the floor's RoomFloor is read with
                // no null check. The event fires before GenerateView, so handlers see the view
                // object before its graphics exist.
                OnModelObjectGenerated(new ModelObjectGeneratedEventArgs((IAcadObject)bmObject, modelObjectDwgView, floor.RoomFloor));
                // Graphics are generated last, after the event.
                modelObjectDwgView?.GenerateView();
            }
        }

        /// <summary>
        /// Finds or creates the floor that contains the marker and assigns a marker to it. A marker
        /// outside every floor contour is ignored.
        /// </summary>
        private void BuildFloorByMarker(IFloorMarker floorMarker, IReadOnlyList<IFloorMarker> namedGeneralMarkers,
            IDictionary<int, BuildingModel> res)
        {
            var floor = GetFloorModel(floorMarker, res);
            if (floor == null)
            {
                return;
            }

            if (floorMarker.IsMainFloorMarker)
            {
                // A main marker always becomes its floor's marker. If several main markers share
                // one floor, the last one processed wins.
                floor.Marker = floorMarker;
            }
            else
            {
                // A secondary marker borrows the main marker that has the same label on the same
                // paper. If no labelled main marker is found there, the floor keeps any marker it
                // already had.
                var foundMarkerOnPaper = namedGeneralMarkers.FirstOrDefault(curMarker =>
                {
                    Guard.ThrowIf.Variable.IsNull(curMarker, nameof(curMarker));
                    if (curMarker.AcId.paperId != floorMarker.AcId.paperId)
                    {
                        return false;
                    }

                    // Labels are compared with string equality, which is case-sensitive. For
                    // example, main label "A" does not serve a secondary marker labelled "a".
                    return curMarker.MarkerLabel == floorMarker.MarkerLabel;
                });
                if (foundMarkerOnPaper != null)
                {
                    floor.Marker = foundMarkerOnPaper;
                }
            }
        }

        /// <summary>
        /// Nodes that are not model-object providers are ignored. A provider outside every floor
        /// contour is dropped, because GetFloorModel returns null.
        /// </summary>
        private void CheckIfBuildingModelObject(IAcadObject node, IDictionary<int, BuildingModel> buildings)
        {
            if (node is not IBuildingModelObjectProvider modelObject)
            {
                return;
            }

            var floor = GetFloorModel(node, buildings);
            floor?.ModelObjects.Add(modelObject);
        }

        private IBuildingModelFloorWrapper? GetFloorModel(IAcadObject node, IDictionary<int, BuildingModel> buildings)
        {
            // Only area objects can lie in a floor contour. Any other node gives null.
            var floorContour = node is IAreaObject areaObject ? areaObject.GetContour<IBuildingModelFloorContour>() : null;

            return floorContour != null ? GetOrCreateFloorModel(buildings, floorContour) : null;
        }

        private IBuildingModelFloorWrapper GetOrCreateFloorModel(IDictionary<int, BuildingModel> res, IBuildingModelFloorContour floorContour)
        {
            // Buildings are keyed by the floor contour's BuildingIndex. The first floor seen for
            // an index creates the building and adds that floor, so the ContainsFloor check below
            // then skips adding it again.
            if (!res.TryGetValue(floorContour.BuildingIndex, out var building))
            {
                res[floorContour.BuildingIndex] = new BuildingModel();
                res[floorContour.BuildingIndex].AddFloor(floorContour);
                building = res[floorContour.BuildingIndex];
            }

            Guard.ThrowIf.Variable.IsNull(building, nameof(building));

            // An existing building gains this floor only if it does not already hold it, so
            // repeated markers or objects on one floor never duplicate it.
            if (!building.ContainsFloor(floorContour))
            {
                building.AddFloor(floorContour);
            }

            // The floor must be found after the add above. A null here throws through the guard.
            var floorModel = building.GetFloorModel(floorContour);
            Guard.ThrowIf.Variable.IsNull(floorModel, nameof(floorModel));
            // ReSharper disable once PossibleNullReferenceException
            return floorModel;
        }

        /// <summary>
        /// Files a room contour under its floor. A contour with no floor contour goes to the
        /// building with key -1, which is created on first need.
        /// </summary>
        private void CreateContourModel(IDictionary<int, BuildingModel> buildingModels, IBuildingModelContour contour)
        {
            var floor = contour.GetContour<IBuildingModelFloorContour>();
            if (floor == null)
            {
                // Contours outside any floor contour are gathered under building key -1. This
                // keeps them apart from real building indices.
                var buildingId = -1;
                if (!buildingModels.TryGetValue(buildingId, out var building))
                {
                    building = buildingModels[buildingId] = new BuildingModel();
                }

                Guard.ThrowIf.Variable.IsNull(building, nameof(building));
                // Contours in the -1 group are added to the building directly, not to a floor.
                building.AddContour(contour);
            }
            else
            {
                var floorModel = GetOrCreateFloorModel(buildingModels, floor);
                floorModel.AddContour(contour);
            }
        }

        /// <summary>
        /// Opens a new document and sets its paper unit and scale. Every build path calls it before
        /// creating its net.
        /// </summary>
        private void CreateNewDrawing()
        {
            _cwCadDocService.AppContextNewDocument(string.Empty);
            // A new drawing gets paper units set to 1 and scale set to 100 before any view is
            // created.
            _cwDatabaseInfo.SetPaperCadUnit(1);
            _cwDatabaseInfo.SetPaperScale(100);

            _view3DService.ChangeView(); // меняем вид на изометрию
        }

        #endregion

        /// <summary>
        /// Does for external callers what the built-in menu commands do inline: marks the result as
        /// an external action and hides the wizard, so the loop reopens it. Resetting the stored
        /// result to OK keeps a leftover OKCancel from ending the next pass. The Wizard property
        /// throws if no wizard is open.
        /// </summary>
        public void HideForExternalAction()
        {
            Wizard.DlgResult = GUI.BuildingModelWizard.DlgResultEnum.ExternalAction;
            Wizard.Hide();
            _showDialogResultHelper.SetDialogResult(ErrCode.OK);
        }
    }
}
