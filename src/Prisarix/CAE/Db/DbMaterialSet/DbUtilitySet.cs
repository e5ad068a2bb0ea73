/*
 * Represents a named tool kit in the database tree whose children are DbUtilityUnit links to other
 * database objects. The add command in the context menu asks GetUtilityTypes for the allowed
 * tables, lets the user pick one object, and appends a unit that points at it. Units call
 * RefreshUtilitiesLabel when their titles change, and OnRefresh calls it too. It keeps
 * UtilityString as a newline-joined list of the child texts. For reports, GetChildReportObjects
 * gathers the specification objects of every unit, each already scaled by that unit's count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    /// <summary>Набор инструмента</summary>
    [ItemSerializable]
    public class DbUtilitySet : DbKit, IDbSpecificationObject, IDbIdProvider, IPropertyGridImageProvider
    {
        private string _dbName = string.Empty;
        private string _userCategory;

        #region Fields

        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.l_FieldSearchName, Category = PlatformLocalizationDictionary.l_SectMain, Main = true, Description = CaeModelLocalizationDictionary.l_Field_DbName01)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.l_FieldSearchName, Category = PlatformLocalizationDictionary.l_SectMain, Description = CaeModelLocalizationDictionary.l_Field_DbName01)]
        [Reflection.PropertyOrder(1)]
        public override string DbName
        {
            get => _dbName;
            set
            {
                _dbName = value;
                // The tree label follows the search name, so every assignment of DbName also
                // overwrites Text.
                Text = value;
            }
        }

        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.l_FieldAlfaString, Category = PlatformLocalizationDictionary.l_SectMain, Description = PlatformLocalizationDictionary.l_FieldAlfaString)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.l_FieldAlfaString, Category = PlatformLocalizationDictionary.l_SectMain, Description = PlatformLocalizationDictionary.l_FieldAlfaString)]
        [Reflection.PropertyOrder(2)]
        public virtual string DbNaming { get; set; }

        [Editor(typeof(MultilineEditor), typeof(FrameworkElement))]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.l_FieldNote, Category = PlatformLocalizationDictionary.l_SectMain, MaxLength = 4096, EditorType = typeof(MultilineEditor))]
        [Reflection.Property(Text = PlatformLocalizationDictionary.l_FieldNote, Category = PlatformLocalizationDictionary.l_SectMain, EditorType = typeof(MultilineEditor))]
        [Reflection.PropertyOrder(3)]
        public string DbDescription { get; set; }

        [Reflection.PropertyOrder(4)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.l_FieldDataCategoryValue, Category = PlatformLocalizationDictionary.l_SectMain, Description = CaeModelLocalizationDictionary.l_Field_UserCategory)]
        public string UserCategory
        {
            get => _userCategory;
            set => SetCategoryChangedValue(ref _userCategory, value, false);
        }

        [DataOldImageFieldName("DbImage")]
        [Reflection.PropertyOrder(5)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.l_Image, Category = PlatformLocalizationDictionary.l_SectMain, MainImage = true, HasResetMenuItem = true)]
        public virtual DbImages DbImageRef { get; set; }

        /// <summary>
        /// This list is rebuilt from the current units' Text on each read. It is read-only in the
        /// grid and shows each linked object's title at that moment.
        /// </summary>
        [Reflection.Property(Text = CaeModelLocalizationDictionary.l_Field_ToolDefault02, Category = PlatformLocalizationDictionary.l_SectMain, ReadOnly = true)]
        [Reflection.PropertyOrder(6)]
        public virtual List<string> UtilityNames => Utilities.Select(unit => unit.Text).ToList();

        #endregion

        /// <summary>
        /// Holds the child titles joined by newlines, as rebuilt by RefreshUtilitiesLabel. It stays
        /// empty until the first refresh.
        /// </summary>
        public string UtilityString { get; private set; } = string.Empty;
        /// <summary>
        /// A plain stored count that defaults to 1. GetChildReportObjects on the set does not apply
        /// it, because the scaling happens in each unit.
        /// </summary>
        public double SpecCount { get; set; } = 1;

        protected override void OnRefresh()
        {
            RefreshUtilitiesLabel();
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> retItems = new List<ContextMenuCommandItem>();

            // A read-only view gets an empty menu. Otherwise the single add command is offered.
            if (!isReadOnly)
            {
                ContextMenuCommandItem addItem = new ContextMenuCommandItem("_addItem", PlatformLocalizationDictionary.l_MainContextMenu_AddElement, Platform.Images.Plus);
                addItem.ClickDelegate += AddItemClick;
                retItems.Add(addItem);
            }

            return retItems;
        }

        private void AddItemClick(MenuItemClickEventArgs eventArgs)
        {
            AddNewUtilityUnit();
        }

        private void AddNewUtilityUnit()
        {
            DbUtilitySet kit = this;
            // An empty type list, which is the base behaviour, makes the add command do nothing.
            List<Type> utilityTypes = kit.GetUtilityTypes();
            if (utilityTypes.Count == 0)
            {
                return;
            }

            // The user picks one object from the allowed tables. If the selection returns false,
            // nothing is added.
            if (!CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().TrySelectDbObjectFromTables(utilityTypes, null, this.DataSource, out object dataObj))
            {
                return;
            }


            // Only a selection that implements IDbObject can be linked. Anything else is dropped
            // without notice.
            if (!(dataObj is IDbObject dbObject))
            {
                return;
            }

            // The table's name is stored in the unit as UtilityTypeId. DbIdType later uses it as
            // the key into the same DataTypedSources to recover the CLR type.
            IDataTypedSource dataFromType = kit.DataSource.DataTypedSources[dbObject.GetType()];

            DbUtilityUnit newUtilityUnit = new DbUtilityUnit();
            // The unit joins the set before its properties are assigned, so the setters below run
            // on a unit that is already inside this set.
            kit.Children.Add(newUtilityUnit);
            // UtilityTypeId is filled before the other properties because DbIdType reads it to
            // find the table. While it is empty, DbIdType gives null.
            newUtilityUnit.UtilityTypeId = dataFromType.Name;
            newUtilityUnit.DbId = dbObject.DbId;
            // Assigning UtilityObject links the exact selected object, resets the unit's cached
            // data record and refreshes its title.
            newUtilityUnit.UtilityObject = dbObject;
            kit.OnStructureChanged();
        }

        public void RefreshUtilitiesLabel()
        {
            string utilities = string.Empty;

            // Joins the Text of every child, not only units, with newline separators: children "A"
            // and "B" give "A\nB". A separator is added only when the text built so far is
            // non-empty, so a first child with empty text adds no leading newline.
            foreach (IItem child in Children)
            {
                if (!string.IsNullOrEmpty(utilities))
                {
                    utilities += "\n";
                }

                utilities += child.Text;
            }

            UtilityString = utilities;
        }

        #region IDbSpecificationObject Members

        /// <summary>
        /// A snapshot list of the unit children, built anew on each read. Adding to it does not
        /// change the set.
        /// </summary>
        public List<DbUtilityUnit> Utilities => Children.OfType<DbUtilityUnit>().ToList();

        // Переопределяется в конкретных классах-наследниках
        public virtual List<Type> GetUtilityTypes()
        {
            return new List<Type>();
        }

        #endregion

        public override IEnumerable<Enum> Images => new List<Enum> { Db.Images.UtilitySet };

        #region IDbSpecificationObject Members

        /// <summary>
        /// Does not scale by the set's own SpecCount. Each unit applies its own count, so a unit
        /// with count 3 turns a leaf count of 1 into 3.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();

            foreach (DbUtilityUnit unit in Children.OfType<DbUtilityUnit>())
            {
                result.AddRange(unit.GetChildReportObjects(specFiltersInfo));
            }

            return result;
        }

        #endregion

        #region IDbSpecificationObject Members

        /// <summary>
        /// Always reports true. The setter discards any value.
        /// </summary>
        public bool IsSpec
        {
            get => true;
            set { }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The category shown for the set is the user-entered UserCategory.
        /// </summary>
        public override string Category => UserCategory;

        public override string ToString()
        {
            return DbNaming;
        }

        #endregion

        #region IPropertyGridImageProvider

        /// <summary>
        /// Null when no image reference is set.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;

        protected void OnPropertyGridImageChanged()
        {
            this.PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
