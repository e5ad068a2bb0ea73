/*
 * Holds an electrical project's stamp fields and conversion flags, and manages the settings file
 * that sits next to the project file. The constructor resolves a project settings service and the
 * application object from the platform. The settings methods set the service's open flag and file
 * name around its create, load and save calls. PrjPath feeds GetSettingsFileName, so it must be
 * set before settings are created or opened. ElProjectCreator supplies new instances through the
 * plain constructor.
 */
using Prisarix.CAE;
using Prisarix.CAE.Project;
using Prisarix.Electrica.AddIn.Localization;
using static Prisarix.OS;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using System.IO;
using System.Xml.Serialization;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Проект проводок.
    /// </summary>
#pragma warning disable CA2007
    [Project(Name = "Электрика", Text = PlatformLocalizationDictionary.Electrica, Category = PlatformLocalizationDictionary.Electrica, Description = ElectricaAddInLocalizationDictionary.ПроектПоЭлектрике,
        Creator = typeof(ElProjectCreator), Icon = AddIn.Images.wsprj, IconSmall = AddIn.Images.wsprj16)]
    public sealed class ElProject : CaeProject
    {
        #region Поля

        private readonly IProjectSettingService _projectSettingService;
        private readonly ICaeApplication _caeApplication;
        private string _prjPath;

        #endregion

        /// <summary>
        /// Название схемы документа.
        /// </summary>
        [PropertyOrder(100)]
        public string SchemaDocumentLabel { get; set; } = string.Empty;

        /// <summary>
        /// Номер схемы документа.
        /// </summary>
        [PropertyOrder(101)]
        public string SchemaDocumentNumber { get; set; } = string.Empty;

        /// <summary>
        /// Код схемы документа.
        /// </summary>
        [PropertyOrder(102)]
        public string SchemaDocumentCode
        {
            get
            {
                // The code comes from whatever project the application currently has open, which
                // need not be this instance. With no open project, or one that is not a
                // CaeProject, the property yields an empty string.
                CaeProject? p = _caeApplication.CurProject?.Object as CaeProject;

                if (p == null)
                {
                    return string.Empty;
                }

                // The stamp provider is built over this project's fields, while the stamp data is
                // filled for the current project p.
                var stampInfoProvider = new SchemaStampInfoProvider(this);
                IReportStampData rsdata = stampInfoProvider.CreateStampData(p);

                return rsdata.DocumentCode;
            }
        }

        /// <summary>
        /// Номер листа.
        /// </summary>
        [PropertyOrder(103)]
        public string SchemaPageNumber { get; set; } = string.Empty;

        /// <summary>
        /// Количество листов.
        /// </summary>
        [PropertyOrder(104)]
        public string SchemaSheetNumber { get; set; } = string.Empty;

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ElProject()
        {
            // Both services are resolved once here. Every settings method and SchemaDocumentCode
            // then use them without further checks.
            this._projectSettingService = CwPlatform.ResolveNotNull<IProjectSettingService>();
            this._caeApplication = CwPlatform.ResolveNotNull<ICaeApplication>();
        }

        #endregion

        /// <summary>
        /// В строку.
        /// </summary>
        /// <returns>.</returns>
        public override string ToString()
        {
            return Platform.Localization.LocalizationManagerExtension.GetLocalizedString<ElectricaAddInLocalizationDictionary>(ElectricaAddInLocalizationDictionary.ПроектЭлектрика);
        }

        /// <summary>
        /// Признак что шкафы преобразованы.
        /// </summary>
        public bool IsShellsConverted { get; set; }

        /// <summary>
        /// Признак что в линиях есть дальние перемычки.
        /// </summary>
        public bool IsFarLinksConverted { get; set; }

        /// <summary>
        /// Путь к файлу проекта.
        /// </summary>
#pragma warning disable CA1044
        [XmlIgnore]
        public string PrjPath
#pragma warning restore CA1044
        {
            private get => _prjPath;
            set
            {
#pragma warning disable CA1508
                // The stored string is replaced only on the first assignment or when the absolute
                // forms differ. Assigning a relative path that resolves to the current absolute
                // one therefore keeps the earlier string. The comparison is ordinal, so paths that
                // differ only in letter case count as different.
                if (_prjPath == null || Path.GetFullPath(_prjPath) != Path.GetFullPath(value))
#pragma warning restore CA1508
                {
                    this._prjPath = value;
                }
            }
        }


        /// <summary>
        /// Создает файл "projectsettings.dat".
        /// </summary>
        public void CreateProjectSettings()
        {
            // Marking the service as opened is what later lets CloseProjectSettings save and reset
            // it.
            this._projectSettingService.IsProjectOpened = true;
            this._projectSettingService.CreateProjectSettings();
            this._projectSettingService.FileName = GetSettingsFileName();
        }

        /// <summary>
        /// Открывает файл "projectsettings.dat".
        /// </summary>
        public void OpenProjectSettings()
        {
            // When no settings path can be built, nothing in the service changes. Otherwise the
            // name is set before LoadProjectSettings, so the load reads this project's file.
            if (string.IsNullOrEmpty(GetSettingsFileName()))
            {
                return;
            }

            this._projectSettingService.IsProjectOpened = true;
            this._projectSettingService.FileName = GetSettingsFileName();
            this._projectSettingService.LoadProjectSettings();
        }

        /// <summary>
        /// Закрывает файл "projectsettings.dat".
        /// </summary>
        public void CloseProjectSettings()
        {
            // These guards make a repeated close do nothing, because the first successful close
            // clears both IsProjectOpened and FileName. The save runs before FileName is cleared,
            // so it still targets the project's file.
            if (!this._projectSettingService.IsProjectOpened)
            {
                return;
            }

            if (string.IsNullOrEmpty(this._projectSettingService.FileName))
            {
                return;
            }

            this._projectSettingService.IsProjectOpened = false;
            this._projectSettingService.SaveProjectSettings();
            this._projectSettingService.FileName = string.Empty;
        }

        private string GetSettingsFileName()
        {
            // For example, a PrjPath of C:\Work\A\a.prj gives the directory C:\Work\A, and the
            // fixed name projectsettings.dat is joined to it.
            string projDirectory = Path.GetDirectoryName(this.PrjPath);

            return PathCombiner.Combine(projDirectory, "projectsettings.dat");
        }
    }

#pragma warning restore CA2007

    /// <summary>
    /// Создатель проекта.
    /// </summary>
    public sealed class ElProjectCreator : IObjectCreator
    {
        #region Члены IObjectCreator

        /// <inheritdoc />
        public object Create()
        {
            // Each new project resolves its two services from the platform in its constructor.
            return new ElProject();
        }

        #endregion
    }
}
