/*
 * Wraps a DbOpsBox record as a box device whose ports are the outputs of its slot-socket hub
 * children. Attribute changes are passed on to those hubs. A context-menu command adds a
 * cable-union child. The mount system chosen in the grid is stored only as a record id, and
 * setting it also sets the canal type from the kind of system chosen. The box count is clamped on
 * read and copied into SpecCount on write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbObjects;
using Prisarix.OPS.Impl.Devices.BoxStuff;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using System.ComponentModel;
using IContainer = Prisarix.Platform.Platform.IContainer;
using Images = Prisarix.Platform.Images;
using ObjectLibOpsLocalization = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using PlatformLocalization = Prisarix.PlatformLocalizationDictionary;
using WireCommonLocalization = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    /// <summary>Box.</summary>
    [DbMapType(typeof(DbOpsBox))]
    [UgoType(5062, Version = Version, Text = ObjectLibOpsLocalization.BoxName)]
    public sealed class OpsStarBoxData : OpsDeviceData, IOpsStarBox
    {
        /// <summary>
        /// The record typed as IOpsDevice declares it; the Db of this class hides the inherited ones, so the
        /// interface member is implemented explicitly.
        /// </summary>
        global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice global::Prisarix.OPS.Interfaces.OpsDeviceShells.IOpsDevice.Db => Db as global::Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;

        /// <summary>Версия.</summary>
        public const int Version = 20;

        /// <summary>
        /// -1 marks "no mount system"; the null branch of MountSystemPrp's setter writes the same
        /// value.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        public int CanalMountSystemId { get; set; } = -1;
        /// <summary>
        /// Starts at 1, the same value the BoxCount getter substitutes for zero or negative counts.
        /// </summary>
        private int _boxCount = 1;
        
        public OpsStarBoxData(IAcadNet net, IContainer container)
            : base(net, container)
        { }

        /// <summary>
        /// Resolves the platform container and chains to the two-argument constructor.
        /// </summary>
        public OpsStarBoxData(IAcadNet net)
          : this(net, CwPlatform.ResolveNotNull<IContainer>())
        { }

        public override object SelectUgoOpsDeviceData()
        {
            // The symbol name is looked up by the shape type OpsStarBox.
            return this.GetUgoName(typeof(OpsStarBox));
        }

        /// <summary>Db-элемент.</summary>
        public DbOpsBox? Db => this.DbRef as DbOpsBox;

        /// <summary>
        /// Supplies this type's empty record, matching the type that Db casts to.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsBox.EmptyObjRef;
        }

        public override List<IPort> PortList
        {
            // A new list is built on every read by flattening each hub's outputs and keeping those
            // that are IPort; for example, hubs with 3 and 2 outputs give 5 ports.
            get { return GetChildren<IOpsStarBoxSlotSocketHub>().SelectMany(h => h.GetChildren<IOpsStarBoxSlotSocketHubOut>()).OfType<IPort>().ToList(); }
        }

        protected override void DeviceAttributesChanged()
        {
            // The notification goes to each hub child; this override does not call the base
            // implementation.
            GetChildren<IOpsStarBoxSlotSocketHub>().ForEach(hub => hub.DeviceAttributesChanged());
        }

        /// <summary>Возведон ли объект как норматив.</summary>
        public override bool IsDictate => false;

        public List<ContextMenuCommandItem> GetMenuItems()
        {
            // A fresh list holding a single command is built on each call.
            var items = new List<ContextMenuCommandItem>();

            // The command id "_addCableUnion" is bound to OnAddCableUnion, which runs when the
            // item is clicked.
            ContextMenuCommandItem contextMenuCommandItem = new ContextMenuCommandItem("_addCableUnion",
                ObjectLibOpsLocalization.AddCableUnion, this.OnAddCableUnion)
            {
                DisplayStyle = ItemDisplayStyle.ImageAndText,
                ToolTip = ObjectLibOpsLocalization.AddCableUnion.GetLocalizedString(),
                Image = Images.UgoDevInsert1
            };
            items.Add(contextMenuCommandItem);

            return items;
        }

        private void OnAddCableUnion(MenuItemClickEventArgs eventargs)
        {
            // The cable union is created through the net's object factory with AcId.paperId and
            // then attached as a child of this box.
            var cableUnion = Net.ObjectFactory.CreateDo<CableUnion.OpsCableUnion>(AcId.paperId);
            AddChild(cableUnion);
        }
        
        /// <summary>Монтажная система канала.</summary>
        public DbCanalMountSystem? MountSystem => this.MountSystemPrp;

        /// <summary>Монтажная система канала.</summary>
        [PropertyOrder(800)]
        [Property(Text = WireCommonLocalization.MountSystem, Category = PlatformLocalization.Display, EditorType = typeof(DbEditorT<DbCanalMountSystem>), HasResetMenuItem = true)]
        public DbCanalMountSystem? MountSystemPrp
        {
            // The record is read back from the stored id; null when none is chosen or the id is
            // not in the catalogue.
            get => Net.DatabaseObjects.GetDataObject(typeof(DbCanalMountSystem), CanalMountSystemId)?.Object as DbCanalMountSystem;
            set
            {
                // Clearing the system resets both the id and the canal type, and the early return
                // keeps null away from GetCanalType.
                if (value == null)
                {
                    this.CanalMountSystemId = -1;
                    this.CanalType = ScsCanalTypeEnum.Undefined;
                    return;
                }

                // The id is stored, so the getter reads the record back from the catalogue rather
                // than keeping this instance.
                this.CanalMountSystemId = value.DbId;
                CanalType = GetCanalType(value);
            }
        }
        
        /// <summary>
        /// Maps the system's record class to a canal type: cable-channel systems to CableTray, tube
        /// systems to Tube, GC systems to Troba; any other class gives Undefined.
        /// </summary>
        private ScsCanalTypeEnum GetCanalType(DbCanalMountSystem value)
        {
            if (value is DbCcMountSystem)
            {
                return ScsCanalTypeEnum.CableTray;
            }

            if (value is DbTbMountSystem)
            {
                return ScsCanalTypeEnum.Tube;
            }

            if (value is DbGcMountSystem)
            {
                return ScsCanalTypeEnum.Troba;
            }
            
            return ScsCanalTypeEnum.Undefined;
        }

        #region Категории

        /// <summary>Тип канала.</summary>
        [UgoProperty]
        public ScsCanalTypeEnum CanalType { get; set; }

        /// <summary>Кол-во монтажных коробок.</summary>
        [PropertyOrder(801)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalization.BoxCount, Category = PlatformLocalization.Display)]
        public int BoxCount
        {
            // Zero or negative stored counts read as 1; for example, a stored -3 is shown as 1.
            get => _boxCount <= 0 ? 1 : _boxCount;
            set
            {
                // Values above 100 are ignored, so the previous count and SpecCount stay
                // unchanged; values of 100 or less, including zero and negatives, are stored.
                if (value > 100) return;
                _boxCount = value;
                // SpecCount takes the clamped getter value, not the raw input: setting 0 stores 0
                // but makes SpecCount 1.
                SpecCount = BoxCount;
            }
        }

        /// <summary>Возвращает иконку прибора.</summary>
        public override Enum Image => OpsImages.OpsImages.ShortCircuit_Protection_Device;

        /// <summary>Db-элемент.</summary>
        IDbObject IBusDevice.Db => base.Db;

        #endregion
    }
}
