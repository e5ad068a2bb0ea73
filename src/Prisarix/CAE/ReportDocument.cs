/*
 * Base for template-driven report documents. Subclasses supply a schema name and a config name,
 * and the class uses them to resolve a pattern from the document settings manager, build a
 * DocReport from it on first use, and keep that report's type in step with the hosting Studio
 * document. The stamp properties read and write the Config in ConfigItem, which must not be null.
 * DocumentCode is computed through a stamp-data object built for the current project. SetDocument
 * attaches the Studio document and syncs its caption with the label, CreateChild adds child
 * documents that receive a copy of a config, and SelectTemplate lets the user pick a template file
 * from a folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Prisarix.CAE.Model.Markable;
using Microsoft.Extensions.Logging;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report._Common;
using static Prisarix.CAE.Report._Common.PropertyVisible.PropertyVisible;
using Prisarix.Kit.Doc_Core.Doc_Settings;
using Prisarix.Kit.Reflection;
using static Prisarix.OS;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.CAE.Report._Common.PropertyVisible;
using IItemObject = Prisarix.Studio.Solution.IItemObject;

namespace Prisarix.CAE
{
    /// <summary>
    /// Документ, созданный по шаблону
    /// </summary>
    public abstract class ReportDocument : IReportDocument, IObjectItem, IStampDocument, ISetDocument
    {
        /// <summary>
        /// Both dependencies are set once by a constructor. The settings manager gives the active
        /// pattern and the settings item for GetConfigName(), and the application gives the current
        /// project used by DocumentCode.
        /// </summary>
        private readonly IDocSettingsManager _docSettingsManager;
        private readonly ICaeApplication     _caeApplication;

        #region abstract methods

        /// <summary>
        /// Получить имя файла с шаблоном отчета
        /// </summary>
        public abstract string GetSchemaName ();
        
        /// <summary>
        /// Получить имя из файла конфигурации
        /// </summary>
        public abstract string GetConfigName ();

        #endregion

        /// <summary>
        /// Cached report. It is created on the first read of Report when empty, and it is replaced
        /// by the Report setter and by Load.
        /// </summary>
        private DocReport _report;

        /// <summary>
        /// Starts with a new Config so the stamp properties work at once, then resolves both
        /// dependencies from CwPlatform.
        /// </summary>
        protected ReportDocument ()
        {
            ConfigItem = new Config ();
            _docSettingsManager = CwPlatform.ResolveNotNull <IDocSettingsManager>();
            _caeApplication = CwPlatform.ResolveNotNull<ICaeApplication>();
        }

        /// <summary>
        /// Takes the dependencies directly and rejects null for either before any field is set.
        /// ConfigItem again starts as a new Config.
        /// </summary>
        protected ReportDocument(IDocSettingsManager docSettingsManager, ICaeApplication caeApplication)
        {
            Guard.ThrowIf.Argument.IsNull(docSettingsManager, nameof(docSettingsManager));
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            ConfigItem = new Config ();
            _docSettingsManager = docSettingsManager;
            _caeApplication = caeApplication;
        }

        /// <summary>
        /// Создать или получить шаблон отчета
        /// </summary>
        public DocPattern GetPattern ()
        {
            // Loads the pattern at the active path for this config name. If that gives null, a
            // default pattern is built for the subclass's schema, so this method never returns
            // null.
            var pattern = DocPattern.Load (_docSettingsManager.GetActivePattern (GetConfigName ()));

            if (pattern == null)
            {
                pattern = new DocPattern {SchemaName = GetSchemaName()};
                pattern.CreateDefault ();
            }

            return pattern;
        }
        
        /// <summary>
        /// Получить путь файла шаблрна
        /// </summary>
        public string GetPatternString()
        {
            // A template path cached in this document's config is preferred while it still holds,
            // and the active pattern from settings is the fallback.
            var cachedTemplate = ConfigItem.TemplateFile;

            // In silent mode, a non-empty cached path that does not exist as written is tried
            // relative to the document's directory, so a relative path stored with the document
            // can still be found. Document must be set for this step.
            if (CwPlatform.Silent && 
                !File.Exists(cachedTemplate) &&
                !string.IsNullOrEmpty(cachedTemplate))
            {
                var fullCachedTemplate = PathCombiner.Combine(Document.Directory, cachedTemplate);
                if (File.Exists(fullCachedTemplate))
                {
                    return fullCachedTemplate;
                }
            }

            // curTemplate is an empty string when there is no settings item for this config name.
            var settingsItem = _docSettingsManager.GetSettingsItem(GetConfigName());
            var curTemplate = settingsItem == null ? string.Empty : settingsItem.ActivePattern;

            // Equal paths are returned unchanged, which includes the case where both are empty
            // strings.
            if (cachedTemplate == curTemplate)
            {
                return cachedTemplate;
            }

            // An existing cached template is kept when it is found anywhere under the active
            // template's folder, searched recursively. For example, with the active template in
            // folder T and the cached one in T/sub, the cached path wins. The match is exact
            // string equality against the paths Directory.GetFiles returns, so both must be
            // written in the same form.
            if (!string.IsNullOrEmpty(cachedTemplate) && 
                File.Exists(cachedTemplate) && 
                !string.IsNullOrEmpty(curTemplate))
            {
                var templateFolder = Path.GetDirectoryName(curTemplate);
                var files = Directory.Exists(templateFolder)
                    ? Directory.GetFiles(templateFolder, "*.*", SearchOption.AllDirectories)
                    : Enumerable.Empty<string>();
                if (!string.IsNullOrEmpty(templateFolder) && Directory.Exists(templateFolder) && files.Any(file => file == cachedTemplate))
                {
                    return cachedTemplate;
                }
            }

            // Otherwise the active template is adopted and written back to the config in two
            // cases: the settings item has exactly one child, or the active path is non-empty and
            // either nothing was cached or the run is silent. In the first case an empty active
            // path is also adopted. In every other case null is returned, and callers must handle
            // that.
            if (settingsItem?.Children?.Count == 1 || (!string.IsNullOrEmpty(curTemplate) && (string.IsNullOrEmpty(cachedTemplate) || CwPlatform.Silent)))
            {
                ConfigItem.TemplateFile = curTemplate;
                return curTemplate;
            }
            
            return null;
        }

        /// <summary>
        /// Отчет
        /// </summary>
        public DocReport Report
        {
            get
            {
                // Built only once, the same way GetPattern resolves a pattern, and named with
                // DocumentTypeName.
                if (_report == null)
                {
                    var pattern = DocPattern.Load(_docSettingsManager.GetActivePattern(GetConfigName()));
                    if (pattern == null)
                    {
                        pattern = new Studio.DocCore.DocPattern { SchemaName = GetSchemaName() };
                        pattern.CreateDefault();
                    }

                    _report = new DocReport(DocumentTypeName, pattern);
                }

                // Runs on every read, not only at creation, so a report set through the setter or
                // through Load also gets its type corrected.
                CheckDocumentType(_report);

                return _report;
            }
            set => _report = value;
        }

        /// <summary>
        /// Является ли документ корневым
        /// </summary>
        [Property(Visible = false)]
        public bool IsRootDocument
        {
            get
            {
                // No attached document counts as not root.
                if (Document == null)
                {
                    return false;
                }
                
                // A parent that is not an item object, or has no object, makes this document root.
                // Otherwise it is root only when the parent's object is of another type, so a
                // report nested under a report of the same class is not root.
                var parent = Document.Parent as IItemObject;
                if (parent == null ||
                    parent.Object == null)
                {
                    return true;
                }

                return parent.Object.GetType() != GetType();
            }
        }

        /// <summary>
        /// Document type name
        /// </summary>
        public string DocumentTypeName => Document?.DocType == null ? string.Empty : Document.DocType.Name;

        /// <summary>
        /// Событие: изменение документа
        /// </summary>
        public event EventHandler Changed;

        public void OnChange()
        {
            // Raises Changed with empty arguments. It does nothing when there are no handlers.
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Получить каталог с файлами проекта по умолчанию
        /// </summary>
        public virtual string GetBaseFolder()
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// Сохранить документ в указанный файл
        /// </summary>
        /// <param name="fileName"></param>
        public virtual void Save(string fileName)
        {
            // Report creates the report on demand, so saving a document that was never loaded
            // writes a report built from the active pattern.
            Report?.SaveDocument(fileName);
        }

        /// <summary>
        /// Считать документ из указанного файла
        /// </summary>
        /// <param name="name">Путь файла</param>
        public virtual void Load(string name)
        {
            // The loaded report replaces the cached one, and its type is checked on the next read
            // of Report.
            Report = DocReport.LoadDocument(name);
        }

        /// <summary>
        /// Проверка имени типа документа
        /// </summary>
        /// <param name="report"></param>
        private void CheckDocumentType(DocReport report)
        {
            // A mismatch overwrites the report's type and marks the Studio document dirty. With no
            // document attached, DocumentTypeName is empty, so the type is set to an empty string.
            if (report != null && report.Type != DocumentTypeName)
            {
                report.Type = DocumentTypeName;
                Document?.SetDirty();
            }
        }

        /// <summary>
        /// Репозиторий параметров документа
        /// </summary>
        public Config ConfigItem { get; set; }

        /// <summary>
        /// Репозиторий параметров документа
        /// </summary>
        public Config GetConfigItem()
        {
            // Throws instead of returning null, so every stamp property accessor fails at once
            // when ConfigItem has been set to null.
            if (null == ConfigItem)
            {
                throw new NullReferenceException(@"ConfigItem is null");
            }

            return ConfigItem;
        }

        /// <summary>
        /// Получить данные в формате List из отчета
        /// </summary>
        public static List<List<string>> GetDataFromReport(ReportDocument documentObject)
        {
            Guard.ThrowIf.Argument.IsNull(documentObject, nameof(documentObject));

            // The result holds only data rows, one per report record; the header texts are not
            // added to it.
            var itemsList  = new List<List<string>>();
            var columnList = documentObject.Report.Pattern.Document.GetChildren<PatternDocumentColumnItem>();

            var headerList = new List<string>();

            // The texts of visible columns, in pattern order, are the keys used to look up each
            // record's values.
            foreach (var column in columnList)
            {
                if (column.Visible)
                {
                    headerList.Add(column.Text);
                }
            }

            foreach (var record in documentObject.Report.DocRecords)
            {
                var itemList = new List<string>();
                    
                foreach (var headerItem in headerList)
                {
                    var docRec = record[headerItem];

                    // A record lacking a column gets no entry for it rather than a blank, so later
                    // values shift left. For example, headers A, B and C with B missing give the
                    // two-item row A, C.
                    if (docRec != null)
                    {
                        itemList.Add(docRec.StringValue);   
                    }
                }
                
                itemsList.Add(itemList);
            }

            return itemsList;
        }
        [PropertyOrder(300)]
        [DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
        [Property(Text = Localization.PlatformLocalizationKeys.DocumentLabel, Description = "[DOCUMENT_TITLE]", Category = CaeProjectLocalizationDictionary.СвойстваДокумента)]
        public string DocumentLabel
        {
            get
            {
                var configItem = GetConfigItem();
                return configItem.DocumentLabel;
            }
            // The label is always stored. Only a non-empty label with an attached document also
            // marks the document dirty and becomes its caption.
            set
            {
                var configItem = GetConfigItem();
                configItem.DocumentLabel = value;

                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                var document = Document;
                if (document == null)
                {
                    return;
                }

                document.SetDirty();
                document.Text = value;
            }
        }

        
        /// <summary>
        /// Reads and writes the config field directly like the other stamp properties, but has no
        /// property attributes.
        /// </summary>
        public string  DocumentPageText
        {
          get
          {
            var configItem = GetConfigItem();
            return configItem.DocumentPageText;
          }
          set
          {
              var configItem = GetConfigItem();
              configItem.DocumentPageText = value ; 
            }

        }

        /// <summary>
        /// The base class returns an empty string, and subclasses may override it.
        /// </summary>
        public virtual string DocumentTablePageText => string.Empty;

        /// <summary>
        /// This property and the three after it only read and write the matching Config field
        /// through GetConfigItem. They share one visibility filter and category and are ordered 301
        /// to 304 after DocumentLabel's 300.
        /// </summary>
        [PropertyOrder(301)]
        [DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
        [Property(Text = Localization.PlatformLocalizationKeys.NumberLabelPage, Category = CaeProjectLocalizationDictionary.СвойстваДокумента)]
        public string DocumentNumber
        {
            get
            {
                var configItem = GetConfigItem();
                return configItem.DocumentNumber;
            }
            set
            {
                var configItem = GetConfigItem();
                configItem.DocumentNumber = value;
            }
        }

        [PropertyOrder(302)]
        [DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
        [Property(Text = Localization.PlatformLocalizationKeys.DocumentTitle, Category = CaeProjectLocalizationDictionary.СвойстваДокумента)]
        public string DocumentTitle
        {
            get 
            { 
                var configItem = GetConfigItem();                
                return configItem.DocumentTitle;
            }
            set
            {
                var configItem = GetConfigItem();
                configItem.DocumentTitle = value;
            }
        }

        [PropertyOrder(303)]
        [DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
        [Property(Text = CaeProjectLocalizationDictionary.НомерСтраницы, Description = "[DOCUMENT_PAGE]", Category = CaeProjectLocalizationDictionary.СвойстваДокумента)]
        public string PageNumber
        {
            get 
            { 
                var configItem = GetConfigItem();                
                return configItem.PageNumber;
            }
            set
            {
                var configItem = GetConfigItem();
                configItem.PageNumber = value;
            }
        }

        [PropertyOrder(304)]
        [DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
        [Property(Text = CaeProjectLocalizationDictionary.НомерЛиста, Description = "[DOCUMENT_SHEET]", Category = CaeProjectLocalizationDictionary.СвойстваДокумента)]
        public string SheetNumber
        {
            get 
            { 
                var configItem = GetConfigItem();                
                return configItem.SheetNumber;
            }
            set
            {
                var configItem = GetConfigItem();
                configItem.SheetNumber = value;
            }
        }

        [PropertyOrder(305)]
        [DynamicPropertyFilter(typeof(ReportDocumentStampDataIsVisible))]
        [Property(Text = CaeProjectLocalizationDictionary.Обозначение_шифр_Документа, Description = "[DOCUMENT_NUMBER]", Category = CaeProjectLocalizationDictionary.СвойстваДокумента, ReadOnly = true)]
        public string DocumentCode
        {
            get
            {
                // Computed only, never stored. The current project is unwrapped from the
                // application, and if it is not a CaeProject the code is an empty string.
                var project       = ((IObjectProvider<object>)_caeApplication.CurProject)?.Object as CaeProject;
                if (project == null)
                {
                    return string.Empty;
                }
                // The stamp data takes the code mask from the project and the document fields from
                // this report, and expands the mask in its DocumentCode.
                var stampData = CreateStampData(project);
                if (stampData == null)
                {
                    return string.Empty;
                }

                return stampData.DocumentCode;
            }
        }

        [Property(Visible = false)]
        public virtual bool IsStampDataVisible
        {
            get
            {
                // Differs from IsRootDocument: a parent item without an object gives false here
                // instead of true. This property also requires Document to be set.
                if (((ISetDocument)this).Document.Parent is not IItemObject parent)
                {
                    return true;
                }
            
                if (parent.Object == null)
                {
                    return false;
                }

                return parent.Object.GetType() != GetType();
            }
        }

        /// <summary>
        /// Вернуть экземпляр IReportStampData
        /// </summary>
        public IReportStampData CreateStampData(ICaeProject project)
        {
            // With no provider type, or one whose FullName is null, a plain ReportStampData is
            // used. Otherwise the provider type is instantiated through its parameterless
            // constructor, and a plain ReportStampData replaces it when it is not a
            // ReportStampData or subclass. In every case the object is bound to this document and
            // filled from the project, and a null project makes SetProject throw.
            if (ReportStampDataProvider?.FullName == null)
            {
                var stampData = new ReportStampData();
                stampData.SetDocument(this);
                stampData.SetProject(project);

                return stampData;
            }

            if (Activator.CreateInstance(ReportStampDataProvider) is not ReportStampData stampData1)
            {
                ReportStampData stampData = new ReportStampData ();
                stampData.SetDocument (this);
                stampData.SetProject(project);

                return stampData;
            }
            stampData1.SetDocument(this);
            stampData1.SetProject(project);

            return stampData1;
        }
        
        /// <summary>
        /// Установить класс для создания экземпляра IReportStampData
        /// </summary>
        public static Type ReportStampDataProvider { get; set; }
        
        /// <summary>
        /// Every report document shows as an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        #region ISetDocument Members

        /// <summary>
        /// Документ Studio
        /// </summary>
        public IDocument Document { get; set; }

        /// <summary>
        /// Получить документ Studio
        /// </summary>
        public IDocument GetDocument()
        {
            // Throws rather than returning null when no document is attached.
            if (null == Document)
            {
                throw new NullReferenceException("Document is null");
            }

            return Document;
        }

        /// <summary>
        /// Установить документ Studio
        /// </summary>
        public void SetDocument(IDocument document)
        {                 
            // The document is stored first, so it stays attached even when the method returns
            // early. The caption is synced only when a config exists and the document is root. A
            // null document throws at the root check.
            Document = document;
            if (ConfigItem == null)
            {
                return;
            }

            if (!document.IsRootDocument)
            {
                return;
            }


            // A stored label wins and becomes the caption. Otherwise, a caption still equal to the
            // type's file name without extension is replaced by the type's display text, and the
            // caption is saved back through DocumentLabel, which also marks the document dirty
            // when the caption is non-empty.
            if (!string.IsNullOrEmpty(ConfigItem.DocumentLabel))
            {
                document.Text = ConfigItem.DocumentLabel;
            }
            else
            {
                if (document.Text == Path.GetFileNameWithoutExtension(document.DocType.FileName))
                {
                    document.Text = document.DocType.Text;
                }

                DocumentLabel = document.Text;
            }

            
        }

        /// <summary>
        /// Создать дочерний документ для данного отчета
        /// </summary>
        public IDocument CreateChild(IDocumentType type, IDocument document, Config config)
        {
            // All three arguments must be non-null. The new document is created from the type,
            // initialised, and added under the given parent before its object is configured.
            Guard.ThrowIf.Argument.IsNull(config, nameof(config));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            //создать дочерний документ
            var newChildDocument = (IDocument)type.Create();
            newChildDocument.Create();
            document.Children.Add(newChildDocument);

            //дочерний документ создается
            var newReportChildDocument = (ReportDocument)((IObjectProvider<object>)newChildDocument).Object;
            // The new document's object must be a ReportDocument, or the cast throws. It receives
            // config.Copy() as its ConfigItem.
            newReportChildDocument.ConfigItem = config.Copy();

            return newChildDocument;
        }

        /// <summary>
        /// Выбор шаблона из списка пользовательских или типовых
        /// </summary>
        public static bool SelectTemplate(string templateDir, FileTypeEnum fileType, out string customTemplatePath)
        {
            // customTemplatePath stays empty on every false return.
            customTemplatePath = string.Empty;
            // templateDir is treated as a file path, so a folder path with no trailing separator
            // yields its parent folder.
            var directory = Path.GetDirectoryName(templateDir);

            if (directory == null)
            {
                return false;
            }

            if (!Directory.Exists(directory))
            {
                return false;
            }

            // DOC searches for .dotx files, and DWG searches for .dwg files with form in the name.
            // Hidden files are then left out.
            var mask = fileType == FileTypeEnum.DOC ? @"*.dotx" : @"*form*.dwg";

            var customTemplates = Directory.GetFiles(directory, mask).Where(file => (File.GetAttributes(file) & FileAttributes.Hidden) != FileAttributes.Hidden)
                                           .ToList();

            if (customTemplates.Count == 0)
            {
                return false;
            }

            // The dialog lists bare file names, and the chosen name is joined back onto the
            // searched folder.
            using var dlg = new TemplateSelectionForm();
            var templatesNames = new List<string>();
            foreach (var template in customTemplates)
            {
                templatesNames.Add(Path.GetFileName(template));
            }

            dlg.SetData(templatesNames, fileType);
            // Any result other than OK, or an OK with no file selected, returns false.
            if (dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
            {
                return false;
            }

            var fileName = dlg.SelectedFileName;
            if (fileName == null)
            {
                return false;
            }

            customTemplatePath = PathCombiner.Combine(directory, fileName);

            return true;
        }

        /// <summary>
        /// The base class has no sub-documents and returns a new empty list on each call.
        /// </summary>
        public virtual IReadOnlyList<ReportDocument> GetSubDocumentsForOutput()
        {
            return new List<ReportDocument>();
        }
        #endregion

        /// <summary>
        /// Тип файла для выбора шаблона при генерации отчета
        /// </summary>
        public enum FileTypeEnum
        {
            /// <summary>
            /// Отчет формата DOC
            /// </summary>
            DOC,
            /// <summary>
            /// Отчет формата DWG
            /// </summary>
            DWG
        }
    }
}
