/*
 * Links one tree item to a single database object and shows it as a counted entry in a tool kit.
 * UtilityObject can be set directly or through DbId. Either way, the cached data record is cleared
 * and the title is rebuilt through TitleNameChanged, which also refreshes the parent set's joined
 * label. When the target is a composite, its children are mirrored as ViewItem wrappers, and a
 * collection-changed subscription keeps them current. LoadDataObj fetches the data record lazily
 * and listens to its Text so that rect-grid titles update. GetChildReportObjects turns the link
 * into specification objects, multiplying counts through nested sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    /// <summary>Элемент набора инструмента</summary>
    [ItemSerializable]
    [RectPropertyGridMenuProvider(typeof(DbUtilityUnitRectMenu))]
    public class DbUtilityUnit : DbKitItem, IDbSpecificationObject, IDbIdProvider, IPropertyGridImageProvider, IRectPropertyItem, ICwWeakEventListener
    {
        /// <summary>
        /// Target of the link. Its setter manages the subscriptions, so assign through
        /// UtilityObject rather than through this field.
        /// </summary>
        private IDbObject _utilityObject;
        /// <summary>
        /// Defaults to 1. The setter rejects negative values, so this never goes below zero.
        /// </summary>
        private double _specCount = 1;
        /// <summary>
        /// Cached data record of the linked object. It is cleared when UtilityObject changes and
        /// fetched again by LoadDataObj when it is null or detached from its parent.
        /// </summary>
        protected IDataObject _dataObj;
        private bool _isPropPageOpened;
        private bool _isChildrenExpanded;

        /// <summary>
        /// Name of the source table, which DbIdType uses to find the CLR type. It is empty until a
        /// kit assigns it.
        /// </summary>
        [DatabaseSerializable]
        public string UtilityTypeId { get; set; } = string.Empty;

        public DbUtilityUnit() : base()
        {
            // A placeholder label, shown until the first title refresh replaces it.
            Text = LocalizationManager.Localize(PlatformLocalizationDictionary.l_New);
        }

        public override string Category => CaeModelLocalizationDictionary.l_DbUtilityUnit.GetLocalizedString();

        public override string Text
        {
            get
            {
                // Loads the record first so the title reflects the current link. With no record,
                // the text is the localized not-assigned label.
                LoadDataObj();

                string result;

                if (_dataObj is null)
                {
                    result = CaeModelLocalizationDictionary.l_NotAssigned.GetLocalizedString();
                }
                else
                {
                    result = GetTitleName(_dataObj);

                    // A linked object that reports a unit type gets that type as a prefix: type
                    // "T" and title "N" read "T N".
                    if (_dataObj?.Object is IDbUtilityUnitTypeProvider provider)
                    {
                        result = provider.UtilityUnitType + " " + result;
                    }
                }

                return result;
            }
        }

        protected internal override bool NeedLoadChildren => false;

        private void RefreshView()
        {
            // Only composite targets are mirrored. The children are cleared and wrapped again one
            // by one, so a rebuild never leaves duplicate wrappers.
            if (UtilityObject is IItemComposite composite)
            {
                Children.Clear();

                foreach (IItem child in composite.Children)
                {
                    Children.Add(ViewOf(child));
                }
            }
        }

        protected virtual ViewItem ViewOf(IItem child)
        {
            // Throws on a null child, so an event that carries no element fails here rather than
            // inside the wrapper.
            Guard.ThrowIf.Argument.IsNull(child, nameof(child));
            return new ViewItem(child);
        }

        public override bool AllowExpand => false;

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Releaton)]
        [Reflection.SubProperty(IsReadOnly = true)]
        public IDbObject UtilityObject
        {
            get => _utilityObject;
            set
            {
                // Runs while UtilityObject still returns the old target, so the handler is removed
                // from the old composite's collection. Without this, the old collection would keep
                // feeding changes into this unit.
                BeforeSetUtilityObject();

                _utilityObject = value;
                // Dropping the cache makes LoadDataObj fetch the new target's record during the
                // title refresh below.
                _dataObj = null;

                TitleNameChanged();
                RefreshView();

                // Subscribing to the new target keeps the wrappers in step with later changes to
                // its children.
                AfterSetUtilityObject();
            }
        }

        private void BeforeSetUtilityObject()
        {
            if (UtilityObject is IItemComposite composite)
            {
                composite.Children.CollectionChanged -= this.UtilityObjectChildrenChanged;
            }
        }

        private void AfterSetUtilityObject()
        {
            if (UtilityObject is IItemComposite composite)
            {
                composite.Children.CollectionChanged += this.UtilityObjectChildrenChanged;
            }
        }

        private void UtilityObjectChildrenChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            switch (e.Action)
            {
                // A single add appends a wrapper at the end.
                case ItemCollectionChangeAction.Add:
                    Children.Add(ViewOf(e.Element));
                    break;

                // A range add inserts one wrapper, for e.Element, at e.Index.
                case ItemCollectionChangeAction.AddRange:
                    Children.Insert(e.Index, ViewOf(e.Element));
                    break;

                // Removes the wrapper whose wrapped Child is the removed element.
                case ItemCollectionChangeAction.Remove:
                    Children.Remove(item => (item as ViewItem)?.Child == e.Element);
                    break;

                // Range removals and clears rebuild the whole view from the composite. Other
                // actions are ignored.
                case ItemCollectionChangeAction.RemoveRange:
                case ItemCollectionChangeAction.Clear:
                    RefreshView();
                    break;
            }
        }

        [Reflection.Property(Text = CaeModelLocalizationDictionary.l_DbId, Category = PlatformLocalizationDictionary.l_ProductAccounting, HasResetMenuItem = true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [Editor(typeof(Prisarix.Data.UI.DbIdEditorModal), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(Prisarix.Data.UI.DbIdConverterWithSelector<UtilityUnitDbIdSelector>))]
        [Reflection.PropertyOrder(200)]
        public int DbId
        {
            get
            {
                // The id comes from the linked object. A value of -1 means nothing is linked.
                if (UtilityObject != null)
                {
                    return UtilityObject.DbId;
                }
                else
                {
                    return -1;
                }
            }
            set
            {
                // Looks up the id in the table given by DbIdType. If no record is found, the
                // current link stays unchanged, but the title is still refreshed.
                IDataObject dataObj = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().GetDataObject(DbIdType, value);

                if (dataObj != null)
                {
                    UtilityObject = dataObj.Object as IDbObject;
                }

                TitleNameChanged();
            }
        }

        /// <summary>
        /// Opens a selection limited to DbIdType's table in this unit's data source. It returns the
        /// chosen record, or null when the selection returns false.
        /// </summary>
        public IDataObject DbIdDataObjectSelector()
        {
            if (!CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().TrySelectDbFromTables(new List<Type> { DbIdType }, null, DataSource, out IDataObject dataObj))
            {
                return null;
            }

            return dataObj;
        }

        public Type DbIdType
        {
            get
            {
                try
                {
                    // Resolves UtilityTypeId to the CLR type of that table. Any failure in the
                    // lookup yields null.
                    return DataSource.DataTypedSources[UtilityTypeId].DataType.Type;
                }
                catch (Exception)
                {
                    // Блок try..catch нужен, потому что, например, при загурзки класса для новой проектной позиции, UtilityTypeId может быть еще не заполнен, а DataType будет создан
                    return null;
                }
            }
        }

        /// <summary>Расчетное количество</summary>
        [Reflection.Property(Text = PlatformLocalizationDictionary.l_Field_SpecCount, Category = PlatformLocalizationDictionary.l_ProductAccounting)]
        [Reflection.PropertyOrder(201)]
        [DatabaseSerializable]
        public virtual double SpecCount
        {
            get => _specCount;
            set
            {
                // Negative counts are ignored and the old value is kept: setting -2 while the
                // count is 3 leaves 3. Zero is accepted.
                if (value < 0)
                {
                    return;
                }

                _specCount = value;

                // The count is part of the title, so the label is rebuilt on every accepted
                // change.
                TitleNameChanged();
            }
        }

        #region IDbSpecificationObject Members

        /// <summary>Дочерний объект спецификации</summary>
        public bool IsSpec
        {
            // Always true. The setter discards its value.
            get => true;
            set { }
        }

        #endregion

        protected void TitleNameChanged()
        {
            LoadDataObj();

            string title;

            if (_dataObj is null)
            {
                title = CaeModelLocalizationDictionary.l_NotAssigned.GetLocalizedString();
            }
            else
            {
                title = GetTitleName(_dataObj);
            }

            Text = title;

            // Keeps the owning set's UtilityString in step with this title.
            if (this.Parent is DbUtilitySet parent)
            {
                parent.RefreshUtilitiesLabel();
            }

            // Raises RectTitle so the rect property grid redraws the entry.
            InvokePropertyChanged("RectTitle");
        }

        /// <summary>Формирует наименование объекта для его отображения</summary>
        protected virtual string GetTitleName(IDataObject dataObject)
        {
            // The mask receives the record's Text first and the count second. The count is written
            // in the invariant culture, so 2.5 stays "2.5" whatever the UI culture is.
            return String.Format(CaeModelLocalizationDictionary.l_DbUtility_TitleMask.GetLocalizedString(), dataObject.Text, SpecCount.ToInvariantString());
        }

        #region Overrides

        protected void LoadDataObj()
        {
            // Fetches again only when there is no cached record or the cached one has no parent.
            // Otherwise the cached record is reused.
            if (_dataObj is null || _dataObj.Parent == null)
            {
                // DbId is -1 when nothing is linked, so this check also covers an empty link. Any
                // id of 0 or below clears the cache.
                if (DbId <= 0)
                {
                    _dataObj = null;
                    return;
                }

                if (UtilityObject != null)
                {
                    // The record comes from the linked object's own typed source, looked up by id.
                    // A missing source or record leaves the cache null.
                    _dataObj = UtilityObject.DataObject?.DataTypedSource?.GetDataObject(DbId);

                    if (_dataObj is not null)
                    {
                        // Removing the listener before adding it keeps a single Text listener on
                        // the record, even when the same record is loaded again.
                        CwPropertyChangedEventManager.RemoveListener(_dataObj, this, nameof(IItem.Text));
                        CwPropertyChangedEventManager.AddListener(_dataObj, this, nameof(IItem.Text));
                    }
                }
            }
        }

        /// <summary>
        /// The tree image is the same one chosen for the rect grid.
        /// </summary>
        public override IEnumerable<Enum> Images => new List<Enum> { RectImage };

        public override string ToString()
        {
            return Text;
        }

        #endregion

        #region ICwWeakEventListener members

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Every event received, whatever its source, only raises RectTitle again, and the
            // method returns true each time.
            InvokePropertyChanged(nameof(IRectPropertyItem.RectTitle));
            return true;
        }

        #endregion

        #region IDbSpecificationObject Members

        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();

            // A linked set expands through its own units, and this unit's count then multiplies
            // each result. For example, a count of 2 over a nested unit count of 3 gives 6.
            if (UtilityObject is DbUtilitySet set) // Набор инструмента
            {
                result = set.GetChildReportObjects(specFiltersInfo);

                // Берем и домножаем спецификационное количество каждого объекта на количество
                foreach (IDbSpecificationObject child in result)
                {
                    child.SpecCount *= SpecCount;
                }

                return result;
            }

            if (UtilityObject != null)
            {
                // Maps the linked database object to the specification type to create. If there is
                // no mapping, the list returned is empty.
                Type objType = CwPlatform.ResolveNotNull<IDbDataToObjectTypeDictionary>().ObjectType(UtilityObject);

                if (objType is null)
                {
                    return result;
                }

                // An unlinked unit has DbId -1 and contributes nothing.
                if (this.DbId < 0)
                {
                    return result;
                }

                // A new instance carries this unit's id and count. If the created object is not a
                // specification object, nothing is added.
                if (CwPlatform.ResolveNotNull<ITemporaryInstanceCreatorForSpecObjects>().CreateInstance(objType) is IDbSpecificationObject instance)
                {
                    instance.DbId = this.DbId;
                    instance.SpecCount = SpecCount;

                    result.Add(instance);
                }
            }

            return result;
        }

        #endregion

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> retItems = new List<ContextMenuCommandItem>();

            if (!isReadOnly)
            {
                // Offered only when the view is editable. The click asks for confirmation before
                // removing.
                ContextMenuCommandItem removeItem = new ContextMenuCommandItem("_removeItem", PlatformLocalizationDictionary.l_MainContextMenu_RemoveElement, Platform.Images.Delete);
                removeItem.ClickDelegate += RemoveItemClick;
                retItems.Add(removeItem);
            }

            return retItems;
        }

        private void RemoveItemClick(MenuItemClickEventArgs eventArgs)
        {
            // The question is formatted with the unit's current title.
            string question = string.Format(CaeModelLocalizationDictionary.l_NewTemplateWizard_FormatQuestion.GetLocalizedString(), Text);

            if (CwPlatform.ResolveNotNull<IMessageBox>().Show(question, StudioKitLocalizationDictionary.l_deleting.GetLocalizedString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == DialogResult.Yes)
            {
                // Only Yes removes the unit. A unit without a parent is left as it is.
                Parent?.Children.Remove(this);
            }
        }

        /// <summary>
        /// Collects every unit's entries under kit and scales them by count: a unit count of 2 with
        /// count 5 gives 10. A null kit gives an empty list. Without a count the kit is taken once.
        /// </summary>
        public static IEnumerable<IDbSpecificationObject> GetUtilities(DbKitItem kit, double count = 1)
        {
            List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();

            if (kit is null)
            {
                return result;
            }

            foreach (DbUtilityUnit unit in kit.GetChildren<DbUtilityUnit>())
            {
                // Each entry is an object built anew by the unit, so scaling it in place changes
                // only the returned objects.
                foreach (IDbSpecificationObject utilObject in unit.GetChildReportObjects(new EmptyMarkersFiltersInfo()))
                {
                    utilObject.SpecCount *= count;
                    result.Add(utilObject);
                }
            }

            return result;
        }

        #region IRectPropertyItem Members

        /// <summary>
        /// A new wrapper is created on each read.
        /// </summary>
        public object RectPropertyObject => new DbUtilityUnitRectControlWrapper(this);

        /// <summary>
        /// Always empty, so the rect grid shows no children under a unit.
        /// </summary>
        public IList<IRectPropertyItem> RectChildren => new List<IRectPropertyItem>();

        public Enum RectImage
        {
            get
            {
                /* Если задана картинка для привязанного объекта, то отобразим ее */
                if (this.UtilityObject is IDbImageProvider provider)
                    return provider.Image;

                // Without an image provider, a linked set shows the set icon. Anything else,
                // including no link at all, shows the unit icon.
                if (this.UtilityObject is DbUtilitySet)
                {
                    return Db.Images.UtilitySet;
                }
                else
                {
                    return Db.Images.UtilityUnit;
                }
            }
        }

        public string RectTitle => this.Text;

        /// <summary>
        /// Картинка, отображаемая в PropertyGrid 
        /// </summary>
        public IImageSource ObjectImage => PropertyGridImage;

        public bool IsPropPageOpened
        {
            get { return _isPropPageOpened; }
            // This setter, like the one for IsChildrenExpanded, raises its change notification on
            // every assignment, even when the value is unchanged.
            set
            {
                _isPropPageOpened = value;
                InvokePropertyChanged("IsPropPageOpened");
            }
        }

        public bool IsChildrenExpanded
        {
            get { return _isChildrenExpanded; }
            set
            {
                _isChildrenExpanded = value;
                InvokePropertyChanged("IsChildrenExpanded");
            }
        }

        #endregion

        #region IPropertyGridImageProvider
        /// <summary>
        /// Delegates to the linked object when it provides a grid image. Otherwise the value is
        /// null.
        /// </summary>
        public IImageSource PropertyGridImage => (this.UtilityObject as IPropertyGridImageProvider)?.PropertyGridImage;

        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        ///  Зажигание события PropertyGridImageChanged
        /// </summary>
        private void OnPropertyGridImageChanged()
        {
            this.PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region IRectPropertyItem Members

        /// <summary>
        /// The drop checks below always accept, but these insert handlers do nothing, so a drop
        /// changes no children.
        /// </summary>
        public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
        }

        public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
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
}
