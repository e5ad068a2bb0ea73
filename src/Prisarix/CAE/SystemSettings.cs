/*
 * Exposes program settings to a property grid: most properties store nothing themselves and read
 * or write straight through to services resolved in the constructor, to the shared ConfigGeneral
 * instance, or to static DbFileExtension state. Only IsShowPropPageOnCreateRoomContour,
 * IsCreateDefaultPlan, PlanTeplate, IsAutomaticRunChecks and IfcVersion keep their values in the
 * object. The attributes give each property its grid order, label, category and column name. The
 * constructor resolves the services first, then applies defaults that depend on the application
 * type and subscribes to NeedSave. Only after that does it compute the default plan template,
 * because that step uses the resolved command and project services.
 */
using System.IO;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.CAE.Project.CadLib;
using static Prisarix.CAE.Project.PropertyVisible.PropertyVisible;
using Prisarix.CAE.Project.Ifc;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.Data.DbSourceFile;
using Prisarix.Kit;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Ifaces;
using Prisarix.Studio;
using Prisarix.Studio.Core.Core;
using static Prisarix.Studio.Core.Core.PropertyVisible.PropertyVisible;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Utils;
using Prisarix.CAE.Project.PropertyVisible;
using Prisarix.Studio.Core.Core.PropertyVisible;

using EvosMessageBoxImage = Prisarix.Platform.PlatformIfaces.MessageBoxImage;
using EvosMessageBoxButton = Prisarix.Platform.PlatformIfaces.MessageBoxButton;

namespace Prisarix.CAE
{
    public sealed class SystemSettings : ISystemSettings, IBackupActionAndClearBackupProvider
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly INoteService _noteService;
        private readonly IAcadCmdService _acadCmdService;
        private readonly ILocalizationLoader _localizationLoader;
        private readonly IAcadSettingManager _acadSettingManager;
        private readonly ICwCadDrawManager _cwCadDrawManager;
        private readonly IEngProjectService _engProjectService;
        private readonly ICadLibDatabaseSettings _cadLibDatabaseSettings;


        /// <summary>
        /// Starts empty and never becomes null, because the PlanTeplate setter maps null to an
        /// empty string; GetDefaultPlanTemplate therefore sees empty during construction.
        /// </summary>
        private string _planTeplate = string.Empty;

