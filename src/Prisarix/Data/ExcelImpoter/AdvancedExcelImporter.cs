/*
 * Runs a spreadsheet import or export for one item type. It reads rows from a file the user picks
 * and hands them to a profile built by the subclass. It then loads the active template named in
 * the settings stored at ConfigTemplatePath and lets the subclass show the result. Import creates
 * a fresh ImportProfile, reads the rows, needs at least two of them, loads the template and then
 * calls ImportInner; when LastImportNotFinished is set it skips all of that and only shows the
 * result of the profile kept from before. Export follows the same profile-and-template path but
 * turns items into rows. ConflictedFieldsCache maps each object to its conflict records, is filled
 * through AddFieldToCache and backs the lookup helpers, while subclasses resolve conflicts and
 * cancel imports through the abstract members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Data.Localization;
using Prisarix.Guard;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Platform.FormExtension;

namespace Prisarix.Data.ExcelImpoter
{
    /// <summary>
    /// Базовый класс для реализации настраиваемого импорта и экспорта данных
    /// </summary>
    public abstract class AdvancedExcelImporter
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        protected AdvancedExcelImporter(IItemType itemType)
        {
            // A null item type is rejected here, so ItemType starts out non-null.
            ThrowIf.Argument.IsNull(itemType, "itemType");

            ItemType = itemType;
        }

        /// <summary>
        /// When true, Import reuses the existing ImportProfile and skips file reading, template
        /// loading and the profile's Import, going straight to ShowResult.
        /// </summary>
        public bool LastImportNotFinished { get; set; }

        /// <summary>
        /// Окно с шаблонами конфигурации для импорта \ экспорта
        /// </summary>
        public void ConfigureTemplates()
        {
            // The settings come with this importer and the config path attached, are edited in
            // place by the modal form, and are then saved back to the same path whatever the
            // dialog result was.
            var docSettings = LoadSettingsItem();
            using(var form = new DocSettingsForm(DataBaseLocalizationDictionary.УстановкаПрофиляИмпорта_экспорта.GetLocalizedString(), 
                DataBaseLocalizationDictionary.ПрофилиИмпорта_экспорта.GetLocalizedString())) 
            {
                form.SetSettings(docSettings);
                form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
            }
            ItemSerializer.Serializer.Save(ConfigTemplatePath, docSettings);
        }

        public List<IRow> Export(IEnumerable<IItem> data)
        {
            ThrowIf.Argument.IsNull(data, "data");
            // Each export builds a new profile, so mappings from an earlier import or export are
            // not carried over.
            ImportProfile = CreateImportProfile();
            // Null is passed for rows because export reads no spreadsheet; if the active template
            // file is not found, the user is told and an empty list is returned.
            if (LoadItemExportProfile(null))
                return ImportProfile.Export(data);
            return new List<IRow>();
        }

        /// <summary>
        /// Метод создает экземпляр профиля импорта для импортера.
        /// </summary>
        /// <returns>Возвращает экземпляр профиля импорта для импортера.</returns>
        public abstract ImportProfileBase CreateImportProfile();

        #region Protected methods and properties

        /// <summary>
        /// Keyed by the database object as given, using its own equality; each value lists the
        /// conflict records found for that object.
        /// </summary>
        protected Dictionary<object, List<ImportConflictField>> 
            ConflictedFieldsCache = new Dictionary<object, List<ImportConflictField>>();

        /// <summary>
        /// Path of the settings file holding the import/export templates; loading, saving and the
        /// settings' FileName all use it.
        /// </summary>
        protected abstract string ConfigTemplatePath { get; }

        protected IItemType ItemType { get; set; }

        private ImportPatternSettingsItem LoadSettingsItem()
        {
            // If loading yields nothing or a different settings type, a new item with schema name
            // importProfile is used instead; either way the importer and file name are set before
            // it is returned.
            var docSettings = PatternsSettingsItem.Load(ConfigTemplatePath) as ImportPatternSettingsItem;
            if (docSettings == null)
            {
                docSettings = new ImportPatternSettingsItem { SchemaName = "importProfile" };
            }
            docSettings.Importer = this;
            docSettings.FileName = ConfigTemplatePath;
            return docSettings;
        }

        /// <summary>
        /// Абстрактный метод.
        /// В дочерних классах происходит выполнение специфической для данного импортера конечной записи в БД
        /// импортируемого объекта.
        /// </summary>
        protected abstract void ShowResult();
        
        public void Import()
        {
            // Stays null when LastImportNotFinished is set; ImportInner then never reads it.
            IList<IRow> rows = null;

            if(!LastImportNotFinished)
            {
                ImportProfile = CreateImportProfile();
                rows = GetExcelRows();
                // Fewer than two rows ends the import silently, because the first row is the
                // header (DataBaseImportProfile.Import skips it) and at least one data row is
                // needed. A cancelled file dialog gives zero rows and also stops here.
                if (rows.Count < 2)
                    return;
                if (!LoadItemProfile(rows))
                    return;
            }
            ImportInner(rows);
        }

        /// <summary>
        /// The profile must already be set; with LastImportNotFinished only ShowResult runs and the
        /// rows are ignored.
        /// </summary>
        protected internal void ImportInner(IList<IRow> rows)
        {
            if (!LastImportNotFinished)
                ImportProfile.Import(rows);
            ShowResult();
        }

        /// <summary>
        /// Registers the rows with the profile, then loads the template named by ActivePattern into
        /// it; a blank or missing path shows an error box and returns false, which stops Import
        /// before anything is written.
        /// </summary>
        private bool LoadItemProfile(IList<IRow> rows)
        {
            ImportProfile.AddRowsAndStrategies(rows);
            var settings = LoadSettingsItem();
            var fileName = settings.ActivePattern;
            if (!String.IsNullOrWhiteSpace(fileName) && System.IO.File.Exists(fileName))
            {
                ImportProfileBase.LoadImportProfile(fileName, ImportProfile);
                return true;
            }
            CwPlatform.ResolveNotNull<IMessageBox>().Show(DataBaseLocalizationDictionary.НеВыбранАктивныйШаблон.GetLocalizedString(), DataBaseLocalizationDictionary.ОшибкаИмпорта.GetLocalizedString());
            return false;
        }

        /// <summary>
        /// Same steps as LoadItemProfile, but the error text includes the path that was not found
        /// (possibly empty) and uses the export error title.
        /// </summary>
        private bool LoadItemExportProfile(IList<IRow> rows)
        {
            ImportProfile.AddRowsAndStrategies(rows);
            var settings = LoadSettingsItem();
            var fileName = settings.ActivePattern;
            if (!String.IsNullOrWhiteSpace(fileName) && System.IO.File.Exists(fileName))
            {
                ImportProfileBase.LoadImportProfile(fileName, ImportProfile);
                return true;
            }
            CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(DataBaseLocalizationDictionary.НеНайденФайлСШаблоном__0_.GetLocalizedString(), fileName), DataBaseLocalizationDictionary.ОшибкаЭкспорта.GetLocalizedString());
            return false;
        }

        /// <summary>
        /// Returns an empty list if the dialog is not confirmed with OK, which Import treats as too
        /// few rows. On OK the chosen path is stored on ImportProfile, so the profile must exist
        /// before this is called.
        /// </summary>
        protected internal IList<IRow> GetExcelRows()
        {
            var rows = new List<IRow>();
            var dlg = new System.Windows.Forms.OpenFileDialog
                          {Filter = @"Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|OpenOffice files (*.ods)|*.ods"};
            if (dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != System.Windows.Forms.DialogResult.OK)
                return rows;
            ImportProfile.ExcelFilePath = dlg.FileName;
            rows = AddIn.ExcelGenerator.Read(dlg.FileName);
            return rows;
        }

        protected internal ImportProfileBase ImportProfile { get; set; }

        #endregion

        #region Conflictable field methods

        /// <summary>
        /// True when at least one conflict record's DbFieldName equals the name of a
        /// CustomPropertyDescriptor exposed for obj; records for fields with no such property do
        /// not count. Example: records for A and B with only A exposed give true, and a record for
        /// B alone gives false.
        /// </summary>
        public static bool HasAnyVisibleConflictedFields(object obj, IEnumerable<ImportConflictField> conflictedFields)
        {
            var propDescriptor = new ObjectTypeDescriptor(obj);
            var properties = propDescriptor.GetProperties().OfType<CustomPropertyDescriptor>();
            return properties.Join(conflictedFields, i1 => i1.Name,
                                   i2 => i2.DbFieldName,
                                   (i1, i2) => i1).Any();
        }

        /// <summary>
        /// Appends to the object's existing list or starts a one-element list; the same field can
        /// be added twice.
        /// </summary>
        protected void AddFieldToCache(object obj, ImportConflictField field, 
            Dictionary<object, List<ImportConflictField>> cache)
        {
            List<ImportConflictField> lst;
            if (cache.TryGetValue(obj, out lst))
            {
                lst.Add(field);
                return;
            }

            cache.Add(obj, new List<ImportConflictField> { field });
        }

        /// <summary>
        /// Ищет информацию о конфликтном поле для поля <paramref name="propertyName"/>, принадлежащего объекту
        /// <paramref name="obj"/>
        /// </summary>
        /// <param name="obj">Объект базы данных, свойства которого необходимо проверить на наличие конфликтующих
        /// полей</param>
        /// <param name="propertyName">Имя свойства, которое требуется проверить</param>
        /// <returns>Информация о конфликтном поле для поля <paramref name="propertyName"/>, принадлежащего
        /// объекту <paramref name="obj"/></returns>
        protected internal ImportConflictField FindConflictedFieldInfo(object obj, string propertyName)
        {
            // Returns null before the lookup, because Dictionary.TryGetValue throws on a null key.
            if (obj == null)
                return null;
            List<ImportConflictField> cachedList;
            if (!ConflictedFieldsCache.TryGetValue(obj, out cachedList))
                return null;
            // First record whose field name matches exactly (case-sensitive), or null.
            return cachedList.Find(field => field.DbFieldName == propertyName);
        }

        /// <summary>
        /// There is no null check here, so obj must not be null.
        /// </summary>
        protected internal bool IsPropertyConflicted(object obj, string conflictedField)
        {
            List<ImportConflictField> cachedList;
            if (!ConflictedFieldsCache.TryGetValue(obj, out cachedList))
                return false;
            return cachedList.Find(field => field.DbFieldName == conflictedField) != null;
        }

        protected internal abstract void RemoveConflictedFields(IEnumerable<IItem> objects, string conflictedField);

        protected internal abstract void SaveCurrentFieldsValues(IEnumerable<ImportedObject> importedDataObjects, 
            string fieldName);


        protected internal abstract void ResolveConflictedFieldForMultipleObject(IEnumerable<IItemObject> objList,
           PropertyDescriptor property,bool useNewValue);

        protected internal abstract void RemoveConflictedField(IItemObject o, string conflictedField);

        protected internal abstract void ResolveConflictedField(IItemObject dataObj, IItemProperty itemProperty, bool useNewValue);

        #endregion

        #region Cancel import

        public abstract void CancelImport(IItemComposite itemComposite);

        /// <summary>
        /// Collects the instance itself if it is an IItemObject, plus the ItemObject of each
        /// ObjectTypeDescriptor when the instance is a sequence; other elements are ignored and
        /// entries whose Object is null are dropped.
        /// </summary>
        internal static IEnumerable<IItemObject> CreateItemObjectsList(object instance)
        {
            var dataObjectsList = new List<IItemObject>();
            AddSingleItemToItemObjectList(instance, dataObjectsList);
            AddCollectionItemsToItemObjectList(instance, dataObjectsList);
            return dataObjectsList.Where(item => item.Object != null).ToList();
        }

        private static void AddCollectionItemsToItemObjectList(object instance, List<IItemObject> dataObjectsList)
        {
            // Only sequences of reference types match IEnumerable<object>, through covariance.
            var collection = instance as IEnumerable<object>;
            if (collection != null)
                foreach (var obj in collection)
                {
                    var od = obj as ObjectTypeDescriptor;
                    if (od != null)
                        AddSingleItemToItemObjectList(od.ItemObject, dataObjectsList);
                }
        }

        private static void AddSingleItemToItemObjectList(object instance, List<IItemObject> dataObjectsList)
        {
            var itemObject = instance as IItemObject;
            if (itemObject != null)
                dataObjectsList.Add(itemObject);
        }

        #endregion
    }
}
