/*
 * Abstract base for items whose parent object is an ElFider: each item links to a database record
 * through DbId, shows as a node in the rectangle property grid and contributes to specification
 * reports. Setting DbIdPrp or FiderGadgetTypePrp raises change notifications for the image and
 * title that depend on the record. It then assigns the parent fider's GroupNumber to itself, so
 * that setter runs again. Child objects in ContentList can be reordered by drag and drop, and any
 * change to that list notifies RectChildren. GetChildrens flattens the children for the bill of
 * materials and applies marker filters. Subclasses supply SpecCount and can extend Initialize,
 * CopyFromDb, FiderGadgetCharacteristics and FiderGadgetCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Controls.UI;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using BoM = Prisarix.CAE.Model.BoM;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
    [RectPropertyGridMenuProvider(typeof(ElFiderGadgetRectMenu))]
    public abstract class ElFiderGadget : AcadData, IStructureCompose, IRectPropertyItem, BoM.IDbSpecificationObject, IDbIdProvider
    {
        public const int Version = 6;

        protected ElFiderGadget(IAcadNet net) : base(net)
        {
            // Every add, remove or move in ContentList, including the reorders below, raises a
            // RectChildren change so the grid rebuilds the child nodes.
            ContentList.CollectionChanged += (sender, e) =>
            {
                NotifyPropertyChanged(nameof(RectChildren));
            };
            IsRenamingContent = false;
        }

        /// <summary>
        /// Null when there is no parent or the parent is not an ElFider; the code below checks for
        /// null before using it, except CalculateCountByPhaseCount.
        /// </summary>
        public ElFider Fider => ParentObject as ElFider;

        [UgoProperty]
        public int DbId { get; set; }

        /// <summary>
        /// Hands the stored DbId to the AcadData base.
        /// </summary>
        protected override int GetDbId()
        {
            return DbId;
        }

        [PropertyOrder(100)]
        [Property(Text = PlatformLocalizationDictionary.CwDb, Category = PlatformLocalizationDictionary.CwPropertyCategory_General, HasResetMenuItem = true, ReadOnly = false)]
        [PropPageButton(Text = PlatformLocalizationDictionary.CwDb, Icon = Images.iconBrowseSmall, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<FiderGadgetDbIdPrpSelector>))]
        public int DbIdPrp
        {
            get { return DbId; }
            // The image, title, tree text and icon all depend on the linked record, so each is
            // re-announced after the id changes.
            set
            {
                DbId = value;

                NotifyPropertyChanged(nameof(RectImage));
                NotifyPropertyChanged(nameof(ObjectImage));
                NotifyPropertyChanged(nameof(RectTitle));
                NotifyPropertyChanged(nameof(TreeText));
                NotifyPropertyChanged(nameof(Image));

                // TitleName is only refreshed when the new id resolves to a record; otherwise it
                // keeps its previous value.
                if (Db != null)
                    TitleName = Db.DbName;

                if (Fider == null)
                    return;

                // Assigning the current value back runs the fider's GroupNumber setter again, so
                // any side effects of that setter pick up this change.
                Fider.GroupNumber = Fider.GroupNumber;
            }
        }

        /// <summary>
        /// Runtime type of the empty reference object; the gadget menu uses it to choose the active
        /// data source and the record type for selection.
        /// </summary>
        public Type DbIdPrpType => EmptyDbRef().GetType();

        [UgoProperty] public ElFiderGadgetType FiderGadgetType { get; set; }

        [PropertyOrder(201)]
        [Property(Text = ElsLocalizationDictionary.Utility, Category = PlatformLocalizationDictionary.CwPropertyCategory_Db, ReadOnly = false)]
        public ElFiderGadgetType FiderGadgetTypePrp
        {
            get { return FiderGadgetType; }
            // Unlike DbIdPrp, this setter re-announces only the rect image and title and leaves
            // TitleName untouched.
            set
            {
                FiderGadgetType = value;

                NotifyPropertyChanged(nameof(RectImage));
                NotifyPropertyChanged(nameof(RectTitle));

                if (Fider != null)
                    Fider.GroupNumber = Fider.GroupNumber;
            }
        }
        
        [UgoProperty]
        [PropertyOrder(300)]
        [Property(Text = PlatformLocalizationDictionary.CwIsSpec, Category = PlatformLocalizationDictionary.CwPropertyCategory_Specification)]
        public bool IsSpec { get; set; } = true;

        public virtual void Initialize()
        {
        }

        #region IRectPropertyItem

        /// <summary>
        /// The grid may remove and move a gadget node but may not add objects to it.
        /// </summary>
        public bool IsCanAddToObj => false;

        public bool IsCanRemoveObj => true;

        public bool IsCanUpObj => true;

        public bool IsCanDownObj => true;

        public object RectPropertyObject => this;

        public IList<IRectPropertyItem> RectChildren => GetChildren<IRectPropertyItem, AcadUtilityUnit>();

        public Enum RectImage
        {
            get
            {
                // Only Milestone, NP and Disconnector have dedicated icons; every other type falls
                // back to Image.
                switch (FiderGadgetType)
                {
                    case ElFiderGadgetType.Milestone:
                        return ElectricaImages.Milestone;
                    case ElFiderGadgetType.NP:
                        return ElectricaImages.NP;
                    case ElFiderGadgetType.Disconnector:
                        return ElectricaImages.Disconnector;
                    default:
                        return Image;
                }
            }
        }

        public string RectTitle
        {
            get
            {
                // Without an IDbFiderGadget record, the title is just the gadget name, which is
                // empty in that case.
                if (!(Db is IDbFiderGadget gadget)) 
                    return FiderGadgetName;

                string deviceString = gadget.GetShortName();

                deviceString = TextFormater.MakeTextBold(deviceString);

                // The quantity is shown only above one. For example, SpecCount 2 gives "Name 2 x
                // Dev   Char", while SpecCount 1 uses the second format, which skips placeholder
                // {1} and gives "Name Dev   Char". In both cases Dev is made bold and three spaces
                // come before the characteristics.
                var format = SpecCount > 1 ? "{0} {1} x {2}   {3}" : "{0} {2}   {3}";

                var result = string.Format(format, FiderGadgetName, SpecCount.ToInvariantString(), deviceString,
                    FiderGadgetCharacteristics);

                return result;
            }
        }

        /// <summary>
        /// Empty when there is no record or the record is not an IDbFiderGadget.
        /// </summary>
        protected string FiderGadgetName => (Db as IDbFiderGadget)?.FiderGadgetName ?? string.Empty;

        #endregion

        /// <summary>
        /// The base copies only the gadget type from the record; overrides add their own fields.
        /// </summary>
        public virtual void CopyFromDb(DbObjectProvider dbFiderGadget)
        {
            FiderGadgetType = dbFiderGadget.FiderGadgetType;
        }

        /// <summary>
        /// Null when the record is missing or does not provide a property-grid image.
        /// </summary>
        public IImageSource ObjectImage => (Db as IPropertyGridImageProvider)?.PropertyGridImage;

        private bool _isPropPageOpened;

        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsPropPageOpened
        {
            get => _isPropPageOpened;
            set
            {
                _isPropPageOpened = value;
                NotifyPropertyChanged(nameof(IsPropPageOpened));
            }
        }

        private bool _isChildrenExpanded;

        public bool IsChildrenExpanded
        {
            get => _isChildrenExpanded;
            set
            {
                _isChildrenExpanded = value;
                NotifyPropertyChanged(nameof(IsChildrenExpanded));
            }
        }

        /// <summary>
        /// Both items are expected in ContentList. Removing the dragged item shifts later items
        /// left by one, so the target index is reduced when the dragged item came first. For
        /// [A,B,C,D], dropping A before C removes A, leaving C at 1, and inserts at 2-1=1 to give
        /// [B,A,C,D]. Dropping D before B inserts at 1 to give [A,D,B,C].
        /// </summary>
        public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int dropIndex = ContentList.IndexOf(dropChild as IAcadObject);
            int currentIndex = ContentList.IndexOf(currentChild as IAcadObject);
            ContentList.RemoveAt(dropIndex);
            if (dropIndex > currentIndex)
                ContentList.Insert(currentIndex, dropChild as IAcadObject);
            else
                ContentList.Insert(currentIndex - 1, dropChild as IAcadObject);
        }

        /// <summary>
        /// Mirror of InsertChildBefore. For [A,B,C,D], dropping A after C removes A, and inserting
        /// at the old C index 2 gives [B,C,A,D]. Dropping D after A inserts at 0+1 to give
        /// [A,D,B,C].
        /// </summary>
        public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int dropIndex = ContentList.IndexOf(dropChild as IAcadObject);
            int currentIndex = ContentList.IndexOf(currentChild as IAcadObject);
            ContentList.RemoveAt(dropIndex);
            if (dropIndex > currentIndex)
                ContentList.Insert(currentIndex + 1, dropChild as IAcadObject);
            else
                ContentList.Insert(currentIndex, dropChild as IAcadObject);
        }

        /// <summary>
        /// Refuses a drop onto itself and a drop of the item directly before the target, since
        /// neither would change the order. For example, A at 0 cannot be dropped before B at 1.
        /// </summary>
        public bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int dropIndex = ContentList.IndexOf(dropChild as IAcadObject);
            int currentIndex = ContentList.IndexOf(currentChild as IAcadObject);
            if (dropIndex != currentIndex && currentIndex - dropIndex != 1)
                return true;
            return false;

        }

        /// <summary>
        /// Refuses a drop onto itself and a drop of the item directly after the target. For
        /// example, B at 1 cannot be dropped after A at 0.
        /// </summary>
        public bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int dropIndex = ContentList.IndexOf(dropChild as IAcadObject);
            int currentIndex = ContentList.IndexOf(currentChild as IAcadObject);
            if (dropIndex != currentIndex && dropIndex - currentIndex != 1)
                return true;
            return false;
        }

        /// <summary>
        /// Trailing part of RectTitle; empty unless a subclass overrides it.
        /// </summary>
        protected virtual string FiderGadgetCharacteristics => string.Empty;

        public virtual string FiderGadgetCode => string.Empty;

        /// <summary>
        /// Lets other code refresh the title after a value it reads, such as SpecCount or the
        /// characteristics, has changed.
        /// </summary>
        internal void UpdateRectTitle()
        {
            NotifyPropertyChanged(nameof(RectTitle));
        }

        #region IDbSpecificationObject Members

        /// <summary>
        /// Builds a flat list in walk order: each child, then that child's own report objects. A
        /// markable child first inherits this gadget's markers if it has none, and is then tested
        /// against the filters. A filtered-out child is skipped together with its report objects,
        /// while non-markable children are always included.
        /// </summary>
        public List<BoM.IDbSpecificationObject> GetChildrens(IMarkersFiltersInfo specFiltersInfo)
        {
            var allChildren = GetChildren<BoM.IDbSpecificationObject>();

            var childrens = new List<BoM.IDbSpecificationObject>();
            foreach (BoM.IDbSpecificationObject child in allChildren)
            {
                if (child is IMarkableObject markableObject)
                {
                    markableObject.CopyMarkersFromObjectIfEmpty(this);
                    if (!specFiltersInfo.ShowObject(markableObject)) continue;
                }

                childrens.Add(child);
                childrens.AddRange(child.GetChildReportObjects(specFiltersInfo));
            }

            return childrens;
        }

        #endregion

        /// <summary>
        /// When reached through the interface, a gadget adds no nested report objects; its children
        /// are gathered by GetChildrens instead.
        /// </summary>
        List<BoM.IDbSpecificationObject> BoM.IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<BoM.IDbSpecificationObject>();
        }

        /// <summary>
        /// A single-phase fider always gives 1. A three-phase fider gives 3 for AllPole or TwoPole,
        /// 2 for OnePole, and 1 for ZeroPole and the two PPE values. Any other phase count or pole
        /// value falls through to 1. Fider must be set, because it is dereferenced without a check.
        /// </summary>
        protected double CalculateCountByPhaseCount(ElPoleCountEnum dbPoleCount)
        {
            if (Fider.PhaseCount == DbFider.PhaseCountEnum.ONE)
                return 1;
            if (Fider.PhaseCount == DbFider.PhaseCountEnum.THREE)
            {
                switch (dbPoleCount)
                {
                    case ElPoleCountEnum.AllPole:
                    case ElPoleCountEnum.TwoPole:
                    {
                        return 3;
                    }
                    case ElPoleCountEnum.OnePole:
                    {
                        return 2;
                    }
                    case ElPoleCountEnum.ZeroPole:
                    case ElPoleCountEnum.PpePole1:
                    case ElPoleCountEnum.PpePole2:
                    {
                        return 1;
                    }
                }
            }
            return 1;
        }

        /// <summary>
        /// Quantity used in RectTitle; values above 1 appear as "N x".
        /// </summary>
        public abstract double SpecCount { get; set; }
    }
}