        /// <summary>
        /// The order matters: every field must be resolved before the property setters below run,
        /// since those setters write into the resolved services.
        /// </summary>
        public SystemSettings()
        {
            {
                _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
                _woObjectFactory = CwPlatform.ResolveNotNull<IWoObjectFactory>();
                // Kept only as a local so that the NeedSave handler below can capture it; no other
                // member uses it.
                ICommonSystemSettings systemSettingsService = CwPlatform.ResolveNotNull<ICommonSystemSettings>();
                _noteService = CwPlatform.ResolveNotNull<INoteService>();
                _acadCmdService = CwPlatform.ResolveNotNull<IAcadCmdService>();
                _localizationLoader = CwPlatform.ResolveNotNull<ILocalizationLoader>();
                _acadSettingManager = CwPlatform.ResolveNotNull<IAcadSettingManager>();
                _cwCadDrawManager = CwPlatform.ResolveNotNull<ICwCadDrawManager>();
                _engProjectService = CwPlatform.ResolveNotNull<IEngProjectService>();
                _cadLibDatabaseSettings = CwPlatform.ResolveNotNull<ICadLibDatabaseSettings>();

                // For AHT, FittingLength becomes 1 and room rectangles are shown; otherwise
                // rectangles are hidden and FittingLength keeps whatever the draw manager already
                // holds. These setters write into shared services, so building another instance
                // resets those service values again.
                if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.AHT)
                {
                    FittingLength = 1;
                    RoomRectsVisibility = true;
                }
                else
                {
                    RoomRectsVisibility = false;
                }
                // Stored in this object rather than in a service, so it starts true only for AHT
                // and false otherwise.
                IsShowPropPageOnCreateRoomContour = ApplicationInformation.ApplicationType == ApplicationTypeEnum.AHT;

                // Each constructed instance adds its own handler, and nothing here removes it;
                // every NeedSave then triggers ICommonSystemSettings.Save.
                _ugoBaseComponent.NeedSave += (s, e) => systemSettingsService.Save();
            }
            // Assigned through the setter; GetDefaultPlanTemplate returns either a checked path or
            // an empty string.
            PlanTeplate = GetDefaultPlanTemplate();
        }

        /// <summary>
        /// Показывать страницу свойств при создании нового оборудования
        /// </summary>
        [PropertyOrder(100)]
        [ColumnInfo(Name = nameof(IsShowPropPageOnCreate))]
        [Property(
            Text = CaeProjectLocalizationDictionary.ОтображатьСтраницуСвойствПриУстановкеОборудования,
            Category = CaeProjectLocalizationDictionary.Настройка)]
        public bool IsShowPropPageOnCreate
        {
            // Pass-through to the object factory, so the value lives in and is shared through that
            // service, not this object.
            get => _woObjectFactory.IsShowPropPageOnCreate;
            set => _woObjectFactory.IsShowPropPageOnCreate = value;
        }

        /// <summary>
        /// Показывать страницу свойств при создании контура помещения и этажа
        /// </summary>

        [PropertyOrder(101)]
        [Property(
            Text = CaeProjectLocalizationDictionary.ОтображатьСтраницуСвойствПриСозданииПомещенийИЭтажей,
            Category = CaeProjectLocalizationDictionary.Настройка)]
        [ColumnInfo(Name = nameof(IsShowPropPageOnCreateRoomContour))]
        public bool IsShowPropPageOnCreateRoomContour { get; set; }

        /// <summary>
        /// Like IsShowPropPageOnCreate, the value lives in the object factory and has no backing
        /// field here.
        /// </summary>
        [PropertyOrder(102)]
        [Property(
            Text = CaeProjectLocalizationDictionary.ОтображатьКруговоеОбозначениеСоздаваемойКомнаты,
            Category = CaeProjectLocalizationDictionary.Настройка)]
        [ColumnInfo(Name = nameof(IsShowContourCircleOnCreate))]
        public bool IsShowContourCircleOnCreate
        {
            get => _woObjectFactory.IsShowContourCircleOnCreate;
            set => _woObjectFactory.IsShowContourCircleOnCreate = value;
        }

        [PropertyOrder(104)]
        [Property(Text = CadToolwareLocalizationDictionary.ИспользоватьФильтрыБазыДанных,
            Category = CaeProjectLocalizationDictionary.Настройка)]
        [ColumnInfo(Name = nameof(IsUseDbFilters))]
        public bool IsUseDbFilters
        {
            // Delegates to the UGO base component, which is the same component whose NeedSave
            // event triggers saving.
            get => _ugoBaseComponent.IsUseDbFilters;
            set => _ugoBaseComponent.IsUseDbFilters = value;
        }

        [PropertyOrder(200)]
        [Property(
            Text = CaeProjectLocalizationDictionary.ВыдаватьТочкиСоединения,
            Category = CaeProjectLocalizationDictionary.НастройкаТочекПрисоединения)]
        [ColumnInfo(Name = nameof(OsnapMode))]
        public bool OsnapMode
        {
            // The setting manager holds an integer flag; any nonzero value reads as true, and the
            // setter writes only 1 or 0, so a stored 2 reads true and is written back as 1.
            get => _acadSettingManager.GetWoOsnapMode() != 0;
            set
            {
                var rez = value ? 1 : 0;
                _acadSettingManager.SetWoOsnapMode(rez);
            }
        }
        
        [PropertyOrder(201)]
        [Property(
            Text = CaeProjectLocalizationDictionary.ВыдаватьТочкиСоединенияСУглами_30_45_60_90_,
            Category = CaeProjectLocalizationDictionary.НастройкаТочекПрисоединения)]
        [ColumnInfo(Name = nameof(ConnectorAngleMode))]
        public bool ConnectorAngleMode
        {
            // Same 0/1 mapping as OsnapMode, applied to the connector angle mode.
            get => _acadSettingManager.GetConnectorAngleMode() != 0;
            set
            {
                var rez = value ? 1 : 0;
                _acadSettingManager.SetConnectorAngleMode(rez);
            }
        }
        
        [PropertyOrder(202)]
        [Property(
            Text = CaeProjectLocalizationDictionary.ВыводитьОкноСЗапросомУглаПриПодключенииЛинии,
            Category = CaeProjectLocalizationDictionary.НастройкаТочекПрисоединения)]
        [ColumnInfo(Name = nameof(ConnectorAngleDlgMode))]
        public bool ConnectorAngleDlgMode
        {
            // Same 0/1 mapping, applied to the flag for the angle prompt dialog.
            get => _acadSettingManager.GetConnectorAngleDlg() != 0;
            set
            {
                var rez = value ? 1 : 0;
                _acadSettingManager.SetConnectorAngleDlg(rez);
            }
        }
        
        
        [PropertyOrder(204)]
        [Property(
            Text = CaeProjectLocalizationDictionary.ОтображатьНеподключенныеТочкиПрисоединенияЛиний,
            Category = CaeProjectLocalizationDictionary.НастройкаТочекПрисоединения)]
        [ColumnInfo(Name = nameof(CpVisConnMode))]
        public bool CpVisConnMode
        {
            // Same 0/1 mapping, applied to the visibility of unconnected line connection points.
            get => _acadSettingManager.GetCpVisConnMode() != 0;
            set
            {
                var rez = value ? 1 : 0;
                _acadSettingManager.SetCpVisConnMode(rez);
            }
        }
        
        [PropertyOrder(205)]
        [Property(
            Text = CaeProjectLocalizationDictionary.ОтображатьНеподключенныеТочкиПрисоединенияЭлементов,
            Category = CaeProjectLocalizationDictionary.НастройкаТочекПрисоединения)]
        [ColumnInfo(Name = nameof(CpVisElemMode))]
        public bool CpVisElemMode
        {
            // Same 0/1 mapping, applied to the visibility of unconnected element connection
            // points.
            get => _acadSettingManager.GetCpVisElemMode() != 0;
            set
            {
                var rez = value ? 1 : 0;
                _acadSettingManager.SetCpVisElemMode(rez);
            }
        }
        
        
        /// <summary>
        /// Shares order 200 with OsnapMode but sits in a different category.
        /// </summary>
        [PropertyOrder(200)]
        [Property(
            Text = CaeProjectLocalizationDictionary.РазмерОтводаФитинга_Мм,
            Category = CaeProjectLocalizationDictionary.НастройкаФитингов,
            Description = CaeProjectLocalizationDictionary.МаксимальноеЗначение_2Мм)]
        [ColumnInfo(Name = nameof(FittingLength))]
        public double FittingLength
        {
            get => _cwCadDrawManager.GetFittingLength();
            // The value goes to the draw manager unchanged; any limit from the description is up
            // to SetFittingLength.
            set => _cwCadDrawManager.SetFittingLength(value);
        }

        /// <summary>
        /// CircleSize and RoomRectsVisibility share order 250 within the same category.
        /// </summary>
        [PropertyOrder(250)]
        [Property(Text = CadToolwareLocalizationDictionary.РазмерИдентификационногоУзла,
            Category = CaeProjectLocalizationDictionary.НастройкиПомещений)]
        [ColumnInfo(Name = nameof(CircleSize))]
        public double CircleSize
        {
            get => _woObjectFactory.CircleSize;
            set => _woObjectFactory.CircleSize = value;
        }

        [PropertyOrder(250)]
        [Property(Text = CadToolwareLocalizationDictionary.ОтображатьПрямоугольникиРазмещенияИдентификационныхУзлов,
            Category = CaeProjectLocalizationDictionary.НастройкиПомещений)]
        [ColumnInfo(Name = nameof(RoomRectsVisibility))]
        public bool RoomRectsVisibility
        {
            // The visible name differs from the backing member: the value is the factory's
            // IsRectOnContour flag.
            get => _woObjectFactory.IsRectOnContour;
            set => _woObjectFactory.IsRectOnContour = value;
        }

        [PropertyOrder(260)]
        [Property(Text = PlatformLocalizationDictionary.Смещение,
            Category = KitLocalizationDictionary.ДополнительныеСвойства)]
        [ColumnInfo(Name = nameof(NoteShift))]
        public double NoteShift
        {
            get => _noteService.NoteShift;
            set => _noteService.NoteShift = value;
        }

        [PropertyOrder(400)]
        [Property(
            Text = CaeProjectLocalizationDictionary.УведомлятьОНаличииОбновления,
            Category = CaeProjectLocalizationDictionary.ПроверкаНаличияОбновлений)]
        [ColumnInfo(Name = nameof(IsAutoUpdate))]
        public bool IsAutoUpdate
        {
            // The update checker is resolved on every get and set rather than cached in the
            // constructor, so it only needs to be registered when this property is used.
            get => CwPlatform.ResolveNotNull<IUpdateChecker>().IsNotifyNewVersion;
            set => CwPlatform.ResolveNotNull<IUpdateChecker>().IsNotifyNewVersion = value;
        }
        #region StartupAction
        /// <summary>Действие при запуске программы</summary>
        [PropertyOrder(10)]
        [Property(Text = StudioCoreLocalizationDictionary.ДействиеПриЗапуске,
            Category = PlatformLocalizationDictionary.Общие,
            Description = StudioCoreLocalizationDictionary.ОткрываетсяОкноСпискаПоследнихПроектовИлиСоздаетсяНовыйПроект)]
        [ColumnInfo(Name = nameof(StartupAction))]
        public ConfigGeneral.OnStartup StartupAction
        {
            // ConfigGeneral.Instance is shared, so a change here is seen by every other reader of
            // that configuration.
            get => ConfigGeneral.Instance.StartupAction;
            set => ConfigGeneral.Instance.StartupAction = value;
        }
        #endregion

        /// <summary>Количество отображаемых проектов в меню Файл->Проекты</summary>
        [PropertyOrder(20)]
        [Property(Text = CaeProjectLocalizationDictionary.КоличествоПроектовВМеню_Файл_Проекты_, 
            Category = PlatformLocalizationDictionary.Общие,
            Description = CaeProjectLocalizationDictionary.КоличествоОтображаемыхПроектовВМеню_Файл_Проекты__ЗначениеДолжноБытьВПределахОт1До100)]
        [ColumnInfo(Name = nameof(RecentProjectCount))]
        public int RecentProjectCount
        {
            get => ConfigGeneral.Instance.RecentProjectCount;
            // The description states a range of 1 to 100; this setter passes the value to
            // ConfigGeneral unchanged.
            set => ConfigGeneral.Instance.RecentProjectCount = value;
        }

        [PropertyOrder(30)]
        [Property(Text = CaeProjectLocalizationDictionary.СоздаватьПустойПлан,
            Category = CaeProjectLocalizationDictionary.СозданиеПроекта,
            Description = CaeProjectLocalizationDictionary.ДействиеПриСозданииПроекта)]
        [ColumnInfo(Name = nameof(IsCreateDefaultPlan))]
        public bool IsCreateDefaultPlan { get; set; }

        /// <summary>
        /// The grid edits this value through SelectObjectEditor with PlanTeplateSelector, and it
        /// offers a reset menu item.
        /// </summary>
        [PropertyOrder(35)]
        [Property(Text = CaeProjectLocalizationDictionary.ШаблонНовыхДокументов,
            Category = CaeProjectLocalizationDictionary.СозданиеПроекта,
            Description = CaeProjectLocalizationDictionary.Dwt_ШаблонНовыхЧертежей,
            EditorType = typeof(SelectObjectEditor<PlanTeplateSelector>),
            HasResetMenuItem = true)]
        [ColumnInfo(Name = nameof(PlanTeplate))]
        public string PlanTeplate
        {
            get => _planTeplate;
            set
            {
                // Null is turned into an empty string, so readers never need a null check.
                if (value == null)
                {
                    _planTeplate = string.Empty;
                    return;
                }
                _planTeplate = value;
            }
        }

        public string TemplateFolder
        {
            get
            {
                // Only the out value is used; a blank or whitespace result becomes an empty string
                // below.
                _acadCmdService.GetEnvironmentVariable("TemplatePath", out var path);
                if (!string.IsNullOrWhiteSpace(path))
                    return path;
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns a chosen .dwt path, or the current PlanTeplate when the dialog is not confirmed.
        /// It does not assign PlanTeplate itself; the caller stores the result.
        /// </summary>
        public string SelectPlanTeplate()
        {
            // The dialog opens in TemplateFolder, which is empty when the TemplatePath variable is
            // blank.
            if (CwPlatform.ResolveNotNull<IFileDialog>().ShowOpenDialog(out var filename, "*.dwt | *.dwt", null, TemplateFolder))
                return filename;
            return PlanTeplate;
        }

        /// <summary>
        /// Chooses a candidate by platform: QnewTemplate on AutoCAD, or TemplatePath joined with
        /// BASEFILE on BricsCad. Any other platform keeps the current PlanTeplate. The candidate is
        /// returned only if it is non-blank, exists as a file and passes CheckCanOpenFile;
        /// otherwise the result is an empty string.
        /// </summary>
        private string GetDefaultPlanTemplate()
        {
            var template = PlanTeplate;
            if (CwPlatform.CadPlatform == CadPlatform.AutoCad)
            {
                _acadCmdService.GetEnvironmentVariable("QnewTemplate", out var qnewTemplate);
                template = qnewTemplate;
            }

            if (CwPlatform.CadPlatform == CadPlatform.BricsCad)
            {
                _acadCmdService.GetEnvironmentVariable("TemplatePath", out var templatePath);
                template = templatePath;

                _acadCmdService.GetEnvironmentVariable(
                    variable: "BASEFILE",
                    out var baseFile);
                // The strings are concatenated with no separator added. For example, "folder\"
                // plus "plan.dwt" gives "folder\plan.dwt", while "folder" plus "plan.dwt" gives
                // "folderplan.dwt", which File.Exists then rejects.
                template += baseFile;
            }

            // Checked before File.Exists so that a null or empty variable value returns early.
            if (string.IsNullOrWhiteSpace(template))
            {
                return string.Empty;
            }

            if (!File.Exists(template))
            {
                return string.Empty;
            }

            // The last gate: the project service must accept the file, or the default stays empty.
            if (_engProjectService.CheckCanOpenFile(template))
                return template;

            return string.Empty;
        }

        #region BackupAction

        /// <summary>Действие перед сохранением</summary>
        [PropertyOrder(40)]
        [Property(Text = StudioCoreLocalizationDictionary.Бекап,
            Category = StudioCoreLocalizationDictionary.Бекап,
            Description = StudioCoreLocalizationDictionary.Бекап)]
        [ColumnInfo(Name = nameof(BackupAction))]
        public ConfigGeneral.MakeBackup BackupAction
        {
            // Like StartupAction, the value is kept in ConfigGeneral.Instance.
            get => ConfigGeneral.Instance.BackupAction;
            set => ConfigGeneral.Instance.BackupAction = value;
        }

        /// <summary>Очищать папку резервной копии</summary>
        [PropertyOrder(50)]
        [DynamicPropertyFilter(typeof(BackupActionIsBeforeOpen))]
        [Property(Text = StudioCoreLocalizationDictionary.ОчищатьПапкуРезервнойКопии,
            Category = StudioCoreLocalizationDictionary.Бекап,
            Description = StudioCoreLocalizationDictionary.ОчищатьПапкуРезервнойКопииПередОткрытиемПроекта)]
        [ColumnInfo(Name = nameof(ClearBackup))]
        public bool ClearBackup
        {
            // The value is stored in ConfigGeneral.Instance; the grid filter is declared by the
            // attribute above.
            get => ConfigGeneral.Instance.ClearBackup;
            set => ConfigGeneral.Instance.ClearBackup = value;
        }

        /// <summary>Максимальное количество версий проекта в резервной папке</summary>
        [PropertyOrder(60)]
        [DynamicPropertyFilter(typeof(BackupActionIsBeforeOpenAndClearBackup))]
        [Property(Text = StudioCoreLocalizationDictionary.КоличествоВерсийВРезервнойКопии,
            Category = StudioCoreLocalizationDictionary.Бекап,
            Description = StudioCoreLocalizationDictionary.КоличествоВерсийВРезервнойКопии)]
        [ColumnInfo(Name = nameof(BackupCount))]
        public uint BackupCount
        {
            // The type is uint, so negative counts cannot be stored, while zero is allowed by the
            // type.
            get => ConfigGeneral.Instance.BackupCount;
            set => ConfigGeneral.Instance.BackupCount = value;
        }
        #endregion

        #region AutomaticRunChecks

        /// <summary>
        /// The value is kept in this object and has no PropertyOrder attribute.
        /// </summary>
        [ColumnInfo(Name = nameof(IsAutomaticRunChecks))]
        [Property(Text = CaeProjectLocalizationDictionary.АвтоматическиЗапускатьПроверки,
            Category = CaeProjectLocalizationDictionary.Проверки,
            Description = CaeProjectLocalizationDictionary.АвтоматическиЗапускатьПроверкиПриОткрытииОкнаПроверок)]
        public bool IsAutomaticRunChecks { get; set; }

        #endregion
        
        #region Localization

        /// <summary>
        /// Shares order 35 with PlanTeplate but belongs to its own category.
        /// </summary>
        [PropertyOrder(35)]
        [Property(Text = CaeProjectLocalizationDictionary.Локализация,
            Category = CaeProjectLocalizationDictionary.Локализация,
            EditorType = typeof(SelectObjectEditor<LocalizationSelector>),
            HasResetMenuItem = true)]
        public string Localization
        {
            get => _localizationLoader.CurrentLocalizationPath;
            set
            {
                // The path is set before SaveLocalizationSettings runs, so each assignment is
                // persisted with the new path right away.
                _localizationLoader.CurrentLocalizationPath = value;
                _localizationLoader.SaveLocalizationSettings();
            }
        }

        /// <summary>
        /// The dialog's result is not checked; the method returns whatever SelectedPath holds after
        /// the dialog closes.
        /// </summary>
        public string SelectLocalization()
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog();
            // Opened through the platform dialog stack, so the dialog gets its owner from
            // IDialogStack.
            dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
            return dlg.SelectedPath;
        }
        #endregion

        #region CadLibExport

        [PropertyOrder(1)]
        [Property(Text = CaeProjectLocalizationDictionary.Platform,
            Category = CaeProjectLocalizationDictionary.CadLibExport)]
        [ColumnInfo(Name = nameof(CadLibPlatform))]
        public CadLibDatabasePlatform CadLibPlatform
        {
            // Pass-through to the CadLib database settings service.
            get => _cadLibDatabaseSettings.Platform;
            set => _cadLibDatabaseSettings.Platform = value;
        }

        [ColumnInfo(Name = nameof(ActiveDbType))]
        public DbProvider ActiveDbType
        {
            // Backed by static DbFileExtension state, so the value is process-wide and not tied to
            // this instance.
            get => DbFileExtension.ActiveDbProvider;
            set => DbFileExtension.ActiveDbProvider = value;
        }

        /// <summary>
        /// The grid-facing wrapper around ActiveDbType, which adds a notice when the value changes.
        /// </summary>
        [PropertyOrder(1)]
        [Property(Text = CaeProjectLocalizationDictionary.СУБД_Для_новых_проектов,
            Category = CaeProjectLocalizationDictionary.СУБД_Прокета)]
        public DbProvider ActiveDbTypeProperty
        {
            get => ActiveDbType;
            set
            {
                // The message box appears only for a real change and offers just an Ok button; the
                // new value is assigned whether or not the message was shown.
                if (ActiveDbType != value)
                {
                    CwPlatform.ResolveNotNull<IMessageBox>().Show(CaeProjectLocalizationDictionary.СУБД_ReloadWarning.GetLocalizedString<CaeProjectLocalizationDictionary>()
                        , CaeProjectLocalizationDictionary.СУБД_Для_новых_проектов.GetLocalizedString<CaeProjectLocalizationDictionary>(), EvosMessageBoxButton.Ok
                        , EvosMessageBoxImage.Information);
                }
                ActiveDbType = value;
            }
        }

        [PropertyOrder(2)]
        [DynamicPropertyFilter(typeof(CadLibPostgresPortIdVisibility))]
        [Property(Text = CaeProjectLocalizationDictionary.PortForPostgreSQL,
            Category = CaeProjectLocalizationDictionary.CadLibExport)]
        [ColumnInfo(Name = nameof(CadLibPostgresPortId))]
        public int CadLibPostgresPortId
        {
            // Pass-through to the CadLib database settings service; the port is stored as given.
            get => _cadLibDatabaseSettings.PostgresPortId;
            set => _cadLibDatabaseSettings.PostgresPortId = value;
        }

        #endregion

        #region IFC
        /// <summary>Версия по умолчанию для формата IFC.</summary>
        [PropertyOrder(500)]
        [Property(Text = CaeProjectLocalizationDictionary.ВерсияIFC,
            Category = CaeProjectLocalizationDictionary.ЭкспортIFC)]
        [ColumnInfo(Name = nameof(IfcVersion))]
        public IfcSupportVersions IfcVersion { get; set; }
        #endregion
    }
}
