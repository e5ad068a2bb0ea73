/*
 * Configures the electrical module inside the CAD host. It sets object-factory and database
 * defaults, registers marking templates for electrical object types, builds the specification and
 * note schemas, and registers report schemas together with their config file paths. The
 * constructor receives every service through injection and keeps them in readonly fields.
 * InstallAcadSystem is the only public entry point, and it calls the private steps in a fixed
 * order inside one try block. Several steps write to static members (Specification, the report
 * classes, UgoList) instead of injected services, so their effects are process-wide. Every config
 * path is built under the user data folder from the globals service.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.NoteSettings.NoteConverter;
using Prisarix.CAE.Objects.Opening;
using Prisarix.Data.DataBaseMager;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.SP130;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Utils;


namespace Prisarix.Electrica.AddIn
{
    using Prisarix.CAE.Db.DbDevice.Opening;
    using Prisarix.Electrica.AddIn.Localization;
    using Prisarix.Electrica.AddIn.Reports.CabelSupplyReport;
    using Prisarix.Electrica.AddIn.Reports.RoomExplication;
    using Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport;
    using Prisarix.Electrica.Calc;
    using Prisarix.Electrica.Reports.LightReport;
    using Prisarix.Electrica.Reports.ShellReport;
    using Prisarix.ObjectLib.ESN.Db.DbImpl;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;

    /// <summary>Класс Установщика модуля Электро</summary>
    /// <remarks>Возможны изменения. Поддержка обратной совместимости не гарантируется.</remarks>
    [Prisarix.Utils.ComponentAttribute]
    public sealed class ElAcadSystemInstaller : IElAcadSystemInstaller
    {
        /// <summary>
        /// Receives the node, connection and fitting data ids and the property-page flag during
        /// InstallAcadSystem.
        /// </summary>
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IDataBaseManager _dataBaseManagerSrv;
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IDbUgoFilterService _dbUgoFilterService;

        private readonly IMasterDeviceConnecting _masterDeviceConnecting;
        private readonly ICaeDocDataProvider _caeDocDataProvider;
        private readonly Prisarix.CAE.StampInfo.ICaeStampInfoService _caeStampInfoService;
        private readonly Prisarix.CAE.MarkService.ICaeMarkableService _caeMarkableService;

        /// <summary>
        /// Receives the mark-object providers for the case and switch-section types in
        /// SetMarkingClasses.
        /// </summary>
        private readonly IBuildingMarkService _buildingMarkService;
        private readonly INoteConverterService _noteConverterService;
        /// <summary>
        /// Gets its config path first and then the note schemas, both in InstallNotes.
        /// </summary>
        private readonly Prisarix.Acad.Ifaces.INoteService _noteService;
        private readonly ICaeReportInitializer _caeReportInitializer;
        /// <summary>
        /// Supplies UserDataPath, the root folder for every config path this installer assigns.
        /// </summary>
        private readonly IGlobVarsService _globVarsService;

        /// <summary>
        /// Every argument passes a Guard null check, with its own parameter name as the string,
        /// before any field is assigned. A missing dependency is therefore caught before the
        /// installer holds any state.
        /// </summary>
        public ElAcadSystemInstaller(
          IWoObjectFactory woObjectFactory,
          IDataBaseManager dataBaseManagerSrv,
          IUgoBaseComponent ugoBaseComponent,
          IDbUgoFilterService dbUgoFilterService,
          IMasterDeviceConnecting masterDeviceConnecting,
          ICaeDocDataProvider caeDocDataProvider,
          Prisarix.CAE.StampInfo.ICaeStampInfoService caeStampInfoService,
          Prisarix.CAE.MarkService.ICaeMarkableService caeMarkableService,
          IBuildingMarkService buildingMarkService,
          INoteConverterService noteConverterService,
          Prisarix.Acad.Ifaces.INoteService noteService,
          ICaeReportInitializer caeReportInitializer,
          IGlobVarsService globVarsService,
          IOpeningMarkIdProvider openingMarkIdProvider)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(globVarsService, "globVarsService");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(woObjectFactory, "woObjectFactory");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(dataBaseManagerSrv, "dataBaseManagerSrv");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, "ugoBaseComponent");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(dbUgoFilterService, "dbUgoFilterService");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting, "masterDeviceConnecting");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(caeDocDataProvider, "caeDocDataProvider");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(caeStampInfoService, "caeStampInfoService");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(caeMarkableService, "caeMarkableService");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(buildingMarkService, "buildingMarkService");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(noteConverterService, "noteConverterService");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(noteService, "noteService");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(caeReportInitializer, "caeReportInitializer");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(openingMarkIdProvider, "openingMarkIdProvider");

            this._woObjectFactory = woObjectFactory;
            this._dataBaseManagerSrv = dataBaseManagerSrv;
            this._ugoBaseComponent = ugoBaseComponent;
            this._dbUgoFilterService = dbUgoFilterService;
            
            this._masterDeviceConnecting = masterDeviceConnecting;
            this._caeDocDataProvider = caeDocDataProvider;
            this._caeStampInfoService = caeStampInfoService;
            this._caeMarkableService = caeMarkableService;

            this._buildingMarkService = buildingMarkService;
            this._noteConverterService = noteConverterService;
            this._noteService = noteService;
            this._caeReportInitializer = caeReportInitializer;
            this._globVarsService = globVarsService;
        }

        /// <summary>
        /// Runs the whole module setup in a fixed order. All steps share one try block, so the
        /// first step that throws skips every step after it. The exception is only logged, so a
        /// caller cannot tell from this call whether setup finished.
        /// </summary>
        public void InstallAcadSystem()
        {
            try
            {
                // Node and connection data ids are fixed values written into the factory's data
                // settings before any marking or schema work. FittDataId is set later in the same
                // block.
                this._woObjectFactory.WoDataSettings.NodeDataId = 2025;
                this._woObjectFactory.WoDataSettings.ConnDataId = 2001;
                // Given as a bare name with no folder or extension.
                this._dataBaseManagerSrv.DbNewFile = "el_dbnew";
                // Marking templates are registered right after the data settings and before the
                // specification, notes and reports are set up.
                this.SetMarkingClasses();

                this._woObjectFactory.IsShowPropPageOnCreate = true;

                // The editor form type is set before the UGO filter service loads, so it is
                // already in place when Load runs.
                this._ugoBaseComponent.UgoEditorType = Prisarix.Acad.UgoBase.UgoBaseComponent.UgoEditorFormView.NewForm;
                this._dbUgoFilterService.Load();

                this._woObjectFactory.WoDataSettings.FittDataId = 2060;

                this.InstallSpecification();
                this.InstallNotes();
                this.InstallReports();
                // These last three assignments happen only when every earlier step succeeded,
                // because any exception above jumps straight to the catch block.
                this._caeStampInfoService.StampType = typeof(Prisarix.Electrica.Reports.ElStampInfo);
                this._caeDocDataProvider.Variant = ICaeDocDataProvider.StampVariant.ForCaeDocPresenter;
                this._masterDeviceConnecting.DefaultMasterType = typeof(ElBoard);
            }
            catch (Exception exception)
            {
                // The exception is logged with a fixed tag and swallowed. Any settings applied
                // before the failure stay in place.
                ExceptionLogger.Log(exception, "installCadSystem");
            }
        }
    
        #region  настройки модуля Спецификации

        /// <summary>
        /// Registers marking templates for the electrical object types, links ElCase to the
        /// ElDbCase registration, adds building mark providers, and calls LoadMarkableFields once
        /// at the end. Each AddMarkableType call passes a type, a localized caption and a template
        /// built by LocalizationManager.Format. In most templates the localized abbreviation comes
        /// before a dot and the localized field captions are wrapped in angle brackets, giving
        /// shapes such as Abbr.&lt;Field1&gt;&lt;Field2&gt;.
        /// </summary>
        private void SetMarkingClasses()
        {
            // The six box and station types that start here all use the same two-field template,
            // Abbr.<Field1><Field2>; only the caption and the abbreviation change.
            this._caeMarkableService.AddMarkableType(
                typeof(ElBox),
                ElsLocalizationDictionary.МаркаРазмера_для_щита, 
                LocalizationManager.Format("{0}.<{1}><{2}>",
                                            ElsAbbreviationLocalizationDictionary.Щит, 
                                            WireCommonLocalizationDictionary.ВыоченаПереклЦепь, 
                                            WireCommonLocalizationDictionary.ЗначениеУстУсЦепь));

            this._caeMarkableService.AddMarkableType(
                typeof(ElAutomatBox),
                ElsLocalizationDictionary.МаркаРазмера_для_АВ, 
                LocalizationManager.Format("{0}.<{1}><{2}>", 
                                            ElsAbbreviationLocalizationDictionary.АВ,
                                            WireCommonLocalizationDictionary.ВыоченаПереклЦепь, 
                                            WireCommonLocalizationDictionary.ЗначениеУстУсЦепь));

            this._caeMarkableService.AddMarkableType(
                typeof(ElKnifeBox),
                ElsLocalizationDictionary.МаркаРазмера_для_ящика_с_рубильником,
                LocalizationManager.Format("{0}.<{1}><{2}>",
                                            ElsAbbreviationLocalizationDictionary.ЯщикСРубильником,
                                            WireCommonLocalizationDictionary.ВыоченаПереклЦепь, 
                                            WireCommonLocalizationDictionary.ЗначениеУстУсЦепь));

            this._caeMarkableService.AddMarkableType(
                typeof(ElStarterBox),
                ElsLocalizationDictionary.МаркаРазмера_для_пускателя, 
                LocalizationManager.Format("{0}.<{1}><{2}>",
                                            ElsAbbreviationLocalizationDictionary.Пускатель, 
                                            WireCommonLocalizationDictionary.ВыоченаПереклЦепь,
                                            WireCommonLocalizationDictionary.ЗначениеУстУсЦепь));

            this._caeMarkableService.AddMarkableType(
                typeof(ElFrequenceTransformerBox),
                ElsLocalizationDictionary.МаркаРазмера_для_преобразователя_частоты, 
                LocalizationManager.Format("{0}.<{1}><{2}>",
                                            ElsAbbreviationLocalizationDictionary.ПреобразовательЧастоты,
                                            WireCommonLocalizationDictionary.ВыоченаПереклЦепь,
                                            WireCommonLocalizationDictionary.ЗначениеУстУсЦепь));

            this._caeMarkableService.AddMarkableType(
                typeof(ElPushButtonStation),
                ElsLocalizationDictionary.МаркаРазмера_для_поста_управления, 
                LocalizationManager.Format("{0}.<{1}><{2}>", 
                                            ElsAbbreviationLocalizationDictionary.ПК, 
                                            WireCommonLocalizationDictionary.ВыоченаПереклЦепь, 
                                            WireCommonLocalizationDictionary.ЗначениеУстУсЦепь));

            // ElShieldingUnit uses a single field, so its template has the shape Abbr.<Field>.
            this._caeMarkableService.AddMarkableType(
                typeof(ElShieldingUnit),
                ElsLocalizationDictionary.МаркаРазмера_для_блока_защиты, 
                LocalizationManager.Format("{0}.<{1}>",
                                            ElsAbbreviationLocalizationDictionary.БлокЗащиты,
                                            WireCommonLocalizationDictionary.Тип1));
            
            // The compensator puts a hyphen between its two fields instead of joining them
            // directly: Abbr.<Field1>-<Field2>.
            this._caeMarkableService.AddMarkableType(
                typeof(ElCompensatorReactivePower),
                ElsLocalizationDictionary.МаркаРазмера_для_компенсатора, 
                LocalizationManager.Format("{0}.<{1}>-<{2}>",
                                            ElsAbbreviationLocalizationDictionary.Компенсатор,
                                            WireCommonLocalizationDictionary.МощностьКВАр,
                                            ElsLocalizationDictionary.ШагРегулировки));

            // SchemaWire is registered three times. The trailing key (SUPPLY, GROUP, LT_GROUP) is
            // what separates the three registrations for the same type. SUPPLY and GROUP share an
            // identical template and differ only in caption and key.
            this._caeMarkableService.AddMarkableType(
                typeof(SchemaWire),
                ElsLocalizationDictionary.МаркировкаТрассыЭлектроснабжения,
                LocalizationManager.Format("{0}.<{1}>",
                                            ElsAbbreviationLocalizationDictionary.Трасса,
                                            WireCommonLocalizationDictionary.ИмяТрассы), 
                "SUPPLY");

            this._caeMarkableService.AddMarkableType(
                typeof(SchemaWire),
                ElsLocalizationDictionary.МаркировкаТрассыСопрягаемыхГрупп,
                LocalizationManager.Format("{0}.<{1}>",
                                            ElsAbbreviationLocalizationDictionary.Трасса,
                                            WireCommonLocalizationDictionary.ИмяТрассы), 
                "GROUP");

            // The LT_GROUP template has no abbreviation prefix. It is just two bracketed fields
            // joined by a hyphen, <Field1>-<Field2>.
            this._caeMarkableService.AddMarkableType(
                typeof(SchemaWire),
                ElsLocalizationDictionary.МаркировкаТрассыКабеля,
                LocalizationManager.Format("<{0}>-<{1}>",
                                            WireCommonLocalizationDictionary.МощностьКВАр,
                                            WireCommonLocalizationDictionary.Длина), 
                "LT_GROUP");

            // The control-port and SCS trace templates share the single-field shape Abbr.<Field>,
            // but each uses a different field.
            this._caeMarkableService.AddMarkableType(
                typeof(ElControlPort),
                ElsLocalizationDictionary.МаркировкаВыводаШУ,
                LocalizationManager.Format("{0}.<{1}>",
                                            ElsAbbreviationLocalizationDictionary.ВыводШУ,
                                            WireCommonLocalizationDictionary.ИмяТрассы));
            
            this._caeMarkableService.AddMarkableType(
                typeof(ScsTrace),
                WireCommonLocalizationDictionary.МаркировкаОбратнойТрассыSCS,
                LocalizationManager.Format("{0}.<{1}>",
                                            ElsAbbreviationLocalizationDictionary.ОбТрасса,
                                            WireCommonLocalizationDictionary.ТипТрассы));
            
            // Lighting, socket, switch, load switch and ElDbCase all share the shape
            // Abbr.<Field1>.<Field2>, with a dot between the two fields as well as after the
            // abbreviation.
            this._caeMarkableService.AddMarkableType(
                typeof(ElLighting),
                WireCommonLocalizationDictionary.МаркировкаОсветПрибора,
                LocalizationManager.Format("{0}.<{1}>.<{2}>",
                                            ElsAbbreviationLocalizationDictionary.ОсвПр,
                                            WireCommonLocalizationDictionary.ТипПрибора,
                                            WireCommonLocalizationDictionary.НомерВСхеме));
            
            this._caeMarkableService.AddMarkableType(
                typeof(ElSocket),
                ElsLocalizationDictionary.МаркировкаРозеток, 
                LocalizationManager.Format("{0}.<{1}>.<{2}>",
                                            ElsAbbreviationLocalizationDictionary.Розетка,
                                            WireCommonLocalizationDictionary.ТипПрибора,
                                            WireCommonLocalizationDictionary.НомерВСхеме));

            this._caeMarkableService.AddMarkableType(
                typeof(ElSwitch),
                ElsLocalizationDictionary.МаркировкаВыключателя,
                LocalizationManager.Format("{0}.<{1}>.<{2}>",
                                            ElsAbbreviationLocalizationDictionary.Выключатель,
                                            WireCommonLocalizationDictionary.ТипПрибора,
                                            WireCommonLocalizationDictionary.НомерВСхеме));

            this._caeMarkableService.AddMarkableType(
                typeof(ElCSwitch),
                ElsLocalizationDictionary.МаркаВыключателя_для_выключателя_нагрузки,
                LocalizationManager.Format("{0}.<{1}>.<{2}>",
                                            ElsAbbreviationLocalizationDictionary.ВыклН,
                                            WireCommonLocalizationDictionary.ТипПрибора,
                                            WireCommonLocalizationDictionary.НомерВСхеме));

            this._caeMarkableService.AddMarkableType(
                typeof(ElDbCase),
                ElsLocalizationDictionary.МаркировкаВыключателяАвтоматический,
                LocalizationManager.Format("{0}.<{1}>.<{2}>",
                                            ElsAbbreviationLocalizationDictionary.ВыклА,
                                            WireCommonLocalizationDictionary.ТипПрибора,
                                            WireCommonLocalizationDictionary.НомерВСхеме));

            // ElSwitchSection has no abbreviation; its template is a single bracketed field.
            this._caeMarkableService.AddMarkableType(
                typeof(Prisarix.Electrica.ElSwitchSection),
                ElsLocalizationDictionary.МаркировкаСекцийВыключателей,
                LocalizationManager.Format("<{0}>",
                                            WireCommonLocalizationDictionary.ИдСекции));
            
            // ElCase gets no template of its own here. It is paired with ElDbCase, whose
            // registration is made just above.
            this._caeMarkableService.AddMarkableTypeWrp(typeof(Prisarix.Electrica.ElCase), typeof(ElDbCase));
            // AcadOpeningKit is registered twice, under SMALL and LARGE. The SMALL template is the
            // plain localized caption with no brackets, while LARGE is one bracketed field.
            this._caeMarkableService.AddMarkableType(
                typeof(AcadOpeningKit),
                Prisarix.CAE.Model.Localization.CaeModelLocalizationDictionary.Размер,
                LocalizationManager.Format("{0}", CaeProjectLocalizationDictionary.ПроемНишаУголок),
                "SMALL");
            this._caeMarkableService.AddMarkableType(
                typeof(AcadOpeningKit),
                Prisarix.CAE.Model.Localization.CaeModelLocalizationDictionary.Маркировка,
                LocalizationManager.Format("<{0}>", WireCommonLocalizationDictionary.Тип1),
                "LARGE");

            // Each call creates its own provider instance. ElCase receives the same provider class
            // as ElDbCase, matching the wrapper pairing above.
            this._buildingMarkService.AddProvider(typeof(ElDbCase), new ElDbCase.CaseMarkObjectProvider());
            this._buildingMarkService.AddProvider(typeof(ElSwitchSection), new ElSwitchSection.SwitchSectionMarkObjectProvider());
            this._buildingMarkService.AddProvider(typeof(Electrica.ElCase), new ElDbCase.CaseMarkObjectProvider());

            // Called last, so it runs after every AddMarkableType and AddMarkableTypeWrp call in
            // this method.
            this._caeMarkableService.LoadMarkableFields();
        }

        #endregion настрокйи модуля спецификации

        /// <summary>
        /// Builds the specification schema from six assemblies and points Specification at its
        /// config file. It then builds a separate board-pattern document schema from the same
        /// assembly list, so adding an assembly to the list affects both schemas.
        /// </summary>
        private void InstallSpecification()
        {
            List<Assembly> listAssemblies = new List<Assembly>
                                              {
                                                  typeof(Prisarix.CAE.Db.DbDevice.Opening.DbOpeningElement).Assembly,
                                                  typeof(Prisarix.CAE.Objects.Opening.AcadOpeningKit).Assembly,
                                                  typeof(Prisarix.Acad.Net.IAcadNetFactory).Assembly,
                                                  typeof(Prisarix.SCS.CadLayerService).Assembly,
                                                  typeof(Prisarix.ObjectLib.ESN.Db.DbImpl.DbElLighting).Assembly,
                                                  typeof(Prisarix.ObjectLib.ESN.Modul.FiderFillingService).Assembly, 
                                              };

            // Static call: the schema is held on the Specification class, not on an injected
            // service. The root table attribute type is passed along with the assemblies.
            Prisarix.CAE.Specification.CreateSchema(listAssemblies, typeof(Prisarix.CAE.Model.BoM.Spec.SpecTableRootAttribute));

            // With UserDataPath as the folder, the path ends in Report\Equip\Specification.config;
            // the relative part uses backslash separators.
            Prisarix.CAE.Specification.ConfigPath = Prisarix.OS.PathCombiner.Combine(this._globVarsService.UserDataPath, @"Report\Equip\Specification.config");

            // The board-pattern schema is configured completely (child provider, assemblies, table
            // and field attributes, item type) before BuildSchema, which is called last.
            Prisarix.Studio.DocCore.DocSchema docSchema = Prisarix.Studio.DocCore.DocSchema.Create("SpecificationStandartBoardPattern");
            // ChildProvider is cleared explicitly instead of keeping whatever value Create
            // returned.
            docSchema.ChildProvider = null;
            docSchema.Assemblies.AddRange(listAssemblies);
            // This table attribute differs from the one given to CreateSchema above
            // (SpecTableSbAttribute instead of SpecTableRootAttribute). The three field attribute
            // types follow it.
            docSchema.TableAttributes.Add(typeof(Prisarix.CAE.Model.BoM.Spec.SpecTableSbAttribute));
            docSchema.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldPrimitiveAttribute));
            docSchema.FieldAttributes.Add(typeof(Prisarix.Data.DataFieldParentAttribute));
            docSchema.FieldAttributes.Add(typeof(Prisarix.CAE.Model.BoM.Spec.SpecFieldAttribute));
            docSchema.DocumentItemType = typeof(Prisarix.Studio.DocCore.PatternDocumentItem);
            docSchema.BuildSchema();
        }

        /// <summary>
        /// Sets the notes config path first, then installs note schemas from five assemblies and
        /// two field attribute types. Finally it maps localized block captions to NoteTypeEnum
        /// values for the converter.
        /// </summary>
        private void InstallNotes()
        {
            this._noteService.ConfigPath = Prisarix.OS.PathCombiner.Combine(this._globVarsService.UserDataPath, @"Report\Notes\Notes.config");
            // Overlaps with the specification list but drops the two opening assemblies and adds
            // the rooms-and-floors assembly that holds RoomContour.
            List<Assembly> listAssemblies = new List<Assembly>
					                          {
                                                  typeof(Prisarix.Acad.Net.IAcadNetFactory).Assembly,
                                                  typeof(Prisarix.SCS.CadLayerService).Assembly,
                                                  typeof(Prisarix.ObjectLib.ESN.Db.DbImpl.DbElLighting).Assembly,
                                                  typeof(Prisarix.ObjectLib.ESN.Modul.FiderFillingService).Assembly,
                                                  typeof(Prisarix.CAE.RoomsAndFloors.RoomContour).Assembly, 
                                              };

            // Field attribute types for room explication and shell report fields, passed to
            // InstallNotes together with the assemblies.
            List<Type> listTypes = new List<Type>
					                   {
                                           typeof(Prisarix.CAE.RoomsAndFloors.RoomExplFieldAttribute),
                                           typeof(Prisarix.Electrica.Reports.ShellReport.ElShellReportFieldAttribute),
                                       };
            
            this._noteService.InstallNotes(listAssemblies, listTypes);

            // Each caption is resolved with GetLocalizedString at install time, so the converter
            // receives the text of the language active at that moment. The seven captions map to
            // seven distinct NoteTypeEnum values.
            this._noteConverterService.AddNoteConvertItem(CadToolwareLocalizationDictionary.МногострочнаяБлок.GetLocalizedString(), NoteTypeEnum.Список_оборуд);
            this._noteConverterService.AddNoteConvertItem(CadToolwareLocalizationDictionary.ТекстовыйБлок.GetLocalizedString(), NoteTypeEnum.Маркировка_проводов);
            this._noteConverterService.AddNoteConvertItem(ElectricaAddInLocalizationDictionary.ВыноскиСекции_выключателя_.GetLocalizedString(), NoteTypeEnum.AVSection);
            this._noteConverterService.AddNoteConvertItem(ElectricaAddInLocalizationDictionary.ВыноскаГрупп.GetLocalizedString(), NoteTypeEnum.AVGroup);
            this._noteConverterService.AddNoteConvertItem(ElectricaAddInLocalizationDictionary.ВыноскаЖил.GetLocalizedString(), NoteTypeEnum.WireSelection);
            this._noteConverterService.AddNoteConvertItem(ElectricaAddInLocalizationDictionary.ВыноскаИмениТрассы.GetLocalizedString(), NoteTypeEnum.SchemaWire);
            this._noteConverterService.AddNoteConvertItem(WireCommonLocalizationDictionary.НПодключеннойТрассойGLB.GetLocalizedString(), NoteTypeEnum.SchemaWireGLB);
        }

        /// <summary>
        /// Every report here gets its schema first and its config path right after, all under one
        /// Report folder. The report initializer then sets up its four lists between the room
        /// explication and light calculation schemas. The UGO report types are filled in last,
        /// before the UgoList schema is created.
        /// </summary>
        private void InstallReports()
        {
            // Computed once and reused. For a UserDataPath of D:\Data the folder is
            // D:\Data\Report, and the first config below becomes
            // D:\Data\Report\CabelReport\CabelReportConfig.config.
            string reportPath = Prisarix.OS.PathCombiner.Combine(this._globVarsService.UserDataPath, "Report");
            Prisarix.Electrica.Reports.ElCableRegisterReport.CreateSchema(new List<Assembly> { typeof(Prisarix.Electrica.Reports.ElPowerDicRecord).Assembly });
			Prisarix.Electrica.Reports.ElCableRegisterReport.ConfigPath = Prisarix.OS.PathCombiner.Combine(reportPath, @"CabelReport\CabelReportConfig.config");

            // The cable supply report reads the same record assembly as the cable register report
            // above but uses its own config subfolder.
            ElCableSupplyRegisterReport.CreateSchema(new List<Assembly> { typeof(Prisarix.Electrica.Reports.ElPowerDicRecord).Assembly });
			ElCableSupplyRegisterReport.ConfigPath = Prisarix.OS.PathCombiner.Combine(reportPath, @"CableSupplyReport\CableSupplyReportConfig.config");


			ElShortCircuitCurrentReport.CreateSchema(new List<Assembly> { typeof(ElShortCircuitCurrentRecord).Assembly });
			ElShortCircuitCurrentReport.ConfigPath = Prisarix.OS.PathCombiner.Combine(reportPath, @"ShortCircuitReport\ShortCircuitReport.config");

            // The room explication schema takes two assemblies: the CAE one holding
            // RoomExplication itself and the one holding ElRoomExplicationRecord.
            Prisarix.CAE.Report.RoomExplication.RoomExplication.CreateSchema(new List<Assembly>
                                                                      {
                                                                      typeof(Prisarix.CAE.Report.RoomExplication.RoomExplication).Assembly,
                                                                      typeof(ElRoomExplicationRecord).Assembly,
                                                                      });
			Prisarix.CAE.Report.RoomExplication.RoomExplication.ConfigPath = Prisarix.OS.PathCombiner.Combine(reportPath, @"RoomExpl\RoomExpl.config");

            // The four initializer calls run in this order, after the room explication config path
            // is set.
            this._caeReportInitializer.InitAppliedDocsList();
            this._caeReportInitializer.InitWorkingDrawingList();
            this._caeReportInitializer.InitWorksScopeList();
            this._caeReportInitializer.InitPenetrationReport();
          	
			// The light calculation schema draws on the rooms-and-floors assembly, the same one
			// added to the notes assemblies, plus its own report assembly.
			ElLightCalcReport.CreateSchema(new List<Assembly>
                                                                      {
                                                                      typeof(Prisarix.CAE.RoomsAndFloors.RoomContour).Assembly,
                                                                      typeof(ElLightCalcReport).Assembly,
                                                                      });
			ElLightCalcReport.ConfigPath = Prisarix.OS.PathCombiner.Combine(reportPath, @"LightCalcReport\LightCalcReport.config");

			// The shell and shell-selection reports both read the assemblies of ElFider and
			// DbElFider, listed in a different order, each with its own report assembly.
			ElShellReport.CreateSchema(new List<Assembly>
                                                                      {
                                                                      typeof(ElFider).Assembly,
                                                                      typeof(ElShellReport).Assembly,
                                                                      typeof(DbElFider).Assembly,
                                                                      });
			ElShellReport.ConfigPath = Prisarix.OS.PathCombiner.Combine(reportPath, @"ShellReport\ShellReport.config");

			ElShellSelectionReport.CreateSchema(new List<Assembly> { typeof(DbElFider).Assembly, typeof(ElFider).Assembly, typeof(ElShellSelectionReport).Assembly });
			// This config sits in its own ShellSelectionReport folder but uses the file name
			// ShellReport.config, the same name as the shell report's file.
			ElShellSelectionReport.ConfigPath = Prisarix.OS.PathCombiner.Combine(reportPath, @"ShellSelectionReport\ShellReport.config");
			
			#region кабельные ведомости

            Prisarix.CAE.UgoList.ReportTypes.Add(2016); // типы элементов для отчетов
            // Every code is added to the static ReportTypes collection before UgoList.CreateSchema
            // runs below.
            Prisarix.CAE.UgoList.ReportTypes.Add(3046);
            Prisarix.CAE.UgoList.ReportTypes.Add(3012);
            Prisarix.CAE.UgoList.ReportTypes.Add(3001);
            Prisarix.CAE.UgoList.ReportTypes.Add(3070);
            Prisarix.CAE.UgoList.ReportTypes.Add(3071);
            Prisarix.CAE.UgoList.ReportTypes.Add(3072);
            Prisarix.CAE.UgoList.ReportTypes.Add(3080);
            Prisarix.CAE.UgoList.ReportTypes.Add(3005);
            Prisarix.CAE.UgoList.ReportTypes.Add(3049);
            Prisarix.CAE.UgoList.ReportTypes.Add(3048);
            Prisarix.CAE.UgoList.ReportTypes.Add(3081);
            Prisarix.CAE.UgoList.ReportTypes.Add(3082);
            Prisarix.CAE.UgoList.ReportTypes.Add(3074);
            Prisarix.CAE.UgoList.ReportTypes.Add(3068);
            Prisarix.CAE.UgoList.ReportTypes.Add(3067);
            Prisarix.CAE.UgoList.ReportTypes.Add(3069);
            Prisarix.CAE.UgoList.ReportTypes.Add(3079);
            Prisarix.CAE.UgoList.ReportTypes.Add(3058);
            Prisarix.CAE.UgoList.ReportTypes.Add(3066);
            Prisarix.CAE.UgoList.ReportTypes.Add(3099);
            Prisarix.CAE.UgoList.ReportTypes.Add(2001);
            Prisarix.CAE.UgoList.ReportTypes.Add(2100);
            Prisarix.CAE.UgoList.ReportTypes.Add(2101);
            Prisarix.CAE.UgoList.ReportTypes.Add(127);
            Prisarix.CAE.UgoList.ReportTypes.Add(3057);
            
            // Created only after all ReportTypes codes are in place. Like the other reports, it
            // gets its config path right after.
            Prisarix.CAE.UgoList.CreateSchema(new List<Assembly>{typeof(Prisarix.CAE.CaeComponent).Assembly});
			Prisarix.CAE.UgoList.ConfigPath = Prisarix.OS.PathCombiner.Combine(reportPath, @"UgoList\UgoList.config");

            // A new SCS trace data provider instance is added to the static custom provider list
            // on each InstallReports call.
            Prisarix.CAE.Report.Ugo.UgoListDataProvider.CustomProviderList.Add(new Prisarix.SCS.ScsUgoListTraceDataProvider());

			#endregion кабельные ведомости

        }
    }
}
