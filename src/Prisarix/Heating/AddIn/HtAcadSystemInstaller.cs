/*
 * Sets up the heating add-in inside the CAD host in a single pass. InstallAcadSystem first adjusts
 * the shared object factory, the UGO editor mode, the UGO filter and the current layer. It then
 * registers which equipment types can carry marks and gives each report a schema and a config file
 * under the user data folder. After that it sets the new-database file name and the sub-net
 * extraction mode, and it installs notes last. Every step writes either into services passed to
 * the constructor or into static report settings. Nothing is returned; the result is the state
 * left behind in those services and classes.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.UgoBase;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Common.Guard;
using Prisarix.Data.DataBaseMager;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.Nets.HeatingInput;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Piping.Common;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.CAE;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.CAE.Report.UgoList;
using Prisarix.CAE.Report.Ugo;
using Prisarix.CAE.Report.Penetration;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.PipingDB.Localization;
using Prisarix.Heating.Reports;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Equipment.MarkableObjectResolvers;
using Prisarix.Piping.Common.Equipment;
using Prisarix.CAE.Localization;
using Prisarix.Heating.AddIn.Report.Hydralic;
using Prisarix.Heating.AddIn.Report.Hydralic.SmallRingsReport;
using Prisarix.Heating.AddIn.Report.Hydralic.BalancingReport;
using Prisarix.Heating.AddIn.Report.MainInformation;
using Prisarix.Heating.AddIn.Report.CommonReport;
using Prisarix.CAE.Model.Localization;
using System.Reflection;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.Acad.Net;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data.Localization;
using static Prisarix.OS;
using Prisarix.Utils;
using Prisarix.Studio.Utils;
using Prisarix.Heating.AddIn;

namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Holds no state of its own beyond the injected services. Each method works by calling into
    /// those services or into static report classes.
    /// </summary>
    [Component]
    public sealed class HtAcadSystemInstaller : IHtAcadSystemInstaller
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IDbUgoFilterService _dbUgoFilterService;
        private readonly IAcadLayerService _acadLayerService;
        private readonly INoteService _noteService;
        private readonly IDataBaseManager _dataBaseManagerSrv;
        private readonly ICaeReportInitializer _caeReportInitializer;
        private readonly IMessageBox _messageBox;
        private readonly IGlobVarsService _acadServicesGlobVars;
        private readonly IWsSubNetExtractor _subNetExtractor;
        /// <summary>
        /// Holds the caller's list reference rather than a copy. Providers added to that list after
        /// construction are still seen when InstallUgoReport runs.
        /// </summary>
        private readonly List<IUgoTypesProvider> _ugoTypesProvider;
        private readonly IWaterSystemService _waterSystemService;
        private readonly IAboveTraceTextCreatorFactory _traceTextCreatorFactory;
        private readonly ICaeMarkableService _caeMarkableService;
        private readonly IBuildingMarkService _buildingMarkService;
        private readonly IWaterTubeConfigurationLayerService _configurationLayerService;

        /// <summary>
        /// Every argument is checked before any field is assigned, so a null dependency throws
        /// before any part of the installer is filled in.
        /// </summary>
        public HtAcadSystemInstaller(IWoObjectFactory woObjectFactory, IUgoBaseComponent ugoBaseComponent, IDbUgoFilterService dbUgoFilterService, IAcadLayerService acadLayerService, INoteService noteService, IDataBaseManager dataBaseManagerSrv, ICaeReportInitializer caeReportInitializer, IMessageBox messageBox, IGlobVarsService acadServicesGlobVars, IWsSubNetExtractor subNetExtractor, List<IUgoTypesProvider> ugoTypesProvider, IWaterSystemService waterSystemService, IAboveTraceTextCreatorFactory traceTextCreatorFactory, ICaeMarkableService caeMarkableService, IBuildingMarkService buildingMarkService, IWaterTubeConfigurationLayerService configurationLayerService, IOpeningMarkIdProvider openingMarkIdProvider)
        {
            ThrowIf.Argument.IsNull(configurationLayerService, nameof(configurationLayerService));
            ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
            ThrowIf.Argument.IsNull(subNetExtractor, nameof(subNetExtractor));
            ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));
            ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            ThrowIf.Argument.IsNull(dbUgoFilterService, nameof(dbUgoFilterService));
            ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
            ThrowIf.Argument.IsNull(noteService, nameof(noteService));
            ThrowIf.Argument.IsNull(dataBaseManagerSrv, nameof(dataBaseManagerSrv));
            ThrowIf.Argument.IsNull(caeReportInitializer, nameof(caeReportInitializer));
            ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            ThrowIf.Argument.IsNull(ugoTypesProvider, nameof(ugoTypesProvider));
            ThrowIf.Argument.IsNull(waterSystemService, nameof(waterSystemService));
            ThrowIf.Argument.IsNull(traceTextCreatorFactory, nameof(traceTextCreatorFactory));
            ThrowIf.Argument.IsNull(buildingMarkService, nameof(buildingMarkService));
            ThrowIf.Argument.IsNull(openingMarkIdProvider, nameof(openingMarkIdProvider));

            _woObjectFactory = woObjectFactory;
            _ugoBaseComponent = ugoBaseComponent;
            _dbUgoFilterService = dbUgoFilterService;
            _acadLayerService = acadLayerService;
            _noteService = noteService;
            _dataBaseManagerSrv = dataBaseManagerSrv;
            _caeReportInitializer = caeReportInitializer;
            _messageBox = messageBox;
            _acadServicesGlobVars = acadServicesGlobVars;
            _subNetExtractor = subNetExtractor;
            _ugoTypesProvider = ugoTypesProvider;
            _waterSystemService = waterSystemService;
            _traceTextCreatorFactory = traceTextCreatorFactory;
            _caeMarkableService = caeMarkableService;
            _buildingMarkService = buildingMarkService;
            _configurationLayerService = configurationLayerService;
        }

        public void InstallAcadSystem()
        {
            // A null HeatingAddIn.DataBase means the studio has not been initialized yet, and the
            // message box reports this.
            if (HeatingAddIn.DataBase == null)
            {
                _messageBox.Show("installAcadSystem before studio has been initialized");
            }

            // The factory's data ids for nodes, connections and fittings are set to fixed numbers.
            // The factory is also told to show the property page when it creates an object and to
            // skip the contour circle.
            _woObjectFactory.WoDataSettings.NodeDataId = 6007;
            _woObjectFactory.WoDataSettings.ConnDataId = 6006;
            _woObjectFactory.WoDataSettings.FittDataId = 6016;
            _woObjectFactory.IsShowPropPageOnCreate = true;
            _woObjectFactory.IsShowContourCircleOnCreate = false;
            _ugoBaseComponent.UgoEditorType = UgoBaseComponent.UgoEditorFormView.Modal;
            _dbUgoFilterService.Load();
            _acadLayerService.CurrentLayer = Layers.Pipes;
            SetMarkingClasses();
            InstallReports();
            _dataBaseManagerSrv.DbNewFile = "htdb_new";
            _subNetExtractor.SetIsSubNetThroughElements(true);
            InstallNotes();
        }

        /// <summary>
        /// Each AddMarkableType call pairs a model type with a localized name and a group path
        /// built from the shown pattern. A second service, the building mark service, then receives
        /// one mark object provider per equipment type.
        /// </summary>
        private void SetMarkingClasses()
        {
            // With the pattern "{0}.<{1}>.<{2}>", the Radiator path starts with the HotDevice
            // entry, followed by RadiationDevice and RadiationDeviceMount in angle brackets. Most
            // of the registrations below reuse this shape.
            _caeMarkableService.AddMarkableType(typeof(Radiator), HtDbLocalizationDictionary.HotDeviceMountKitLocalizationDictNumber, LocalizationManager.Format("{0}.<{1}>.<{2}>", HtDbLocalizationDictionary.HotDevice, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount));
            _caeMarkableService.AddMarkableType(typeof(SmoothPipesCase), HtNetsLocalizationDictionary.RadiatorKitLocationDictNumber, LocalizationManager.Format("{0}.<{1}>.<{2}>", HtDbLocalizationDictionary.HotDeviceKit, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount));
            _caeMarkableService.AddMarkableType(typeof(HeatingBoiler), HtDbLocalizationDictionary.BoilerLocalizationDictNumber, LocalizationManager.Format("{0}.<{1}>.<{2}>", HtDbLocalizationDictionary.BoilerName, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount));
            _caeMarkableService.AddMarkableType(typeof(IPump), PipingDBLocalizationDictionary.Pump, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.MechanicalEquipment, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount));
            _caeMarkableService.AddMarkableType(typeof(IWaterGauge), PipingDBLocalizationDictionary.Gauge1, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.Fitting, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount));
            _caeMarkableService.AddMarkableType(typeof(Manometer), PipingDBLocalizationDictionary.Manometer, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.Manometer1, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount));       
            _caeMarkableService.AddMarkableType(typeof(Thermometer), PipingDBLocalizationDictionary.Thermometer, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.Thermometer1, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount));
            _caeMarkableService.AddMarkableType(typeof(Thermomanometer), PipingDBLocalizationDictionary.TermoManometer, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.Termomanometer1, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount));
            // ITbFixture is registered five times with different names and paths. The trailing
            // type name from TbFixtures.GetTypeNameByEnum is what separates the manometer, bolt,
            // valve, tap and vibration compensator entries that share this one interface.
            _caeMarkableService.AddMarkableType(typeof(ITbFixture), DataBaseLocalizationDictionary.Gauge, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.FittingsKit, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount), TbFixtures.GetTypeNameByEnum(TbFixtureType.Manometer));
            _caeMarkableService.AddMarkableType(typeof(ITbFixture), PipingDBLocalizationDictionary.Gate1, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.FittingKit, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount), TbFixtures.GetTypeNameByEnum(TbFixtureType.Bolt));
            _caeMarkableService.AddMarkableType(typeof(ITbFixture), PipingDBLocalizationDictionary.Valve, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.FittingKit1, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount), TbFixtures.GetTypeNameByEnum(TbFixtureType.Valve));
            _caeMarkableService.AddMarkableType(typeof(ITbFixture), PipingDBLocalizationDictionary.Tap, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.FittingKit2, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount), TbFixtures.GetTypeNameByEnum(TbFixtureType.Tap));
            _caeMarkableService.AddMarkableType(typeof(ITbFixture), PipingDBLocalizationDictionary.Compensator, LocalizationManager.Format("{0}.<{1}>.<{2}>", PipingDBLocalizationDictionary.FittingKit3, CaeProjectLocalizationDictionary.RadiationDevice, CaeProjectLocalizationDictionary.RadiationDeviceMount), TbFixtures.GetTypeNameByEnum(TbFixtureType.VibrationCompensator));
            // Opening kits are split the same way, by the literals "SMALL" and "LARGE". Their
            // paths use a shorter shape: a bare FireInterception entry for small kits and
            // <Penetration> for large ones.
            _caeMarkableService.AddMarkableType(typeof(AcadOpeningKit), CaeModelLocalizationDictionary.Small, LocalizationManager.Format("{0}", CaeProjectLocalizationDictionary.FireInterception), "SMALL");
            _caeMarkableService.AddMarkableType(typeof(AcadOpeningKit), CaeModelLocalizationDictionary.Large, LocalizationManager.Format("<{0}>", CaeProjectLocalizationDictionary.Penetration), "LARGE");
            // This runs only after every markable type above has been registered.
            _caeMarkableService.LoadMarkableFields();
            // Providers are keyed by type. Pump and gauge use the same interfaces registered
            // above, but gate, valve, tap and compensator are keyed by their concrete classes
            // instead of by ITbFixture.
            _buildingMarkService.AddProvider(typeof(IPump), new PumpMarkObjectProvider());
            _buildingMarkService.AddProvider(typeof(IWaterGauge), new WaterGaugeMarkObjectProvider());
            _buildingMarkService.AddProvider(typeof(Gate), new GateMarkObjectProvider());
            _buildingMarkService.AddProvider(typeof(Valve), new ValveMarkObjectProvider());
            _buildingMarkService.AddProvider(typeof(Tap), new TapMarkObjectProvider());
            _buildingMarkService.AddProvider(typeof(VibrationCompensator), new VibrationCompensatorMarkObjectProvider());
        }

        /// <summary>
        /// Makes ten report install calls, each setting a schema and a config path. The shared CAE
        /// report initializer then sets up the applied documents, working drawing, works scope and
        /// penetration reports.
        /// </summary>
        private void InstallReports()
        {
            InstallSpecification();
            InstallHtDeviceNodeListReport();
            InstallHeatingRingReport();
            InstallSmallRingsReport();
            InstallBalancingReport();
            InstallRoomExplication();
            InstallUgoReport();
            InstallCommonHeatingReport();
            InstallHeatingDevicesHeatReport();
            InstallMainInformationReport();
            _caeReportInitializer.InitAppliedDocsList();
            _caeReportInitializer.InitWorkingDrawingList();
            _caeReportInitializer.InitWorksScopeList();
            _caeReportInitializer.InitPenetrationReport();
        }

        /// <summary>
        /// Every Install…Report method follows the same two steps. CreateSchema receives the
        /// assemblies that hold the report's types, then ConfigPath points to a file beneath
        /// UserDataPath. Here that file is
        /// Report\MainInformationReport\MainInformationReport.config.
        /// </summary>
        private void InstallMainInformationReport()
        {
            MainInformationReport.CreateSchema(new List<Assembly>() { typeof(MainInformationReport).Assembly });
            MainInformationReport.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\MainInformationReport\MainInformationReport.config");
        }

        private void InstallHeatingDevicesHeatReport()
        {
            HeatingDevicesHeatReport.CreateSchema(new List<Assembly>() { typeof(HeatingDevicesHeatReport).Assembly });
            HeatingDevicesHeatReport.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\HeatReport\HeatingDevicesHeatReport.config");
        }

        private void InstallHeatingRingReport()
        {
            HeatingRingHydralicReport.CreateSchema(new List<Assembly>() { typeof(HeatingRingHydralicReport).Assembly });
            HeatingRingHydralicReport.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\HydralicReport\HeatingRingHydralicReport.config");
        }

        private void InstallSmallRingsReport()
        {
            SmallHydralicRingsReport.CreateSchema(new List<Assembly>() { typeof(SmallHydralicRingsReport).Assembly });
            SmallHydralicRingsReport.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\SmallRings\SmallHydralicRingsReport.config");
        }

        private void InstallBalancingReport()
        {
            BalancingReport.CreateSchema(new List<Assembly>() { typeof(BalancingReport).Assembly });
            BalancingReport.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\BalancingReport\BalancingReport.config");
        }

        private void InstallCommonHeatingReport()
        {
            // Unlike most reports here, the schema assembly comes from the record type
            // CommonHeatingReportRecord and not from the report class itself.
            CommonHeatingReport.CreateSchema(new List<Assembly>() { typeof(CommonHeatingReportRecord).Assembly });
            CommonHeatingReport.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\CommonHeatingReport\CommonHeatingReport.config");
        }

        private void InstallHtDeviceNodeListReport()
        {
            HtDeviceNodeListReport.CreateSchema(new List<Assembly>() { typeof(HtDeviceNodeListRecord).Assembly });
            HtDeviceNodeListReport.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\DeviceReport\HtDeviceNodeList.config");
            // The root report and the project device list receive the same path string at this
            // moment. Assigning HtDeviceNodeListReport.ConfigPath again later does not move the
            // other two.
            HtDeviceRootReport.ConfigPath = HtDeviceNodeListReport.ConfigPath;
            HtProjectDeviceListReport.ConfigPath = HtDeviceNodeListReport.ConfigPath;
        }

        private void InstallSpecification()
        {
            // The specification schema draws on six assemblies, from opening elements through
            // pipes. It is the only schema here that also receives an attribute type,
            // SpecTableRootAttribute.
            Specification.CreateSchema(new List<Assembly>() { typeof(DbOpeningElement).Assembly, typeof(AcadOpeningKit).Assembly, typeof(IAcadNetFactory).Assembly, typeof(NetsComponent).Assembly, typeof(CommonDeviceCreator).Assembly, typeof(DbPipe).Assembly }, typeof(SpecTableRootAttribute));
            Specification.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\Equip\Specification.config");
        }

        private void InstallNotes()
        {
            // The notes config path is assigned before InstallNotes is called.
            _noteService.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\Notes\Notes.config");
            List<Assembly> notesAssemblies = new List<Assembly>
            {
                typeof(TbTrace).Assembly,
                typeof(Radiator).Assembly,
                typeof(RoomContour).Assembly,
            };

            // Notes are collected from the assemblies of TbTrace, Radiator and RoomContour. The
            // second argument is passed as null.
            _noteService.InstallNotes(notesAssemblies, null);
        }

        private void InstallRoomExplication()
        {
            // Both the report's assembly and its record's assembly are passed. If they are the
            // same assembly, it appears in the list twice.
            RoomExplication.CreateSchema(new List<Assembly>() { typeof(RoomExplication).Assembly, typeof(RoomExplicationRecord).Assembly });
            RoomExplication.ConfigPath = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report\RoomExpl\RoomExpl.config");
        }

        /// <summary>
        /// Fills UgoList.ReportTypes from every provider, builds the UGO list schema from
        /// CaeComponent's assembly alone, sets its config path, and appends a trace data provider.
        /// </summary>
        private void InstallUgoReport()
        {
            // For example, two providers returning {1, 2} and {3} cause Add to be called with 1, 2
            // and then 3, in provider order. An empty provider list adds nothing.
            foreach (IUgoTypesProvider ugoTypesProvider in _ugoTypesProvider)
            {
                foreach (int type in ugoTypesProvider.GetTypeList())
                {
                    UgoList.ReportTypes.Add(type);
                }
            }

            List<Assembly> ugoAssemblies = new List<Assembly>();
            // reportDir is UserDataPath\Report and serves as the base for the UgoList subfolder.
            string reportDir = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report");
            ugoAssemblies.Add(typeof(CaeComponent).Assembly);

            UgoList.CreateSchema(ugoAssemblies);
            UgoList.ConfigPath = PathCombiner.Combine(reportDir, @"UgoList\UgoList.config");

            // CustomProviderList is reached through the type, so each call to this method appends
            // another trace provider built from the water system, trace text and layer services.
            UgoListDataProvider.CustomProviderList.Add(new TbUgoListTraceDataProvider(_waterSystemService, _traceTextCreatorFactory, _configurationLayerService));
        }
    }
}
