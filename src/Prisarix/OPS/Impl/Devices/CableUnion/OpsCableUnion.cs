/*
 * Models a cable assembly that sits under a parent device (ThisDevice) and points to a second
 * device through the OtherObject reference, using the cord type held in UsingCord. Its marking is
 * filled by auto-numbering only while IsDoMarking is set. The assembly keeps references to the
 * outs it unites. A Simple UnionType treats every out as supported. Other types accept only the
 * listed outs. The outs listed for manual grouping are built from the parent device's tree by
 * OpsCableUnionManualGrouping. Changing the other device or the cord recomputes the title.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Utils;
using Prisarix.Acad;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit.CheckableItem;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.OPS.Interfaces.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Impl.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices.CableUnion
{
    /// <summary>
    /// Кабельная сборка
    /// </summary>
    [UgoType(5066, Text = ObjectLibOpsLocalizationDictionary.CableUnionTabHeader, Version = Version)]
    public sealed class OpsCableUnion : AcadData, IOpsCableUnion
    {
        /// <summary> Версия </summary>
        public const int Version = 3;

        /// <summary>
        /// OtherObject is get-only, so this reference object lasts as long as the assembly and only
        /// its target changes. The cord starts as a fresh ScsCord on the same net.
        /// </summary>
        public OpsCableUnion(IAcadNet net)
            : base(net)
        {
            //создаем ссылку, конечного объекта кабеля/кабельной сборки
            OtherObject = new AcadObjectRef(this);
            UsingCord = new ScsCord(net);
        }

        #region Impl ICableUnion

        [PropertyOrder(99)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.MarkingText, Category = PlatformLocalizationDictionary.Property)]
        public string Marking { get; set; } = string.Empty;
        [UgoProperty(DefValue = true)]
        [Property(Text = PlatformLocalizationDictionary.AutoNumbering, Category = PlatformLocalizationDictionary.Property)]
        [PropertyOrder(100)]
        public bool IsDoMarking { get; set; } = true;
        [UgoProperty(PrpType = PropertyType.LinkList)]
        public List<AcadObjectRef> SupportOuts { get; } = new List<AcadObjectRef>();

        public int DbId { get; set; } = -1;

        /// <summary> Кол-во для спец. заказа</summary>
        public double SpecCount { get; set; } = 1;

        /// <summary> Участвует в спец. заказе </summary>
        public bool IsSpec { get; set; } = true;

        public string Comment { get; set; }

        /// <summary>
        /// Clears only auto-numbered markings, so a later TryAutoMarking can assign a new one. A
        /// manual marking (IsDoMarking false) is kept.
        /// </summary>
        public void ResetAutoMarkingName()
        {
            if (IsDoMarking)
                Marking = string.Empty;
        }
        /// <summary>
        /// Assigns and saves only when the marking is null or empty and auto-numbering is on. For
        /// example, Marking "" with autoMarking "K1" becomes "K1" and is saved, while Marking "X"
        /// stays "X" and nothing is saved.
        /// </summary>
        public void TryAutoMarking(string autoMarking)
        {
            if (string.IsNullOrEmpty(Marking))
            {
                if (IsDoMarking)
                {
                    Marking = autoMarking;
                    SaveMe();
                }
            }
        }
        public string AutoMarkingName => Marking;

        /// <summary>
        /// A missing device gives empty brackets through the null-conditional, but UsingCord and
        /// its Db are read without checks and must be set.
        /// </summary>
        public override string TitleName => $"Кабель: [{ThisDevice?.Marking}] - [{OtherDevice?.Marking}] {UsingCord.Db.ShortName}";

        public IOpsDevice ThisDevice => GetParent<IOpsDevice>() as IOpsDevice;

        public IOpsDevice OtherDevice => OtherObject.RefObject as IOpsDevice;

        [UgoProperty(PrpType = PropertyType.Link)]
        public AcadObjectRef OtherObject { get; }

        [PropertyOrder(125)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CableOtherDevice, Category = PlatformLocalizationDictionary.Property)]
        [TypeConverter(typeof(CableUnionObjectsValuesConverter))]
        public IOpsDevice OtherDevicePrp
        {
            get => OtherObject.RefObject as IOpsDevice;
            set
            {
                // The reference object is kept and retargeted, then the title is refreshed to show
                // the new device.
                OtherObject.RefObject = value;
                UpdateTitle();
            }
        }

        private ScsCord _usingCord;
        [UgoProperty]
        [PropertyOrder(130)]
        [Property(Text = WireCommonLocalizationDictionary.SCSTypePropertyName, Category = PlatformLocalizationDictionary.Property)]
        [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ScsCord UsingCord
        {
            get => _usingCord;
            set
            {
                _usingCord = value;
                UpdateTitle();
            }
        }

        public double Length { get; set; }

        [UgoProperty]
        [PropertyOrder(150)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CableUnionType, Category = PlatformLocalizationDictionary.Property)]
        public CableUnionGroupType UnionType { get; set; }

        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(OpsCableUnionManualFilter))]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CableUnionLinked,
            Category = PlatformLocalizationDictionary.Property, EditorType = typeof(FlagedEnumEditor))]
        public List<ICheckableItem> MarkersFilters
        {
            // A new list is built on each read, with every candidate out checked when it is in
            // UnitedOuts. Changes made to the returned list are not stored here.
            get
            {
                var builder = new OpsCableUnionManualGrouping(this);
                return builder.GetOutWrappers();
            }
            set
            {
                return;
            }
        }

        /// <summary>
        /// Resolves the stored references and drops null or dead targets into a new list.
        /// SupportOuts itself may still hold references to dead objects.
        /// </summary>
        public IReadOnlyList<IAcadObject> UnitedOuts => SupportOuts.Select(refOut => refOut.RefObject)
            .Where(unitedOut => unitedOut?.IsObjectAlive == true).ToList();

        public void AddOutToUnion(IAcadObject outToUnite)
        {
            // The duplicate check uses live targets, so adding an out that is already united does
            // nothing.
            if (UnitedOuts.Contains(outToUnite))
                return;
            var refOut = new AcadObjectRef(this) { RefObject = outToUnite };
            SupportOuts.Add(refOut);
        }

        public void RemoveOutFromUnion(IAcadObject unitedOut)
        {
            // Matches by reference and removes only the first matching entry.
            var outToRemove = SupportOuts.FirstOrDefault(x => x.RefObject == unitedOut);
            if (outToRemove != null)
                SupportOuts.Remove(outToRemove);
        }

        public bool IsSupportOut(IAcadObject cableOutOrIn)
        {
            // A Simple union supports every out whatever SupportOuts holds. Other types check the
            // stored references directly, without the liveness filter that UnitedOuts applies.
            if (UnionType == CableUnionGroupType.Simple)
                return true;
            return SupportOuts.FirstOrDefault(x => x.RefObject == cableOutOrIn) != null;
        }
        #endregion

        private void UpdateTitle()
        {
            // Reassigns the computed title through the base setter. This is skipped while
            // serialization is in progress, so loading an object does not trigger it.
            if (!SerializationInProgress)
                TitleName = TitleName;
        }

        #region IStructureCompose
        /// <summary>
        /// In the structure tree this object can be removed but cannot take children or be moved up
        /// or down.
        /// </summary>
        public bool IsCanAddToObj => false;

        public bool IsCanRemoveObj => true;

        public bool IsCanUpObj => false;

        public bool IsCanDownObj => false;
        #endregion
        public override System.Enum Image => OpsImages.OpsImages.CableUnion;

        #region IDbSpecificationObject

        /// <summary>
        /// The assembly contributes no child report objects, whatever filters are passed.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) => new List<IDbSpecificationObject>();

        #endregion
    }
}
