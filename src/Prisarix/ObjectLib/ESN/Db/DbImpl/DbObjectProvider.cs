/*
 * Abstract tree and property-grid item that links to a database object by integer id and shows it
 * as a rectangle entry with an image and a title. Setting DbId looks the object up in DataSource
 * through the typed source keyed by GetGadgetType, stores it as DbObject, and listens weakly for
 * its Text changes. Every such change raises Text and RectTitle notices and asks the parent
 * DbElFiderKitItem to refresh its content name. Text resolves the data object lazily and caches it
 * until DbObject changes. Children can be reordered by drag and drop through index-based insert
 * and can-drop checks.
 */
using Prisarix.Controls.UI;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.CAE.Model.Localization;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    public abstract class DbObjectProvider : DbKitItem,
        IRectPropertyItem, ICwWeakEventListener,
        IDbObjectProvider
    {
        /// <summary>
        /// Cache filled by LoadDataObj and reset to null by the DbObject setter, so the next Text
        /// read looks the object up again.
        /// </summary>
        private IDataObject _dataObj;
        private IDbObject _dbObject;

        /// <summary>
        /// Открыт ли tab с параметрами в бенче
        /// </summary>
        private bool _isPropPageOpened;

        /// <summary>
        /// Признак раскрытия дочерних элементов
        /// </summary>
        private bool _isChildrenExpanded;

        /// <summary>
        /// Stored as a primitive and defaults to POWER; RectImage picks the icon from it.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        public ElFiderGadgetType FiderGadgetType { get; protected set; } = ElFiderGadgetType.POWER;

        public abstract Type DbIdType { get; }
        /// <summary>
        /// Key into DataSource.DataTypedSources, used by both the DbId setter and LoadDataObj, so
        /// both read from the same typed source.
        /// </summary>
        protected abstract Type GetGadgetType();
        /// <summary>
        /// RectTitle uses this to choose between the plain title and the "N x" form.
        /// </summary>
        public abstract int Count { get; set; }

        #region Context Menu Items

        /// <summary>
        /// Read-only items get an empty list; otherwise only copy and remove entries are offered.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var menuItems = new List<ContextMenuCommandItem>();
            if (isReadOnly)
            {
                return menuItems;
            }

            AddCopyMenuItem(false, menuItems, PlatformLocalizationDictionary.Копировать);
            AddRemoveMenuItem(false, menuItems, PlatformLocalizationDictionary.Удалить);

            return menuItems;
        }

        #endregion

        #region Организационные методы

        /// <summary>
        /// Shared refresh step for the DbId setter, the DbObject setter and ReceiveWeakEvent:
        /// raises the title notices, then updates the parent's content name.
        /// </summary>
        private void TitleNameEx()
        {
            InvokePropertyChanged(nameof(Text));
            InvokePropertyChanged(nameof(RectTitle));

            RefreshParentContentName();
        }

        private void RefreshParentContentName()
        {
            var parent = Parent as DbElFiderKitItem;
            parent?.RefreshContentName();
        }

        public override string Text
        {
            get
            {
                LoadDataObj();
                if (_dataObj == null)
                    return CaeModelLocalizationDictionary.Отсутствует.GetLocalizedString();
                return _dataObj.Text;
            }
        }

        /// <summary>
        /// After copying, the parent's content name is rebuilt so it reflects the new sibling.
        /// </summary>
        protected override void CopyMenuItemClick(MenuItemClickEventArgs eventArgs)
        {
            base.CopyMenuItemClick(eventArgs);
            RefreshParentContentName();
        }

        protected override void RemoveClick(MenuItemClickEventArgs eventArgs)
        {
            // Parent is read before base.RemoveClick so the former parent can still be refreshed
            // if removal detaches this item.
            var prnt = Parent as DbElFiderKitItem;
            base.RemoveClick(eventArgs);

            if (prnt == null)
            {
                return;
            }
            prnt.RefreshContentName();

        }

        /// <summary>
        /// The cached object is kept while it still has a Parent. A DbId of zero or less, which
        /// includes -1 when no DbObject is set, clears the cache.
        /// </summary>
        private void LoadDataObj()
        {
            if (_dataObj?.Parent != null)
            {
                return;
            }
            if (DbId <= 0)
            {
                _dataObj = null;
                return;
            }
            if (DbObject == null)
            {
                return;
            }
            _dataObj = DataSource.DataTypedSources[GetGadgetType()].GetDataObject(DbId);
        }

        #endregion

        #region Управляющие свойства

        [PropertyOrder(90)]
        [Property(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Общие,
            HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<FiderGadgets.FiderGadgetDbIdSelector>))]
        public int DbId
        {
            get
            {
                // Yields -1 when no object is linked, which LoadDataObj treats as "nothing to
                // load".
                return DbObject != null ? DbObject.DbId : -1;
            }
            set
            {
                // An id the typed source does not know, for example 0, yields null, so DbObject
                // becomes null and DbId then reads -1.
                var gadget = DataSource.DataTypedSources[GetGadgetType()].GetDataObject(value);
                if (gadget != null)
                {
                    DbObject = gadget.Object as IDbObject;
                }
                else
                {
                    DbObject = null;
                }

                TitleNameEx();
            }
        }

        #endregion

        #region Конструктивные свойства

        [SubProperty(IsReadOnly = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        public IDbObject DbObject
        {
            get
            {
                return _dbObject;
            }
            set
            {
                // Remove comes before Add so reassigning the same object does not register a
                // second Text listener; a Text change on it arrives in ReceiveWeakEvent.
                _dbObject = value;
                var source = _dbObject as INotifyPropertyChanged;
                if (source != null)
                {
                    CwPropertyChangedEventManager.RemoveListener(source, this, nameof(Text));
                    CwPropertyChangedEventManager.AddListener(source, this, nameof(Text));
                }
                // Drops the cached data object so Text reloads it for the new DbObject.
                _dataObj = null;
                TitleNameEx();
            }
        }

        /// <summary>
        /// Returns an empty string when DbObject is not a feeder gadget, otherwise its short name
        /// or, if that is empty, its default short name.
        /// </summary>
        public string GetContentName()
        {
            if (!(DbObject is IDbFiderGadget fiderGadget))
            {
                return string.Empty;
            }
            var shortName = fiderGadget.GetShortName();
            if (!string.IsNullOrEmpty(shortName))
            {
                return shortName;
            }
            return fiderGadget.GetDefaultShortName();
        }

        public virtual void Initialize()
        {
            // Resets the circuit type to POWER, the same value as the property default.
            FiderGadgetType = ElFiderGadgetType.POWER;
        }

        [PropertyOrder(201)]
        [Property(Text = ElsLocalizationDictionary.ТипЦепи, Category = PlatformLocalizationDictionary.Условия,
            ReadOnly = false)]
        public ElFiderGadgetType FiderGadgetTypePrp
        {
            get
            {
                return FiderGadgetType;
            }
            // Raises image notices as well as the title, because RectImage and Images depend on
            // the circuit type.
            set
            {
                FiderGadgetType = value;
                InvokePropertyChanged(nameof(RectImage));
                InvokePropertyChanged("Image");
                InvokePropertyChanged(nameof(Images));

                InvokePropertyChanged(nameof(RectTitle));
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Number of gadget units for the parent's phases. With no DbElFiderKitItem parent, or a
        /// one-phase parent, the result is 1. On a three-phase parent, 1P and 1PN give 3, 2P gives
        /// 2, and 3P, 3PN and 4P give 1; any other value falls through to 1.
        /// </summary>
        protected int CalculateCountByPhaseCount(ElPoleCountEnum dbPoleCount)
        {
            var fider = Parent as DbElFiderKitItem;
            if (fider == null)
            {
                return 1;
            }
            if (fider.PoleCount == PhaseCountEnum.ONE)
            {
                return 1;
            }
            if (fider.PoleCount == PhaseCountEnum.THREE)
            {
                switch (dbPoleCount)
                {
                    case ElPoleCountEnum.PC_1P:
                    case ElPoleCountEnum.PC_1PN:
                    {
                        return 3;
                    }
                    case ElPoleCountEnum.PC_2P:
                        return 2;
                    case ElPoleCountEnum.PC_3P:
                    case ElPoleCountEnum.PC_3PN:
                    case ElPoleCountEnum.PC_4P:
                        return 1;
                }
            }
            return 1;
        }

        #endregion

        #region IRectPropertyItem members

        public override IEnumerable<Enum> Images => new List<Enum> { RectImage };
        public object RectPropertyObject => this;
        public IList<IRectPropertyItem> RectChildren => GetChildren<IRectPropertyItem>();

        public Enum RectImage
        {
            get
            {
                // MEASURE and CONTROL get their own icons; every other value, including POWER,
                // shows the power device icon.
                switch (FiderGadgetType)
                {
                    case ElFiderGadgetType.MEASURE:
                        return ElectricaImages.MeasureDevice;
                    case ElFiderGadgetType.CONTROL:
                        return ElectricaImages.ControlDevice;
                    default:
                        return ElectricaImages.PowerDevice;
                }


            }
        }

        /// <summary>
        /// For a gadget with Count 1 the title is "name short chars"; with Count 3 it is "name 3 x
        /// short chars", with the short name in bold. A non-gadget object falls back to Text.
        /// </summary>
        public virtual string RectTitle =>

            DbObject is IDbFiderGadget dbFiderGadget
                ? (Count == 1) ? $"{dbFiderGadget.FiderGadgetName} {dbFiderGadget.GetShortName().MakeTextBold()}   {FiderGadgetCharacteristics}" : $"{dbFiderGadget.FiderGadgetName} {Count} x {dbFiderGadget.GetShortName().MakeTextBold()}   {FiderGadgetCharacteristics}"
                : Text;

        /// <summary>
        /// Empty by default; subclasses can append characteristics to the title.
        /// </summary>
        protected virtual string FiderGadgetCharacteristics => string.Empty;

        /// <summary>
        /// Null when DbObject does not supply a property-grid image.
        /// </summary>
        public IImageSource ObjectImage => (DbObject as IPropertyGridImageProvider)?.PropertyGridImage;

        public bool IsPropPageOpened
        {
            get
            {
                return _isPropPageOpened;
            }
            set
            {
                _isPropPageOpened = value;
                InvokePropertyChanged(nameof(IsPropPageOpened));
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
                InvokePropertyChanged(nameof(IsChildrenExpanded));
            }
        }

        /// <summary>
        /// Removing first shifts later items down. For [A,B,C,D], A(0) before C(2) removes A to
        /// give [B,C,D] and inserts at 1, giving [B,A,C,D]. D(3) before B(1) inserts at 1, giving
        /// [A,D,B,C].
        /// </summary>
        public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int dropIndex = Children.IndexOf(dropChild as IItem);
            int currentIndex = Children.IndexOf(currentChild as IItem);
            Children.RemoveAt(dropIndex);
            if (dropIndex > currentIndex)
            {
                Children.Insert(currentIndex, dropChild as IItem);

            }
            else
            {
                Children.Insert(currentIndex - 1, dropChild as IItem);

            }
            InvokePropertyChanged(nameof(RectChildren));
        }

        /// <summary>
        /// For [A,B,C,D], A(0) after C(2) gives [B,C,D] after removal, and inserting at the
        /// original index 2 gives [B,C,A,D], because C has moved down to 1. D(3) after A(0) inserts
        /// at 1, giving [A,D,B,C].
        /// </summary>
        public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int dropIndex = Children.IndexOf(dropChild as IItem);
            int currentIndex = Children.IndexOf(currentChild as IItem);
            Children.RemoveAt(dropIndex);
            if (dropIndex > currentIndex)
            {
                Children.Insert(currentIndex + 1, dropChild as IItem);
            }
            else
            {
                Children.Insert(currentIndex, dropChild as IItem);
            }
            InvokePropertyChanged(nameof(RectChildren));
        }

        /// <summary>
        /// Refuses dropping an item on itself or on the item right after it (drop 1, current 2),
        /// since either leaves the order unchanged.
        /// </summary>
        public bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int dropIndex = Children.IndexOf(dropChild as IItem);
            int currentIndex = Children.IndexOf(currentChild as IItem);
            if (dropIndex != currentIndex && currentIndex - dropIndex != 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Refuses dropping an item on itself or on the item right before it (drop 3, current 2),
        /// since the drop is already in that place.
        /// </summary>
        public bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int dropIndex = Children.IndexOf(dropChild as IItem);
            int currentIndex = Children.IndexOf(currentChild as IItem);
            if (dropIndex != currentIndex && dropIndex - currentIndex != 1)
            {
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Reached when the watched DbObject raises a Text change; the title is refreshed and true
        /// reports the event as handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            TitleNameEx();
            return true;
        }
    }
}
