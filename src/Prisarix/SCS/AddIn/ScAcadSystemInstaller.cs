/*
 * Configures the SCS add-in at startup by writing SCS-specific values into shared CAD and CAE
 * services and into static settings of panel, report, specification and dictionary classes.
 * InstallAcadSystem is the single public entry and runs the private steps in a fixed order: object
 * data ids and database settings, marking classes, specification, cable dictionaries and reports,
 * then notes and document options. Most targets are static properties or lists, so the values
 * apply process-wide rather than to this instance. Report and dictionary config files are resolved
 * under the user data path, in subfolders of its Report folder.
 */
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Data.DataBaseMager;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

using Guard;
using Prisarix.Acad.Localization;
using Prisarix.Acad.UgoBase;

using Prisarix.CAE.Model.Localization;

using System.Reflection;
using Prisarix.CAE.AiTools;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.NoteSettings.NoteConverter;
using Prisarix.CAE.Objects.Opening;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report.RoomExplication;
using Prisarix.CAE.Report.Ugo;
using Prisarix.CAE.Report.UgoList;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.StampInfo;
using Prisarix.ObjectLib.WireCommon.ScsPanel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.ReportGenerator.Documents;
using Prisarix.SCS.Reports;
using Prisarix.SCS.Reports.Cabling;
using static Prisarix.Studio.DocCore.DataGridDocumentControl;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.SCS.AddIn;

/// <summary>
/// Keeps no state of its own besides the injected services whose settings InstallAcadSystem
/// overwrites.
/// </summary>
[Component]
public sealed class ScAcadSystemInstaller : IScAcadSystemInstaller
{
    private readonly IWoObjectFactory _woObjectFactory;

    private readonly IDataBaseManager _dataBaseManagerSrv;

    private readonly IUgoBaseComponent _ugoBaseComponent;

    private readonly IDbUgoFilterService _dbUgoFilterService;

    private readonly IDocumentGenerator _documentGenerator;

    private readonly IMasterDeviceConnecting _masterDeviceConnecting;

    private readonly INoteService _noteService;

    private readonly INoteConverterService _noteConverterService;

    private readonly ICaeMarkableService _caeMarkableService;

    private readonly ICaeReportInitializer _caeReportInitializer;

    private readonly ICaeStampInfoService _caeStampInfoService;

    private readonly IGlobVarsService _globVarsService;

    /// <summary>
    /// Takes fifteen services, but only twelve of them are kept in fields for use by the install
    /// steps.
    /// </summary>
    public ScAcadSystemInstaller(IWoObjectFactory woObjectFactory,
                                 IDataBaseManager dataBaseManagerSrv,
                                 IUgoBaseComponent ugoBaseComponent,
                                 IDbUgoFilterService dbUgoFilterService,
                                 IDocumentGenerator documentGenerator,
                                 IMasterDeviceConnecting masterDeviceConnecting,
                                 INoteService noteService,
                                 INoteConverterService noteConverterService,
                                 ICaeMarkableService caeMarkableService,
                                 ICaeReportInitializer caeReportInitializer,
                                 ICaeStampInfoService caeStampInfoService,
                                 IApplicationInformation applicationInformation,
                                 IGlobVarsService globVarsService,
                                 IBuildingMarkService buildingMarkService,
                                 IOpeningMarkIdProvider openingMarkIdProvider)
    {
        // Every service that is stored in a field is checked for null first, so a missing
        // dependency fails here at construction rather than partway through installation.
        ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
        ThrowIf.Argument.IsNull(dataBaseManagerSrv, nameof(dataBaseManagerSrv));
        ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
        ThrowIf.Argument.IsNull(dbUgoFilterService, nameof(dbUgoFilterService));
        ThrowIf.Argument.IsNull(documentGenerator, nameof(documentGenerator));
        ThrowIf.Argument.IsNull(masterDeviceConnecting, nameof(masterDeviceConnecting));
        ThrowIf.Argument.IsNull(noteService, nameof(noteService));
        ThrowIf.Argument.IsNull(noteConverterService, nameof(noteConverterService));
        ThrowIf.Argument.IsNull(caeMarkableService, nameof(caeMarkableService));
        ThrowIf.Argument.IsNull(caeReportInitializer, nameof(caeReportInitializer));
        ThrowIf.Argument.IsNull(caeStampInfoService, nameof(caeStampInfoService));
        ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
        ThrowIf.Argument.IsNull(openingMarkIdProvider, nameof(openingMarkIdProvider));
        ThrowIf.Argument.IsNull(buildingMarkService, nameof(buildingMarkService));
        _woObjectFactory = woObjectFactory;
        _dataBaseManagerSrv = dataBaseManagerSrv;
        _ugoBaseComponent = ugoBaseComponent;
        _dbUgoFilterService = dbUgoFilterService;
        _documentGenerator = documentGenerator;
        _masterDeviceConnecting = masterDeviceConnecting;
        _noteService = noteService;
        _noteConverterService = noteConverterService;
        _caeMarkableService = caeMarkableService;
        _caeReportInitializer = caeReportInitializer;
        _caeStampInfoService = caeStampInfoService;
        _globVarsService = globVarsService;
    }

