/*
 * Describes one table of the data model. Its fields live in Children, held as a
 * DataFieldCollection, and are also exposed through typed views for primitive, children, parent,
 * list and file-reference fields. The constructor builds these views once, and GetExcelHeader
 * reads them to form an Excel header. The pre-filter for external references and the context menu
 * are created lazily from stored types. Copy carries the table's own settings over to a new
 * instance.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Prisarix.Design;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
#endregion

namespace Prisarix.Data
{
    internal class DataType : Prisarix.Reflection.ItemType, IDataType
    {
        #region Methods

        #region Static

        /// <summary>
        /// Factory for a new empty table; the constructor is protected, so outside code creates
        /// instances here.
        /// </summary>
        static public DataType Create()
        {
            return new DataType();
        }
        #endregion

        #region Constructors

        protected DataType()
        {
            // Turns on IsCategorized for every new table, including the empty ones made by
            // CreateItem.
            IsCategorized = true;

            // Each view wraps the same DataFields collection, typed to one field interface.
            // Reading DataFields here needs Children to already be a DataFieldCollection;
            // otherwise its getter throws NullReferenceException and construction fails.
            _dataFileldsPrimitive = new ItemSubCollection<DataField, IDataFieldPrimitive>(DataFields);
            _dataFieldChildren = new ItemSubCollection<DataField, IDataFieldChildren>(DataFields);
            _dataFieldParent = new ItemSubCollection<DataField, IDataFieldParent>(DataFields);
            _dataFieldList = new ItemSubCollection<DataField, IDataFieldList>(DataFields);
            _dataFieldFileReference = new ItemSubCollection<DataField, IDataFieldFileReference>(DataFields);
        }
        #endregion

        #endregion
        #region Methods

        #region Protected

        #region CreateDbIdField

        /// <summary> Создать служебное поле "Id" </summary>
        [Conditional("DEBUG")]
        protected void CreateDbIdField()
        {
            // Because of the Conditional attribute, calls to this method are dropped from builds
            // compiled without the DEBUG symbol, so it adds the Id field only in debug builds.
            var field = new DbIdDataField();

            // Added through the primitive view, which is backed by DataFields.
            DataFieldsPrimitive.Add(field);
        }
        #endregion
        #endregion

        /// <summary>
        /// Builds a two-row header: row 0 holds field names and row 1 their display texts, with one
        /// column per exported field. Columns come in a fixed order: primitive, file-reference,
        /// parent, then list fields; children fields never appear. For example, exportable
        /// primitive fields A and B plus list field L give A, B, L in row 0 and their texts below.
        /// With no exportable fields, both rows stay empty.
        /// </summary>
        public List<IRow> GetExcelHeader()
        {
            var rows = new List<IRow>
            {
                new Row(), //row _nameField
                new Row()  //row _textField
            };

            foreach (
                var field in
                    DataFieldsPrimitive.Where(primitiveField => primitiveField.ExportToExcel)
                )
            {
                // Name and text are added as a pair, so both rows keep the same column count.
                rows[0].Cells.Add(new Cell(field.Name));
                rows[1].Cells.Add(new Cell(field.Text));
            }

            foreach (
                var field in
                    DataFieldsFileReference.Where(fieldFileRef => fieldFileRef.ExportToExcel)
                )
            {
                rows[0].Cells.Add(new Cell(field.Name));
                rows[1].Cells.Add(new Cell(field.Text));
            }

            // Cast throws InvalidCastException if a parent field is not a DataFieldParent. Fields
            // marked IsPrivateRef are left out even when ExportToExcel is set.
            foreach (
                var field in
                    DataFieldsParent.Cast<DataFieldParent>()
                        .Where(parentField => parentField.ExportToExcel && !parentField.IsPrivateRef)
                )
            {
                rows[0].Cells.Add(new Cell(field.Name));
                rows[1].Cells.Add(new Cell(field.Text));
            }

            foreach (
                var field in
                    DataFieldsList.Where(listField => listField.ExportToExcel)
                )
            {
                rows[0].Cells.Add(new Cell(field.Name));
                rows[1].Cells.Add(new Cell(field.Text));
            }
            return rows;
        }

        #endregion

        #region Properties

        #region DataAssembly

        /// <summary>
        /// Null when the parent item is not a data assembly.
        /// </summary>
        IDataAssembly IDataType.DataAssembly
        {
            get { return Parent as IDataAssembly; }
        }
        #endregion

        #region DataAssembly

        public DataAssembly DataAssembly
        {
            get { return Parent as DataAssembly; }
        }
        #endregion

        #region DataFields

        /// <summary>
        /// Throws NullReferenceException instead of returning null when Children is not a field
        /// collection.
        /// </summary>
        IDataFieldCollection IDataType.DataFields
        {
            get { return Children as IDataFieldCollection ?? throw new NullReferenceException(); }
        }
        #endregion

        #region DataFields

        /// <summary>
        /// Backed by Children, which CreateItemCollection makes a DataFieldCollection; all the
        /// typed views read from it.
        /// </summary>
        public DataFieldCollection DataFields
        {
            get { return Children as DataFieldCollection ?? throw new NullReferenceException(); }
        }
        #endregion

        #region DataFieldsPrimitive

        public IItemCollection<IDataFieldPrimitive> DataFieldsPrimitive
        {
            get { return _dataFileldsPrimitive; }
        }
        #endregion

        #region DataFieldsChildren

        public IItemCollection<IDataFieldChildren> DataFieldsChildren
        {
            get { return _dataFieldChildren; }
        }
        #endregion

        #region DataFieldsParent

        public IItemCollection<IDataFieldParent> DataFieldsParent
        {
            get { return _dataFieldParent; }
        }
        #endregion

        #region DataFieldsList

        public IItemCollection<IDataFieldList> DataFieldsList
        {
            get { return _dataFieldList; }
        }
        #endregion

        #region DataFieldsFileReference

        public IItemCollection<IDataFieldFileReference> DataFieldsFileReference
        {
            get { return _dataFieldFileReference; }
        }
        #endregion

        #region Visible

        /// <summary> Видимый объект </summary>
        public bool Visible
        {
            // Defaults to true, and Copy carries the value over.
            get;
            set;
        } = true;

        #endregion

        #region MenuProvider

        /// <summary>
        /// Type resolved through the platform container on the first read of ContextMenu.
        /// </summary>
        public Type MenuProvider
        {
            get;
            set;
        }
        #endregion

        #region PreFilterType

        /// <summary> Фильтр на внешние ссылки </summary>
        public Type PreFilterType
        {
            // Instantiated by PreFilter on first read, so Activator.CreateInstance needs a public
            // parameterless constructor on it.
            get;set;
        }
        #endregion

        #region PreFilter

       /// <summary>
       /// Cache for PreFilter. Copy does not copy it, so a copy builds its own.
       /// </summary>
       private IDataTypePreFilter _preFilter;

        /// <summary> Фильтр для внешних ссылок </summary>
        public IDataTypePreFilter PreFilter
        {
            get
            {
                // Once created, the filter is reused even if PreFilterType later changes.
                if (_preFilter != null) return _preFilter;
                try
                {
                    if (PreFilterType == null) return null;

                    // An instance that does not implement IDataTypePreFilter becomes null through
                    // the as cast, which raises the localized exception below.
                    _preFilter = Activator.CreateInstance(PreFilterType) as IDataTypePreFilter;

                    if (_preFilter == null)
                        throw new Exception(string.Format(LocalizationManagerExtension.GetLocalizedString(Localization.DataBaseLocalizationDictionary
                                                              .НеСозданФильтрКТаблице_Table__0__PreFilterType__1_),
                                                          Name, PreFilterType.Name));
                }
                catch (Exception exception)
                {
                    // Creation errors are logged, not rethrown, so the getter returns null. Since
                    // nothing is cached, each later read tries again and logs again.
                    ExceptionLogger.Log(exception);
                }
                return _preFilter;
            }
        }
        #endregion

        #region ContextMenu

       /// <summary>
       /// Cache for ContextMenu, filled on the first read when MenuProvider is set.
       /// </summary>
       private IDataTypeContextMenu _contextMenu;

        /// <summary> Контекстное меню </summary>
        public IDataTypeContextMenu ContextMenu
        {
            get
            {
                if (MenuProvider != null && _contextMenu == null)
                {
                    // If the resolved object is not an IDataTypeContextMenu, the field stays null
                    // and the next read resolves again. Once a menu is cached, a changed
                    // MenuProvider is ignored.
                    _contextMenu = CwPlatform.ResolveNotNull<Platform.Platform.IContainer>().Resolve(MenuProvider) as IDataTypeContextMenu;
                }
                return _contextMenu;
            }
        }
        #endregion
        #region DataFileldsPrimitive

        private readonly ItemSubCollection<DataField, IDataFieldPrimitive> _dataFileldsPrimitive;
        #endregion

        #region ItemPropertes

        /// <summary> Свойства редактируемого объекта </summary>
        public override List<IItemProperty> ItemPropertes
        {
            get
            {
                // A new list on each read, holding every non-null field of DataFields in
                // collection order.
                var result = new List<IItemProperty>();
                foreach (var dataField in DataFields)
                {
                    var primitiveField = dataField;
                    if(primitiveField!=null) result.Add(primitiveField);
                }
                return result;
            }
        }
        #endregion

        #region TypeConverter

        /// <summary>Конвертер типов</summary>
        public override TypeConverter TypeConverter
        {
            // A new converter instance is created on every read.
            get { return new PropertySorterConverter(); }
        }
        #endregion

        #region Images

        public override IEnumerable<Enum> Images
        {
            get
            {
                return new List<Enum> {Platform.Images.Table};
            }
        }
        #endregion

        #region _dataFieldChildren

        private readonly ItemSubCollection<DataField, IDataFieldChildren> _dataFieldChildren;
        #endregion

        #region _dataFieldParent

        private readonly ItemSubCollection<DataField, IDataFieldParent> _dataFieldParent;
        #endregion

        #region _dataFieldList

        private readonly ItemSubCollection<DataField, IDataFieldList> _dataFieldList;
        #endregion

        #region _dataFieldFileReference

        private readonly ItemSubCollection<DataField, IDataFieldFileReference> _dataFieldFileReference;
        #endregion

        #region Copy

        /// <summary>
        /// Создания копии элемента в котором все поля идентичны полям оригинального объекта (Кроме Guid).
        /// </summary>
        /// <returns>Копия объекта</returns>
        public override IItem Copy()
        {
            // If base.Copy returns something other than a DataType, the as cast gives null and the
            // next line throws NullReferenceException.
            var dataType = base.Copy() as DataType;

            // Only these table settings are copied here. The cached pre-filter and context menu
            // are not, so the copy creates them again on first read.
            dataType.Visible = Visible;
            dataType.MenuProvider = MenuProvider;
            dataType.PreFilterType = PreFilterType;
            dataType.IsMergeCategory = IsMergeCategory;
            dataType.IsSorted = IsSorted;
            dataType.IsObsolete = IsObsolete;
            dataType.Initializator = Initializator;
            dataType.OldName = OldName;

            return dataType;
        }
        #endregion

        #region CreateItem

        /// <summary>
        /// Supplies a fresh, empty DataType through the protected constructor, with its typed views
        /// already built.
        /// </summary>
        protected override IItem CreateItem()
        {
            return new DataType();
        }
        #endregion

        #region IsMergeCategory

        /// <summary> Сливать ли сущности этой таблицы </summary>
        public bool IsMergeCategory
        {
            get; set;
        }
        #endregion

        #region CreateItemCollection

        /// <summary>
        /// Makes Children a DataFieldCollection owned by this table; the DataFields getters cast to
        /// this type and throw without it.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataFieldCollection(this);
        }
        #endregion

        #region ToString

        public override string ToString()
        {
            // Shows the display text, not Name.
            return Text;
        }
        #endregion

        #region Name

        /// <summary>
        /// This override and the ones for Text, Category and Description only attach a localized
        /// property label; the value stays in the base class.
        /// </summary>
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Имя)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
        #endregion
        #region OldName

        /// <summary> Предыдущее имя типа </summary>
        public string OldName

        {
            get;
            set;
        }
        #endregion

        #region Text

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Текст)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
        #endregion
        #region Category

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Category)]
        public override string Category
        {
            get { return base.Category; }
            set { base.Category = value; }
        }
        #endregion

        #region Description

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Description)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }
        #endregion

        #region IsObsolete

        /// <summary> Признак устаревшей таблицы </summary>
        public bool IsObsolete
        {
            get;
            set;
        }
        #endregion

        #region Initializator

        /// <summary>
        /// Stored as given and carried over by Copy; nothing here instantiates it.
        /// </summary>
        public Type Initializator
        {
            get;
            set;
        }
        #endregion

        #endregion
    }
}
