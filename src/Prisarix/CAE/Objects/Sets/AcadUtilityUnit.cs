/*
 * A schematic element that points to one database device or device set and carries a quantity for
 * specifications. UtilityTypeId picks a registered UGO type, DbIdType turns it into the database
 * record type used for picking and lookup, and DbId names the record. Changing DbId or the count
 * reloads the cached record and rebuilds the title, then refreshes and saves a parent
 * AcadUtilitySet. For reports, a set record is expanded into its children scaled by the count, and
 * a single device becomes one specification object. The companion classes offer a Delete button
 * and supply the record type to the id picker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Project.Localization;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.CAE.Localization;

using Images = Prisarix.Acad.Images;

namespace Prisarix.CAE.Objects.Sets
{
    /// <summary>
    /// Представляет собой содержащий в себе объект типа <see cref="AcadDevice"/> или <see cref="AcadDeviceSet"/>.
    /// </summary>
    [RectPropertyGridMenuProvider(typeof(AcadUtilityUnitRectMenu))]
    [Prisarix.Acad.UgoType(103, Text = CaeProjectLocalizationDictionary.UtilityUnit, Version = Version, IsVisibleInUgoEditor = false)]
    public sealed class AcadUtilityUnit : AcadData, IStructureCompose, IDbSpecificationObject, IDbIdProvider, IRectPropertyItem
    {
        /// <summary>
        /// Текущая версия устройства
        /// </summary>
        public const int Version = 4;

        /// <summary>
        /// Maps the numeric UtilityTypeId to a registered Type inside DbIdType.
        /// </summary>
        private readonly IUgoTypes _ugoTypes;
        /// <summary>
        /// Opens the database selection for DbIdType in DbIdDataObjectSelector.
        /// </summary>
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        /// <summary>
        /// Cached record for DbId. It is cleared whenever DbId changes and is reloaded by
        /// TitleNameEx when null or detached from its parent.
        /// </summary>
        private IDataObject _dataObj;

        /// <summary>
        /// Backing state for the rectangle grid's page and expansion flags; each setter raises its
        /// own change notification.
        /// </summary>
        bool _isPropPageOpened;
        private bool _isChildrenExpanded;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">Интерфейс сети</param>
        public AcadUtilityUnit(IAcadNet net)
            : base(net)
        {
            // The starting title is the localized utility unit name; it is replaced on the first
            // DbId or count change.
            TitleName = LocalizationManager.Localize(CaeProjectLocalizationDictionary.UtilityUnit);
            _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
            _databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
        }

        /// <summary>
        /// Свойство, определяющее id устройства.
        /// </summary>
        [UgoProperty]
        public int DbIdProp { get; set; } = -1;

        /// <summary>
        /// Свойство Id выбранного на схеме устройства
        /// </summary>
        [Property(Text = ControlLocalizationDictionary.Device, Category = CategoryLocalizationDictionary.General,
             HasResetMenuItem = true)]
        [PropPageButton(Text = ControlLocalizationDictionary.Device, Icon = Prisarix.Data.Images.Database,
             HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<AcadUtilUnitDbIdSelector>))]
        [PropertyOrder(200)]
        public int DbId
        {
            // DbIdProp holds the stored value, while DbId is the editing path that also refreshes
            // the title.
            get { return DbIdProp; }
            set
            {
                DbIdProp = value;
                // Dropping the cache forces TitleNameEx to fetch the record for the new id instead
                // of reusing the old record's text.
                _dataObj = null;
                TitleNameEx();
            }
        }

        /// <summary>
        /// Свойство, определяющее id вида устройства.
        /// </summary>
        [UgoProperty]
        public int UtilityTypeId { get; set; } = -1;

        /// <inheritdoc />
        public IDataObject DbIdDataObjectSelector()
        {
            // Lets the user pick a record of whatever type DbIdType resolves to.
            return _databaseProxyComponent.SelectDataObject(DbIdType);
        }

        /// <inheritdoc />
        public Type DbIdType
        {
            get
            {
                // Any exception from resolving the type or creating the probe instance makes the
                // result null. TitleNameEx then shows the record as absent, and
                // GetChildReportObjects reports nothing.
                try
                {
                    Type type = _ugoTypes.GetTypeById(UtilityTypeId);
                    // A throwaway instance is created only to read its EmptyDbRef, whose runtime
                    // type is the record type to look up.
                    IRefToDb utilityObject = Net.ObjectFactory.CreateObjectInstance(type) as IRefToDb;

                    // If the created object does not refer to the database, or has no empty
                    // reference, the UGO type itself serves as the lookup type.
                    if (utilityObject == null)
                        return type;

                    if (utilityObject.EmptyDbRef == null)
                        return type;

                    return utilityObject.EmptyDbRef.GetType();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Quantity used in the title and in reports; it starts at 1.
        /// </summary>
        double _specCount = 1;
        /// <inheritdoc />
        [UgoProperty]
        public double SpecCount
        {
            get
            {
                return _specCount;
            }

            set
            {
                // Negative values are dropped and the previous count is kept; zero is accepted.
                if (value < 0)
                    return;

                _specCount = value;
            }
        }

        /// <inheritdoc />
        public bool IsSpec
        {
            // Always counted in specifications; assigned values are ignored.
            get { return true; }
            set { }
        }

        /// <inheritdoc />
        [Property(Text = ControlLocalizationDictionary.Count, Category = CategoryLocalizationDictionary.General)]
        [PropertyOrder(201)]
        public double SpecCountProp
        {
            get { return SpecCount; }
            set
            {
                // Goes through SpecCount, so negative input is dropped, but the title is rebuilt
                // either way.
                SpecCount = value;
                TitleNameEx();
            }
        }

        bool IStructureCompose.IsCanAddToObj
        {
            get
            {
                // The unit cannot take child objects in the structure tree, yet it can be removed
                // and moved up or down.
                return false;
            }
        }

        bool IStructureCompose.IsCanRemoveObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return true; }
        }

        private void TitleNameEx()
        {
            string name;
            // The record is reloaded only when nothing is cached or the cached record has lost its
            // parent.
            if (_dataObj == null || _dataObj.Parent == null)
            {
                // A non-positive id, including the default -1, means no device, so the title falls
                // back to the absent text.
                if (DbId <= 0)
                    _dataObj = null;
                else
                {
                    Type dataType = DbIdType;
                    if (dataType != null)
                        _dataObj = Net.DatabaseObjects.GetDataObject(dataType, DbId);
                }
            }

            if (_dataObj == null)
                name = LocalizationManager.Localize(CaeModelLocalizationDictionary.Absent);
            else
            {
                // The unit of measure comes from the record's underlying object when it provides
                // one; otherwise the localized piece-count text is used.
                IDbUnitOfMeasureProvider measureUnitProvider =
                    ((IItemObject)_dataObj).Object as IDbUnitOfMeasureProvider;
                string unitOfMeasure = measureUnitProvider?.MeasureUnits ??
                                       LocalizationManager.Localize(
                                           CadToolwareLocalizationDictionary.ComponentCount);

                // For example, record text Pump, count 2 and units m give "Pump (2 m)", with the
                // count formatted by DoubleParser.
                name = $"{_dataObj.Text} ({DoubleParser.ToString(SpecCount, null)} {unitOfMeasure})";
            }

            TitleName = name;

            // ReSharper disable once SuspiciousTypeConversion.Global
            if (ParentObject is AcadUtilitySet parent)
            {
                // A containing utility set recomputes its label from its units and saves itself,
                // so title changes persist through the parent.
                parent.RefreshUtilitiesLabel();
                parent.SaveMe();
            }
            // Grid rows read RectTitle, which returns TitleName, so this notification refreshes
            // the displayed text.
            NotifyPropertyChanged("RectTitle");
        }

        public override Enum Image
        {
            get
            {
                return Images.UtilityUnit;
            }
        }

        public override string ToString()
        {
            return TitleName;
        }

        /// <inheritdoc />
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // Each early exit returns this empty list: filtered out, no resolvable type, a
            // negative id, no record, or a record without an IDbObject.
            List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();
            if (!specFiltersInfo.ShowObject(this))
                return objects;

            Type type = DbIdType;
            if (type == null)
                return objects;

            // Only negative ids stop here; an id of 0 still goes on to the lookup.
            if (DbId < 0)
                return objects;

            IDataObject dataObject = Net.DatabaseObjects.GetDataObject(type, DbId);
            if (dataObject == null)
                return objects;

            IDbObject dbObject = ((IItemObject)dataObject).Object as IDbObject;
            if (dbObject == null)
                return objects;

            // A set record is expanded into its own report objects, and each of their counts is
            // multiplied by this unit's count. For example, two of a child in a set used three
            // times gives 6.
            if (dbObject is DbUtilitySet)
            {
                objects = ((DbUtilitySet)dbObject).GetChildReportObjects(specFiltersInfo);
                foreach (IDbSpecificationObject o in objects)
                    o.SpecCount *= SpecCount;

                return objects;
            }

            // A single device record is mapped to its schematic object type, and one fresh
            // instance carries this id and count into the report.
            type = CwPlatform.ResolveNotNull<IDbDataToObjectTypeDictionary>().ObjectType(dbObject);
            if (type != null)
            {
                IDbSpecificationObject obj = Net.ObjectFactory.CreateObjectInstance(type) as IDbSpecificationObject;
                if (obj != null)
                {
                    obj.DbId = DbId;
                    obj.SpecCount = SpecCount;
                    objects.Add(obj);
                }
            }

            return objects;
        }

        #region Impl. IRectPropertyItem

        public object RectPropertyObject
        {
            // The grid edits this unit itself.
            get { return this; }
        }

        public IList<IRectPropertyItem> RectChildren
        {
            // Each call returns a new empty list, so the unit shows no child rows.
            get { return new List<IRectPropertyItem>(); }
        }

        public Enum RectImage
        {
            get { return Images.UtilityUnit; }
        }

        public string RectTitle
        {
            get { return TitleName; }
        }

        public IImageSource ObjectImage
        {
            // Null until TitleNameEx has cached a record in _dataObj.
            get { return ((IPropertyGridImageProvider)_dataObj)?.PropertyGridImage; }
        }

        public bool IsPropPageOpened
        {
            get
            {
                return _isPropPageOpened;
            }
            set
            {
                _isPropPageOpened = value;
                NotifyPropertyChanged("IsPropPageOpened");
            }
        }

        public bool IsChildrenExpanded
        {
            get
            {
                return _isChildrenExpanded;
            }
            set
            {
                _isChildrenExpanded = value;
                NotifyPropertyChanged("IsChildrenExpanded");
            }
        }

        public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return;
        }

        public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return;
        }

        public bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return true;
        }

        public bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Provide AcadUtilityUnit menu button
    /// </summary>
    public class AcadUtilityUnitRectMenu : IRectPropertyGridMenuProvider
    {
        #region IRectPropertyGridMenuProvider Members
        /// <summary>
        /// Gets the tool strip items.
        /// </summary>
        /// <returns></returns>
        public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject)
        {
            List<RectPropertyGridButtonCommandItem> lst = new List<RectPropertyGridButtonCommandItem>();
            // A single Delete button that acts on the selected object.
            RectPropertyGridButtonCommandItem item = new RectPropertyGridButtonCommandItem(PlatformLocalizationDictionary.Delete, Prisarix.Platform.Images.Delete, selectedObject, true);
            item.Click += DelClick;
            lst.Add(item);
            return lst;
        }

        private void DelClick(object sender, RectPropertyGridButtonEventArg e)
        {
            // Only utility units are removed, and only while they still have a parent; otherwise
            // the click does nothing.
            if (e.SelectedObject is AcadUtilityUnit utility)
                utility.ParentObject?.RemoveChild(utility);
        }
        #endregion
    }

    public class AcadUtilUnitDbIdSelector : IObjectTypeSelector
    {
        /// <summary>
        /// Holds the unit whose DbIdType decides which record type the id picker lists.
        /// </summary>
        public AcadUtilUnitDbIdSelector(AcadUtilityUnit utilityUnit)
        {
            Guard.ThrowIf.Argument.IsNull(utilityUnit, nameof(utilityUnit));
            _utilityUnit = utilityUnit;
        }

        private readonly AcadUtilityUnit _utilityUnit;

        public Type SelectType()
        {
            // Read on every call, so a change to UtilityTypeId takes effect the next time the
            // picker asks.
            return _utilityUnit.DbIdType;
        }
    }
}