    /// <summary>
    /// Applies all SCS settings; each step writes into shared services or static members, so other
    /// code reading those settings sees the SCS values only after this method has run.
    /// </summary>
    public void InstallAcadSystem()
    {
        // Replaces the static text color resolver used by ScsPanel with the panel-specific
        // resolver.
        ScsPanel.TextColorResolver = new PanelColorResolver();

        // The node and connection data ids are assigned exactly as given; the fitting id is set
        // separately a few steps later.
        _woObjectFactory.WoDataSettings.NodeDataId = 2025;
        _woObjectFactory.WoDataSettings.ConnDataId = 2001;

        // Points the database manager at the "scs_dbnew" file name for new databases.
        _dataBaseManagerSrv.DbNewFile = "scs_dbnew";
        _ugoBaseComponent.UgoEditorType = UgoBaseComponent.UgoEditorFormView.UgoBaseDockableEditor;
        // Loads the UGO filter only after the editor type has been set on the UGO component.
        _dbUgoFilterService.Load();

        _woObjectFactory.WoDataSettings.FittDataId = 2060;

        // The stamp type is passed as a Type rather than as an instance.
        _caeStampInfoService.StampType = typeof(ScsStampInfo);
        // Marking classes are registered before the specification, the dictionaries and the notes
        // are installed.
        SetMarkingClasses();

        InstallSpecification();

        InstallCableDic();

        InstallNotes();
        // Sets the static column sizing of the report view so columns are sized by their content.
        DocReportView.SizeType = ColumnSizeTypeEnum.ByContent;
        _documentGenerator.UseCustomTemplate = true;
        // Makes ScsShellDistr the default master type used for device connecting.
        _masterDeviceConnecting.DefaultMasterType = typeof(ScsShellDistr);
    }

    /// <summary>
    /// Installs notes from a fixed set of assemblies and registers localized names for several note
    /// types.
    /// </summary>
    private void InstallNotes()
    {
        // The notes config path is assigned before InstallNotes runs, so that call already sees
        // the SCS path under the user data folder.
        _noteService.ConfigPath = PathCombiner.Combine(_globVarsService.UserDataPath, @"Report\Notes\Notes.config");

        // These are the assemblies scanned for notes: the CAD net factory, the layer service, the
        // SCS workplace, the add-in itself and the room contour model.
        List<Assembly> installAssemblies = new List<Assembly>
                                         {
                                           typeof(IAcadNetFactory).Assembly,
                                           typeof(CadLayerService).Assembly,
                                           typeof(ScsWorkPlace).Assembly,
                                           typeof(ScsAddIn).Assembly,
                                           typeof(RoomContour).Assembly
                                         };

        // The second argument is passed as null.
        _noteService.InstallNotes(installAssemblies, null);

        // Each converter item pairs a localized display name with a note type. The key therefore
        // depends on the UI language active when this runs.
        _noteConverterService.AddNoteConvertItem(CadToolwareLocalizationDictionary.Ugos.GetLocalizedString(), NoteTypeEnum.Ugo);
        _noteConverterService.AddNoteConvertItem(WireCommonLocalizationDictionary.SkippedCharactersPbxNodeName.GetLocalizedString(), NoteTypeEnum.ScsNodeDataSkippedCharactersPattern);
        _noteConverterService.AddNoteConvertItem(WireCommonLocalizationDictionary.SkippedCharactersPbxLineName.GetLocalizedString(), NoteTypeEnum.ScsDataLineSkippedCharactersPattern);
        
        _noteConverterService.AddNoteConvertItem(CadToolwareLocalizationDictionary.Lines.GetLocalizedString(), NoteTypeEnum.LineType);
    }

