/*
 * A box device that groups its slot-socket hubs and their hub outs. The box's ports are the hub
 * outs of every hub, read fresh from the child tree on each call. Attribute changes are passed
 * down to each hub. Choosing a mount system stores only its id and derives the canal type from the
 * record's class. A context menu adds cable-union children to the box.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Controls.UI;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Graphic;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.Devices.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Platform.Localization;
using IContainer = Prisarix.Platform.Platform.IContainer;
using OpsImages = Prisarix.OPS.OpsImages.OpsImages;
using Images = Prisarix.OPS.OpsImages.OpsImages;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    #region Справочник
    /// <summary>
    /// Объект оборудования: Контейнер
    /// </summary>
    [MainImplementedInterface(typeof(IOpsStarBox), DeviceCreateType.UgoDevice)]
    [UgoType(5061, Version = Version, Text = ObjectLibOpsLocalizationDictionary.OpsBoxCaption)]
    [DbMapType(typeof(DbOpsBox))]
    public sealed class OpsStarBox : OpsDevice, IOpsBox, IOpsStarBox
    #endregion

    {
        /// <summary>
        /// The record typed as IOpsDevice declares it; the Db of this class hides the inherited ones, so the
        /// interface member is implemented explicitly.
        /// </summary>
        global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsDevice.Db => Db as global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;

        #region Constants

        /// <summary>
        /// Passed to the UgoType attribute on the class.
        /// </summary>
        public const int Version = 20;
        /// <summary>
        /// -1 means no mount system is chosen. MountSystemPrp's setter writes this back when given
        /// null.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        public int CanalMountSystemId { get; set; } = -1;

        #endregion

        #region .ctor

        /// <summary>
        /// Resolves the platform container, then defers to the two-argument constructor.
        /// </summary>
        public OpsStarBox([NotNull] IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>()) { }

        public OpsStarBox([NotNull] IAcadNet net, IContainer container)
                : base(net, container) { }
        #endregion

        #region properties
        /// <summary>
        /// Null when DbRef holds a record of another type.
        /// </summary>
        public DbOpsBox Db
        {
            get { return DbRef as DbOpsBox; }
        }

        /// <summary>
        /// Gives the base the empty record of the box table in place of a generic one.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsBox.EmptyObjRef;
        }
        /// <summary>
        /// Builds a new list on each read: hubs in child order, and within each hub its outs in
        /// child order. A hub with no outs adds nothing.
        /// </summary>
        public override List<IPort> PortList =>
            GetChildren<IOpsStarBoxSlotSocketHub>()
            .SelectMany(h => h.GetChildren<IOpsStarBoxSlotSocketHubOut>())
            .OfType<IPort>()
            .ToList();

        /// <summary>
        /// Each hub is told separately, so hubs can refresh their own outs.
        /// </summary>
        protected override void DeviceAttributesChanged()
        {
            GetChildren<IOpsStarBoxSlotSocketHub>().ForEach(hub => hub.DeviceAttributesChanged());
        }

        /// <summary>
        /// Backing field for BoxCount. It can hold zero or negatives, which the getter reports as
        /// 1.
        /// </summary>
        private int _boxCount = 1;

        public override bool IsDictate => false;
        #endregion

        /// <summary>
        /// Returns a single command that adds a cable union.
        /// </summary>
        public List<ContextMenuCommandItem> GetMenuItems()
        {
            var menuItems = new List<ContextMenuCommandItem>();

            var menuItem = new ContextMenuCommandItem("_addCableUnion",
                ObjectLibOpsLocalizationDictionary.CableUnionCaption.GetLocalizedString(),
                OnAddCableUnion)
            {
                DisplayStyle = ItemDisplayStyle.ImageAndText,
                ToolTip = ObjectLibOpsLocalizationDictionary.CableUnionCaption.GetLocalizedString(),
                Image = Images.OpsCableUnion
            };
            menuItems.Add(menuItem);

            return menuItems;
        }

        /// <summary>
        /// The union is created on the same paper id as this box and attached as its child.
        /// </summary>
        private void OnAddCableUnion(MenuItemClickEventArgs eventargs)
        {
            var obj = Net.ObjectFactory.CreateDo<OpsCableUnion>(AcId.paperId);
            AddChild(obj);
        }

        #region Canal

        /// <summary>
        /// A read-only alias, so each read repeats the catalogue lookup in MountSystemPrp.
        /// </summary>
        public DbCanalMountSystem MountSystem => MountSystemPrp;

        [Property(Text = WireCommonLocalizationDictionary.MountSystemCaption, Category = PlatformLocalizationDictionary.General, EditorType = typeof(DbEditorT<DbCanalMountSystem>), HasResetMenuItem = true)]
        [PropertyOrder(800)]
        public DbCanalMountSystem MountSystemPrp
        {
            // The record is read back from the stored id; null when none is chosen or the id is
            // not in the catalogue.
            get => Net.DatabaseObjects.GetDataObject(typeof(DbCanalMountSystem), CanalMountSystemId)?.Object as DbCanalMountSystem;
            set
            {
                // Clearing the choice resets both the id and the canal type, so they never
                // disagree.
                if (value == null)
                {
                    CanalMountSystemId = -1;
                    CanalType = ScsCanalTypeEnum.Default;
                }
                else
                {
                    // Only the id is kept; the record itself is looked up again on every get.
                    CanalMountSystemId = value.DbId;
                    CanalType = GetCanalType(value);
                }
            }
        }

        /// <summary>
        /// Maps each known mount-system class to its canal type. Any other class falls back to
        /// Default.
        /// </summary>
        private ScsCanalTypeEnum GetCanalType(DbCanalMountSystem value)
        {
            if (value is DbCcMountSystem)
            {
                return ScsCanalTypeEnum.CC;
            }
            if (value is DbTbMountSystem)
            {
                return ScsCanalTypeEnum.BC;
            }
            if (value is DbGcMountSystem)
            {
                return ScsCanalTypeEnum.GC;
            }
            return ScsCanalTypeEnum.Default;
        }

        /// <summary>
        /// Set by MountSystemPrp's setter, but it can also be assigned directly.
        /// </summary>
        [UgoProperty]
        public ScsCanalTypeEnum CanalType { get; set; }

        #endregion

        [Property(Text = ObjectLibOpsLocalizationDictionary.BoxCountCaption, Category = PlatformLocalizationDictionary.General)]
        [PropertyOrder(801)]
        [UgoProperty]
        public int BoxCount
        {
            get
            {
                // Zero or negative stored counts read as 1. For example, setting 0 stores 0 but
                // reads back 1.
                if (_boxCount <= 0)
                {
                    return 1;
                }
                return _boxCount;
            }
            set
            {
                // Values above 100 are dropped silently and the previous count stays. There is no
                // lower bound here.
                if (value > 100)
                {
                    return;
                }
                _boxCount = value;
                // Reads through the getter, so SpecCount gets the clamped value. Setting -3 gives
                // SpecCount 1.
                SpecCount = BoxCount;
            }
        }


        public override System.Enum Image => OpsImages.OpsImages.OpsBox;

        /// <summary>
        /// Passes the label straight through to the base class's member.
        /// </summary>
        string IOpsDevice.ObjectLabel
        {
            get { return base.ObjectLabel; }
            set { base.ObjectLabel = value; }
        }

        /// <summary>
        /// Returns the base record, not the box-typed Db that this class declares.
        /// </summary>
        IDbObject IBusDevice.Db
        {
            get { return base.Db; }
        }
    }
}
