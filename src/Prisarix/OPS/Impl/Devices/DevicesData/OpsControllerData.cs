/*
 * Presents a controller device as a panel that sits in slots, backed by a DbOpsController record
 * reached through DbRef. Catalog values are read from that record on each access: currents,
 * K12/K24 coefficients, battery count, slot size, drawing blocks and PoE data. Per-instance
 * settings live on the object itself: device number, slot socket mask, battery choice, panel index
 * and slot number. When the parent is an ScsShellDistr, setting SlotNumber takes the panel out of
 * the parent's content list, stores the new number, reinserts it, rebuilds the title and saves.
 * Some getters fall back to defaults when no record is attached, while others read Db directly.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using JetBrains.Annotations;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Model.Markable;
using Prisarix.Common;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Impl.Devices.StructureSync;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Db;
using Prisarix.CAE.Localization;
using Prisarix.Common.Guard;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Electrica;
using Prisarix.OPS.Impl.Devices.DevicesData.PropertyVisible;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Common.Extensions;
using Prisarix.CAE.Model;
using Prisarix.Platform.PlatformIfaces;
using System.ComponentModel;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.OPS.Impl.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    /// <summary>
    /// Maps the class to DbOpsController records and registers its UGO type with version 9, the
    /// same number as the Version constant below.
    /// </summary>
    [Prisarix.Acad.UgoType(5059, Version = 9, Text = ObjectLibOpsLocalizationDictionary.ModuleNetControlPanel)]
    [DbMapType(typeof(DbOpsController))]
    public sealed class OpsControllerData : OpsSynchronizedDeviceData,
        IOpsController,
        IBatteryCompartment,
        IMasterDeviceNumberProvider,
        IOpsSchemaObject,
        ICurrentProvider,
        IScsPanel,
        IOpsPoeSupportDevice,
        IOpsSlotSocketMarkableDevice,
        IBuildingModelObjectProvider
    {
        /// <summary>
        /// Backing store for SlotSocketsMask; a null or empty value makes the getter return a
        /// localized default pattern instead.
        /// </summary>
        private string _slotSocketsMask;
        /// <summary>
        /// Backing store shared by PanelIndex and its property-grid wrapper PanelIndexPrp.
        /// </summary>
        private int _panelIndex;

        public const int Version = 9;

        /// <summary>
        /// Defaults to true both through the UgoProperty DefValue and the initializer.
        /// </summary>
        [UgoProperty(DefValue = true)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IsFireControllerProperty, Category = PlatformLocalizationDictionary.Category3)]
        [PropertyOrder(221)]
        public bool IsFireProtectSystem { get; set; } = true;

        public OpsControllerData(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Hides the base Db with a typed view; the as-cast yields null when DbRef is not a
        /// DbOpsController, and several members below use the result without a null check.
        /// </summary>
        public new DbOpsController Db { get { return DbRef as DbOpsController; } }

        /// <summary>
        /// Supplies the empty object reference of DbOpsController as the placeholder record for
        /// this type.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsController.EmptyObjRef;
        }

        public override object SelectUgoOpsDeviceData()
        {
            // Uses the UGO name registered for OpsController, not this data class.
            return GetUgoName(typeof(OpsController));
        }

        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.IdProperty, Category = PlatformLocalizationDictionary.Category1)]
        public string ControlDeviceNumber { get; set; }

        /// <summary>
        /// Reads the record's duty current of the annunciator, or 0 when no record is attached.
        /// </summary>
        public double Idevice
        {
            get { return Db?.SupplyDutyCurrentOfAnnunciator ?? 0; }
        }

        [UgoProperty]
        [Property(Text = CaeProjectLocalizationDictionary.SocketNumberProperty, Category = PlatformLocalizationDictionary.Category1, EditorType = typeof(SelectObjectEditor<SlotScocketControllerMaskSelector<OpsControllerData>>))]
        public string SlotSocketsMask
        {
            get
            {
                // With no stored mask, the getter builds "<Id>.<Slot socket>" from the two
                // localized property names; the setter stores values as given, so assigning null
                // or an empty string brings this default back.
                if (string.IsNullOrEmpty(_slotSocketsMask))
                    return $@"<{ObjectLibOpsLocalizationDictionary.IdProperty.GetLocalizedString()}>." +
                           $@"<{ObjectLibOpsLocalizationDictionary.ControlPanelSlotSocketProperty.GetLocalizedString()}>";
                return _slotSocketsMask;
            }
            set
            {
                _slotSocketsMask = value;
            }
        }

        public bool IsStartNewTrain
        {
            get
            {
                // Only controllers of the Annunciators type do not start a new train; every other
                // controller type does.
                if (Db.DbControllerType == OpsControllerTypeEnum.Annunciators)
                    return false;
                return true;
            }
        }

        public override bool IsMasterDevice
        {
            get
            {
                // Every controller reports itself as a master device.
                return true;
            }
        }

        public override Enum Image
        {
            get
            {
                return OpsImages.OpsImages.OpsController;
            }
        }

        public string ControlDevice
        {
            get
            {
                // Looks up the node in the master slot; when it is missing or not an
                // IOpsControlDevice, "X" is returned in place of a device number.
                var scsControlDevice = (GetNodeOfMasterSlot(this) as IOpsControlDevice);
                return scsControlDevice == null ? "X" : scsControlDevice.ControlDeviceNumber;
            }
        }

        public string TrainNumberForMarkingStrMarking
        {
            get
            {
                return TrainNumberForMarkingStr;
            }
        }

        public string Category
        {
            get
            {
                return ObjectLibOpsLocalizationDictionary.ModuleNetControlPanel.GetLocalizedString();
            }
        }

        /// <summary>
        /// Adding objects is refused while this object is being synchronized.
        /// </summary>
        public override bool IsCanAddToObj => !this.IsObjectSynchronizing();

        /// <summary>
        /// Возможно ли заменить объект на этом месте на объект другого типа
        /// </summary>
        public bool IsCanReplaceObj => true;

        /// <summary>
        /// The master device number is the controller's own ControlDeviceNumber.
        /// </summary>
        public string MasterDeviceNumber => ControlDeviceNumber;

        #region IOpsDeviceCurrent Members

        /// <summary>
        /// Режим расчета тока ЛИ
        /// </summary>
        [PropertyOrder(299)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CurrentCalcModeOpsProperty, Category = ObjectLibOpsLocalizationDictionary.Category6)]
        public CurrentCalcMode CurrentCalcMode { get; set; }

        /// <summary>
        /// Ток в дежурном режиме
        /// </summary>
        [PropertyOrder(300)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.DevSupplyDutyCurrentOfAnnunciatorProperty,
            Category = ObjectLibOpsLocalizationDictionary.Category6, ReadOnly = true)]
        public double IstandBy { get; set; }

        /// <summary>
        /// Ток в режиме ПОЖАР
        /// </summary>
        [PropertyOrder(301)]
        [UgoProperty]
        [Property(Text = ObjectLibOpsLocalizationDictionary.DevSupplyFireCurrentOfAnnunciatorProperty,
            Category = ObjectLibOpsLocalizationDictionary.Category6, ReadOnly = true)]
        public double Ialarm { get; set; }

        /// <summary>
        /// Explicit interface coefficient; 1 when no record is attached, otherwise the record's
        /// K12.
        /// </summary>
        double IConsumerControlDevice.K12
        {
            get
            {
                if (Db == null)
                {
                    return 1;
                }

                return Db.K12;
            }
        }

        /// <summary>
        /// Same fallback as K12: 1 without a record, otherwise the record's K24.
        /// </summary>
        double IConsumerControlDevice.K24
        {
            get
            {
                if (Db == null)
                {
                    return 1;
                }

                return Db.K24;
            }
        }

        public double MaxDutyCurrentOfAnnunciator
        {
            get
            {
                // Maximum annunciator currents fall back to 0 when no record is attached.
                return Db?.MaxDutyCurrentOfAnnunciator ?? 0;
            }
        }

        public double MaxFireCurrentOfAnnunciator
        {
            get
            {
                return Db?.MaxFireCurrentOfAnnunciator ?? 0;
            }
        }

        public bool IsTrainSupply
        {
            get
            {
                // Defaults to true without a record, whereas IsBatterySupply defaults to false.
                return Db?.TrainSupply ?? true;
            }
        }

        public bool IsBatterySupply
        {
            get
            {
                return Db?.IsBatterySupply ?? false;
            }
        }


        #endregion


        #region IBatteryCompartment Members

        public bool HasBatteries
        {
            get
            {
                // Battery presence is decided only by the record's battery-supply flag, not by
                // BatteryDbId.
                return IsBatterySupply;
            }
        }

        #endregion
        #region IBatteryCompartment Members

        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryModel, Category = ObjectLibOpsLocalizationDictionary.Category3, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
        [PropertyOrder(105)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        public int BatteryDbId { get; set; }

        public DbOpsStorageBattery Battery
        {
            get
            {
                // Resolves BatteryDbId through the net's database objects; yields null when the
                // lookup returns nothing or the object is not a DbOpsStorageBattery.
                return Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId)?.Object as DbOpsStorageBattery;
            }
        }

        [Property(Text = ObjectLibOpsLocalizationDictionary.BatteryCount, Category = ObjectLibOpsLocalizationDictionary.Category3, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
        [PropertyOrder(106)]
        [DynamicPropertyFilter(typeof(OpsDeviceHasBattery))]
        public int BatteryCount
        {
            get
            {
                // The count comes from the catalog record, so it cannot be edited per instance.
                return Db.BatteryCount;
            }
        }
        #endregion

        #region IScsPanel Members

        [Markable(WireCommonLocalizationDictionary.Panel)]
        [Property(Text = WireCommonLocalizationDictionary.Panel, Category = PlatformLocalizationDictionary.Category1, ReadOnly = false)]
        [PropertyOrder(121)]
        [DynamicPropertyFilter(typeof(OpsControllerStandPanelFieldsVisibility))]
        public int PanelIndexPrp
        {
            get
            {
                return this.PanelIndex;
            }

            set
            {
                PanelIndex = value;
            }
        }

        [UgoProperty]
        public int PanelIndex
        {
            get
            {
                return _panelIndex;
            }
            set
            {
                _panelIndex = value;
            }
        }

        public string PanelMarking
        {
            get
            {
                // The panel marking is the device Label, so writing it also changes what
                // UpdateTitleName shows.
                return this.Label;
            }
            set
            {
                this.Label = value;
            }
        }

        public bool IsDoMarkingPrp
        {
            get
            {
                return this.IsDoMarking;
            }
            set
            {
                this.IsDoMarking = value;
            }
        }

        public bool IsMarkablePanel
        {
            get
            {
                return false;
            }
        }

        public bool IsPanelIndex
        {
            get
            {
                return true;
            }
        }

        public DbContactTrainProvider ContactTrainProvider
        {
            get
            {
                return this.Db;
            }
        }

        public string Name
        {
            get
            {
                return Db.Name;
            }
        }

        public string DescriptionName
        {
            get
            {
                    return Db.Description;
            }
            // Assignments are discarded; the value always comes from the record's Description.
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Raw stored slot number; SlotNumber reads it, and SetSlotDirect writes it without
        /// relocating the panel.
        /// </summary>
        [UgoProperty]
        public int SlotNumberSerializer { get; set; }

        [Property(Text = WireCommonLocalizationDictionary.CabinetIndex, Category = PlatformLocalizationDictionary.Category1)]
        [PropertyOrder(120)]
        [DynamicPropertyFilter(typeof(OpsControllerStandPanelFieldsVisibility))]
        public int SlotNumber
        {
            get
            {
                return this.SlotNumberSerializer;
            }

            set
            {
                // Zero and negative slot numbers are ignored and the current slot is kept.
                if (value <= 0)
                    return;
                try
                {
                    // Relocation happens only inside an ScsShellDistr; with any other parent the
                    // assignment has no effect.
                    ScsShellDistr slotProvider = ParentObject as ScsShellDistr;
                    if (slotProvider != null)
                    {
                        // Checks that SlotSize consecutive positions starting at the requested
                        // slot are free for this panel.
                        if (slotProvider.IsSlotPosFree(value, SlotSize, this))
                        {
                            // The number changes between removal and InsertScsPanel, so
                            // reinsertion uses the new position; the title and saved state are
                            // refreshed afterwards.
                            slotProvider.ContentList.Remove(this);
                            this.SlotNumberSerializer = value;
                            slotProvider.InsertScsPanel(this);
                            UpdateTitleName();
                            SaveMe();
                        }
                        else
                        {
                            // When the span is occupied, a localized message is shown and the slot
                            // number stays unchanged.
                            CwPlatform.ResolveNotNull<IMessageBox>().Show(WireCommonLocalizationDictionary.NoReserveSlotsToMove.GetLocalizedString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during the move is shown in a message box with the exception
                    // text and is not rethrown; steps already taken before the exception are not
                    // undone.
                    CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(WireCommonLocalizationDictionary.ErrorDuringTransferCaisson.GetLocalizedString(), ex));
                }
            }
        }

        /// <summary>
        /// Inside an ScsShellDistr the title gets a slot prefix, e.g. slot 3 with size 2 and
        /// marking "A1" gives "(3-4) A1"; elsewhere the title is the marking alone.
        /// </summary>
        protected override void UpdateTitleName()
        {
            if (MainAcadNodeOwner is ScsShellDistr)
            {
                TitleName = GetSlotString() + PanelMarking;
            }
            else
            {
                TitleName = PanelMarking;
            }
        }

        /// <summary>
        /// Slot size is fixed by the record; assignments are ignored.
        /// </summary>
        public int SlotSize
        {
            get
            {
                return Db.SlotSize;
            }

            set
            {
                // do nothing
            }
        }

        public int SlotEndNumber
        {
            get
            {
                // Inclusive end slot: slot 3 with size 2 ends at 4, and size 1 ends at the start
                // slot.
                return SlotNumber + SlotSize - 1;
            }
        }

        public double Depth
        {
            get
            {
                return Db.Depth;
            }
        }

        /// <summary>
        /// Sets the slot and refreshes the title without the free-slot check, content-list move or
        /// save that the SlotNumber setter performs.
        /// </summary>
        public void SetSlotDirect(int slotNumber)
        {
            SlotNumberSerializer = slotNumber;
            UpdateTitleName();
        }

        #region IConnectionPluginSupport Members

        /// <summary>
        /// Внутренние панели которые необходимо отображать на плагине "Подключения"
        /// </summary>
        public IReadOnlyList<IScsPanel> InnerPanels
        {
            get
            {
                // A new empty list is returned on each call, so the connections plugin shows no
                // inner panels for this device.
                return new List<IScsPanel>();
            }
        }

        public bool ShowPanelInConnectionSevice
        {
            get
            {
                return true;
            }
        }

        #endregion


        #endregion

        #region IScsDeviceGraphics Members

        /// <summary>
        /// Имя блока устройства при его отрисовке
        /// </summary>
        public string BlockFileName
        {
            get
            {
                // Front and back block file and block names are read from the record on each
                // access.
                return Db.BlockFileName;
            }
        }

        public string BackBlockFileName { get { return Db.BackBlockFileName; } }

        /// <summary>
        /// Имя блока устройства при его отрисовке
        /// </summary>
        public string BlockName
        {
            get
            {
                return Db.BlockName;
            }
        }

        public string BackBlockName
        {
            get { return Db.BackBlockName; }
        }

        private string GetSlotString()
        {
            // Uses the raw stored slot: size 1 at slot 5 gives "(5) ", and size 3 at slot 5 gives
            // "(5-7) ".
            return SlotSize == 1
                ? $"({SlotNumberSerializer}) "
                : $"({SlotNumberSerializer}-{SlotEndNumber}) ";
        }

        #endregion

        #region IOpsPoeSupportDevice Members

        /// <summary>
        /// PoE name, flag and power are taken from the record's consumer fields.
        /// </summary>
        public string DbDeviceName => Db.DbName;

        public bool IsPoE => Db.IsConsumerPoE;

        public double PoePower => Db.ConsumerPoePower;

        #endregion

        #region IBuildingModelObjectProvider Members

        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            // Contributes no building model objects; a new empty list is returned each time.
            return new List<IBuildingModelObject>();
        }

        #endregion

        /// <summary>
        /// The bus-device view exposes the untyped base record rather than the
        /// DbOpsController-typed Db above.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