    /// <summary>
    /// Инициализация классов объектов (и типов объектов) для маркировки.
    /// </summary>
    private void SetMarkingClasses()
    {
        // The type, its localized display name and the shared "Projecting" group are passed to
        // each registration.
        _caeMarkableService.AddMarkableType(typeof(ScsCommutatorPanel),
                                            WireCommonLocalizationDictionary.CommuticationCabinetCommuticationPanel.GetLocalizedString(),
                                            CaeProjectLocalizationDictionary.Projecting.GetLocalizedString());

        _caeMarkableService.AddMarkableType(typeof(ScsOrganaizerPanel),
                                            WireCommonLocalizationDictionary.Magazine.GetLocalizedString(),
                                            CaeProjectLocalizationDictionary.Projecting.GetLocalizedString());

        _caeMarkableService.AddMarkableType(typeof(ScsSwitchSocketPanel), Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary.CommuticationCabinetCommuticationPanelSocketSwitch.GetLocalizedString(),
                                            CaeProjectLocalizationDictionary.Projecting.GetLocalizedString());

        // ScsSwitchUtpPanel is registered five times, and only the last string ("HC", "IC", "MC",
        // "TC", "DC") and the display name tell the entries apart.
        _caeMarkableService.AddMarkableType(
                                         typeof(ScsSwitchUtpPanel),
                                         Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary.CommuticationCabinetCommuticationPanelUtpSwitchHc.GetLocalizedString(),
                                         CaeProjectLocalizationDictionary.Projecting.GetLocalizedString(),
                                         "HC");

        _caeMarkableService.AddMarkableType(
                                         typeof(ScsSwitchUtpPanel),
                                         Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary.CommuticationCabinetCommuticationPanelUtpSwitchIc.GetLocalizedString(),
                                         CaeProjectLocalizationDictionary.Projecting.GetLocalizedString(),
                                         "IC");

        _caeMarkableService.AddMarkableType(
                                         typeof(ScsSwitchUtpPanel),
                                         Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary.CommuticationCabinetCommuticationPanelUtpSwitchMc.GetLocalizedString(),
                                         CaeProjectLocalizationDictionary.Projecting.GetLocalizedString(),
                                         "MC");

        _caeMarkableService.AddMarkableType(
                                         typeof(ScsSwitchUtpPanel),
                                         Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary.CommuticationCabinetCommuticationPanelUtpSwitchTc.GetLocalizedString(),
                                         CaeProjectLocalizationDictionary.Projecting.GetLocalizedString(),
                                         "TC");

        _caeMarkableService.AddMarkableType(
                                         typeof(ScsSwitchUtpPanel),
                                         Prisarix.ObjectLib.SCS.Db.Localization.ObjectLibScsLocalizationDictionary.CommuticationCabinetCommuticationPanelUtpSwitchDc.GetLocalizedString(),
                                         CaeProjectLocalizationDictionary.Projecting.GetLocalizedString(),
                                         "DC");

        // AcadOpeningKit is registered twice, as "SMALL" and "LARGE". The small variant's prefix
        // text is the bare localized value, formatted with "{0}". The large variant wraps its
        // value in angle brackets with "<{0}>", the same placeholder style used by the default
        // document code.
        _caeMarkableService.AddMarkableType(typeof(AcadOpeningKit),
                                            CaeModelLocalizationDictionary.Opening,
                                            LocalizationManager.Format("{0}", new object[] { CaeProjectLocalizationDictionary.Prefix }),
                                            "SMALL");

        _caeMarkableService.AddMarkableType(typeof(AcadOpeningKit),
                                            CaeModelLocalizationDictionary.OpeningKitOverall,
                                            LocalizationManager.Format("<{0}>", new object[] { CaeProjectLocalizationDictionary.OpeningKit }),
                                            "LARGE");

        // Runs only after every AddMarkableType call above, so all registered types are present
        // when the fields are loaded.
        _caeMarkableService.LoadMarkableFields();
    }

    private void InstallSpecification()
    {
        // Builds the specification schema from the SCS schema assemblies, with
        // SpecTableRootAttribute passed as the attribute type.
        Specification.CreateSchema(Reports.Specification.ScsSpecificationSchemaAssemblies.Get(), typeof(SpecTableRootAttribute));
        // The specification reads its config file from Report\Equip under the user data path.
        Specification.ConfigPath = PathCombiner.Combine(_globVarsService.UserDataPath, @"Report\Equip\Specification.config");
    }

    /// <summary>
    /// Despite its name, this step also sets the stamp data provider and the default document code,
    /// and it initializes the general report lists.
    /// </summary>
    private void InstallCableDic()
    {
        // The report stamp data provider is given as a Type, the same way as the stamp type in
        // InstallAcadSystem.
        ReportDocument.ReportStampDataProvider = typeof(ScsOpsReportStampData);
        // The default code is built from eight localized placeholders, each in angle brackets and
        // joined by hyphens, for example "<Thread>-<Stage>-…-<sheet>-<sheetQuantity>" when the UI
        // is in English.
        CaeProject.DefaultDocumentCode = $"<{CaeProjectLocalizationDictionary.Thread.GetLocalizedString()}>-<{CaeProjectLocalizationDictionary.StageCode.GetLocalizedString()}>-<{CaeProjectLocalizationDictionary.SystemCode.GetLocalizedString()}>-<{CaeProjectLocalizationDictionary.SectionCode.GetLocalizedString()}>-<{CaeProjectLocalizationDictionary.DocCode.GetLocalizedString()}>-<{CaeProjectLocalizationDictionary.ObjectDocumentType.GetLocalizedString()}>-<{PlatformLocalizationDictionary.sheet.GetLocalizedString()}>-<{PlatformLocalizationDictionary.sheetQuantity.GetLocalizedString()}>";

        // Base folder that every report and dictionary config path below is combined with.
        var reportConfigPath = PathCombiner.Combine(_globVarsService.UserDataPath, "Report");

        // A single assembly list, taken from the CableDicFieldAttribute assembly, is shared by the
        // three cable dictionary schemas.
        List<Assembly> cableDicAssemblies = new List<Assembly>
        {
          typeof(CableDicFieldAttribute).Assembly,
        };

        // Each dictionary follows the same pattern: its schema is created first, then its static
        // ConfigPath is set to its own subfolder and file.
        CabelDictMainLine.CreateSchema(cableDicAssemblies);
        CabelDictMainLine.ConfigPath = PathCombiner.Combine(reportConfigPath, @"MainLineCableDic\CableDic.config");

        CabelDictWpToCross.CreateSchema(cableDicAssemblies);
        CabelDictWpToCross.ConfigPath = PathCombiner.Combine(reportConfigPath, @"WpToCrossCableDic\CableDic.config");

        CabelDictWpToShell.CreateSchema(cableDicAssemblies);
        CabelDictWpToShell.ConfigPath = PathCombiner.Combine(reportConfigPath, @"WpToShellCableDic\CableDic.config");

        // Unlike the cable dictionaries, the workplace dictionary and room explication build their
        // schemas from their own assemblies.
        WorkPlaceDictionary.CreateSchema(new List<Assembly>
                                         {
                                           typeof(WorkPlaceDictionary).Assembly,
                                         });
        WorkPlaceDictionary.ConfigPath = PathCombiner.Combine(reportConfigPath, @"WpDic\WpDic.config");

        RoomExplication.CreateSchema(new List<Assembly>
                                     {
                                       typeof(RoomExplication).Assembly,
                                       typeof(RoomExplicationRecord).Assembly,
                                     });
        RoomExplication.ConfigPath = PathCombiner.Combine(reportConfigPath, @"RoomExpl\RoomExpl.config");

        // Initializes the applied-documents, working-drawing, works-scope and penetration report
        // lists through the shared CAE initializer.
        _caeReportInitializer.InitAppliedDocsList();
        _caeReportInitializer.InitWorkingDrawingList();
        _caeReportInitializer.InitWorksScopeList();

        _caeReportInitializer.InitPenetrationReport();

        // Twelve numeric report type ids are appended to the static UgoList.ReportTypes collection
        // in this order, exactly as given.
        UgoList.ReportTypes.Add(2100);
        UgoList.ReportTypes.Add(2101);
        UgoList.ReportTypes.Add(2001);
        UgoList.ReportTypes.Add(2016);
        UgoList.ReportTypes.Add(2036);
        UgoList.ReportTypes.Add(2037);
        UgoList.ReportTypes.Add(2035);
        UgoList.ReportTypes.Add(2029);
        UgoList.ReportTypes.Add(2039);
        UgoList.ReportTypes.Add(2004);
        UgoList.ReportTypes.Add(2007);
        UgoList.ReportTypes.Add(127);

        // The UGO list schema is built from the CaeComponent assembly.
        UgoList.CreateSchema(new List<Assembly>
                             {
                               typeof(CaeComponent).Assembly,
                             });
        // The UGO list config path is set after its report types and schema are in place.
        UgoList.ConfigPath = PathCombiner.Combine(reportConfigPath, @"UgoList\UgoList.config");

        // Appends two SCS data providers, one for traces and one for workplaces, to the shared
        // custom provider list used by UgoListDataProvider.
        UgoListDataProvider.CustomProviderList.Add(new ScsUgoListTraceDataProvider());
        UgoListDataProvider.CustomProviderList.Add(new ScsUgoListWorkPlaceDataProvider());

        // The three cabling reports use the same two-step setup as the dictionaries above.
        MainLineCabling.CreateSchema(new List<Assembly>
                                     {
                                       typeof(MainLineCabling).Assembly,
                                     });
        MainLineCabling.ConfigPath = PathCombiner.Combine(reportConfigPath, @"MainLineCabling\MainLineCabling.config");

        // WpToShellCabling.CreateSchema builds a DocSchema named "WpToShellCabling" from the given
        // assemblies, with cabling table and field attributes plus primitive and spec field
        // attributes, and it sets WpToShellCablingPatternDocumentItem as the item type. The
        // ConfigPath assigned next is the static value returned by both the report's GetConfigName
        // and that item's GetConfigPath.
        WpToShellCabling.CreateSchema(new List<Assembly>
                                      {
                                        typeof(WpToShellCabling).Assembly,
                                      });
        WpToShellCabling.ConfigPath = PathCombiner.Combine(reportConfigPath, @"WpToShellCabling\WpToShellCabling.config");

        WpToCrossCabling.CreateSchema(new List<Assembly>
                                      {
                                        typeof(WpToCrossCabling).Assembly,
                                      });
        // Last step of installation: the workplace-to-cross cabling report gets its schema and its
        // config file path.
        WpToCrossCabling.ConfigPath = PathCombiner.Combine(reportConfigPath, @"WpToCrossCabling\WpToCrossCabling.config");
    }
}
