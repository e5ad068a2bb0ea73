/*
 * Models a profile mounted in a cross: a master object that holds a list of plints, one chosen
 * expansion module, and slave ports or group ports linked to it. Its slot number and slot size
 * build the prefix of its title. Setting a new slot number asks the parent ScsBaseCross whether
 * the range is free, then removes the profile and reinserts it at the new slot. Linking and
 * unlinking slaves through IPort depend on the parent type: under ScsPhoneCross a tree dialog lets
 * the user pick a group port, while under ScsPhoneCrossWp the ports of work places, given directly
 * or inside room contours, are chosen by their purpose. For the specification it reports its child
 * group ports and the used module once per plint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Utils;
using PlatformLocalizationDictionary = Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.SCS
{
    /// <summary>
    /// Класс для профилей фонов
    /// </summary>
    [Serializable]
    [DbMapType(typeof(DbScsPhoneProfile))]
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ObjectLibNamespaceScsPhoneProfilePluralForms, Category = ObjectLibScsLocalizationDictionary.ObjectLibNamespaceCategoryTag)]
    [UgoType(2028, Text = ObjectLibScsLocalizationDictionary.ObjectLibNamespaceScsPhoneProfilePluralForms, Version = Version)]
    public sealed class ScsPhoneProfile : AcadData, IDbSpecificationObject, IDbIdProvider, IStructureCompose, INotRequiredDbSpecificationObject, IPort, IPortArchitecture
    {
        /// <summary>
        /// Версия класcса
        /// </summary>
        public const int Version = 9;

        #region Члены

        #region Поля

        /// <summary>
        /// Номер слота
        /// </summary>
        private int _slotNumber;

        /// <summary>
        /// Количество возможных блоков расширения
        /// </summary>
        private int _numOfMaxModules = 20;

        /// <summary>
        /// Имя профиля
        /// </summary>
        private string _descName = LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.DoDefault);

        /// <summary>
        /// Размер слота
        /// </summary>
        private int _slotSize = 1;

        /// <summary>
        /// Вариант крепления
        /// </summary>
        private ScsProfileVariant _profileVariant = ScsProfileVariant.VARIANT_1;

        /// <summary>
        /// Из спецификации
        /// </summary>
        private bool _isSpec = true;

        /// <summary>
        /// Id cправочника
        /// </summary>
        private int _dbId = -1;

        /// <summary>
        /// Количество в спецификации
        /// </summary>
        private double _specCount = 1;

        #endregion

        #region Конструкторы и финализаторы

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        /// <param name="net">Сеть</param>
        public ScsPhoneProfile(IAcadNet net)
            : base(net)
        {
            // PlintList is filled here and has no other initializer, and ModuleCount,
            // ClearProfile, AddPlint and GetChildReportObjects all read it without a null check.
            PlintList = new List<ScsPlint>();
            UsingModule = new ScsPlintModule();
            IsMaster = true;
            IsSlave = true;
        }

        #endregion

        #endregion

        #region Spec

        [SpecField(Text = PlatformLocalizationDictionary.ObjectType)]
        public DbScsPhoneProfile Db
        {
            // Yields null when DbRef is not a DbScsPhoneProfile.
            get { return DbRef as DbScsPhoneProfile; }
        }

        protected override IDbObject EmptyDbRef()
        {
            // Supplies the placeholder reference for the case where no directory entry is bound;
            // DbIdType also reads its runtime type.
            return DbScsPhoneProfile.EmptyObjRef;
        }
        #endregion

        #region IStructureOwner Members

        public List<ScsGroupPort> OwnPortList
        {
            // Looks up group ports among this object's children, unlike GetGroupPortList, which
            // reads the slave links.
            get { return GetChildren<ScsGroupPort>(); }
        }

        public List<ScsGroupPort> GetGroupPortList()
        {
            // Resolves each slave link and keeps only the objects that are ScsGroupPort; links to
            // any other type are dropped.
            return SlaveList
                .Select(objRef => objRef.RefObject)
                .OfType<ScsGroupPort>()
                .ToList();
        }

        public List<ScsPort> GetWpPorts()
        {
            // Keeps only the slave links whose object is a plain ScsPort, so group ports linked as
            // slaves are not included.
            return SlaveList
                .Where(objRef => objRef.RefObject is ScsPort)
                .Select(objRef => objRef.RefObject as ScsPort)
                .ToList();
        }

        #endregion

        #region Свойства и методы

        /// <summary>
        /// Количество модулей
        /// </summary>
        [PropertyOrder(201)]
        [Property(Text = ObjectLibScsLocalizationDictionary.NumOfPlintModuleInUse, Category = ObjectLibScsLocalizationDictionary.ScsPhoneProfileCategory, ReadOnly = true)]
        public int ModuleCount
        {
            // Follows the length of PlintList, so AddPlint and ClearProfile change it directly; it
            // is also the number of times UsingModule is reported to the specification.
            get { return PlintList.Count; }
        }

        /// <summary>
        /// Используемый модуль
        /// </summary>
        [UgoProperty]
        [PropertyOrder(200)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ActiveModuleName, Category = ObjectLibScsLocalizationDictionary.ScsPhoneProfileCategory)]
        [Editor(typeof(DbEditorNewObjectNotFiltred), typeof(UITypeEditor))]
        public ScsPlintModule UsingModule { get; set; }

        /// <summary>
        /// Количество возможных блоков расширений
        /// </summary>
        [UgoProperty]
        public int NumOfMaxModules
        {
            // Stored fallback, 20 by default, that MaxModules reads only while no directory entry
            // is bound.
            get { return _numOfMaxModules; }
            set { _numOfMaxModules = value; }
        }

        [Property(Text = ObjectLibScsLocalizationDictionary.ScsPhoneProfileMaxModulesText, Category = ObjectLibScsLocalizationDictionary.ScsPhoneProfileCategory, ReadOnly = true)]
        [PropertyOrder(202)]
        public int MaxModules
        {
            get
            {
                // A bound directory entry (DbId not -1) takes precedence; otherwise the stored
                // NumOfMaxModules is shown.
                if (Db.DbId != -1)
                {
                    return Db.NumOfMaxModules;
                }

                return NumOfMaxModules;
            }
        }

        /// <summary>
        /// Имя профиля
        /// </summary>
        [PropertyOrder(100)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.Basic)]
        public string DescriptionName
        {
            get { return _descName; }
            set
            {
                _descName = value;
                // The title is rebuilt from the slot prefix and the name, e.g. slot 3 with size 1
                // and name X gives "(3) X".
                TitleName = GetSlotString() + value;
            }
        }

        private string GetSlotString()
        {
            // A single slot gives "(n) "; a wider slot gives the inclusive range, e.g. slot 5 with
            // size 3 gives "(5-7) " because 5 + 3 - 1 = 7.
            return SlotSize == 1
                ? string.Format("({0}) ", SlotNumberSerializer)
                : string.Format("({0}-{1}) ", SlotNumberSerializer, SlotNumberSerializer + SlotSize - 1);
        }

        /// <summary>
        /// Размер слота
        /// </summary>
        [UgoProperty]
        public int SlotSize
        {
            get { return _slotSize; }
            // Zero and negative sizes become 1, so the range built by GetSlotString never ends
            // before it starts.
            set { _slotSize = value > 0 ? value : 1; }
        }

        /// <summary>
        /// Номер слота серизлизатор
        /// </summary>
        [UgoProperty]
        public int SlotNumberSerializer
        {
            // Raw slot storage with no checks and no relocation; the SlotNumber setter writes
            // through it only after the cross has accepted the position.
            get { return _slotNumber; }
            set { _slotNumber = value; }
        }

        /// <summary>
        /// Номер слота
        /// </summary>
        [PropertyOrder(110)]
        [Property(Text = WireCommonLocalizationDictionary.SlotNumbers, Category = PlatformLocalizationDictionary.Basic)]
        public int SlotNumber
        {
            get { return SlotNumberSerializer; }
            set
            {
                // Zero and negative slot numbers are ignored without any message.
                if (value <= 0) return;

                try
                {
                    // Only a profile whose parent is an ScsBaseCross is moved; with any other
                    // parent, or none, the value is dropped and nothing changes.
                    var cross = ParentObject as ScsBaseCross;
                    if (cross != null)
                    {
                        // The cross checks SlotSize slots starting at value. Only if they are free
                        // is the profile taken out of the content list, renumbered and inserted
                        // again, so the cross places it by its new number.
                        if (cross.IsSlotPosFree(value, SlotSize))
                        {
                            cross.ContentList.Remove(this);
                            SlotNumberSerializer = value;
                            cross.InsertScsPanel(this);
                            // The title is refreshed here because SlotNumberSerializer was written
                            // directly, and that setter does not touch TitleName.
                            TitleName = GetSlotString() + DescriptionName;
                            SaveMe();
                        }
                        else
                        {
                            // If the range is occupied, the user is told and the slot number keeps
                            // its old value.
                            CwPlatform.ResolveNotNull<IMessageBox>().Show(
                                WireCommonLocalizationDictionary.PointNumExists.GetLocalizedString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during the move is shown to the user, with the exception text
                    // formatted into the message, and is not rethrown.
                    CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(
                        WireCommonLocalizationDictionary.AddScsPanel.GetLocalizedString(), ex));
                }
            }
        }

        /// <summary>
        /// Holds one entry per plint; ModuleCount and the number of module rows in the
        /// specification both follow its length.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.List, ItemType = typeof(ScsPlint))]
        [Property(Text = ObjectLibScsLocalizationDictionary.TableWiring, Category = ObjectLibScsLocalizationDictionary.ScsPhoneProfileCategory, ReadOnly = true)]
        public List<ScsPlint> PlintList { get; set; }

        public void ClearProfile()
        {
            // Removes all plints, so ModuleCount drops to 0 and no module rows are reported; slave
            // links are left unchanged.
            PlintList.Clear();
        }

        public ScsPlint AddPlint()
        {
            // The new plint is appended first, so it stays in the list even when no pairs can be
            // built for it.
            var plint = new ScsPlint();

            PlintList.Add(plint);

            // Without a module or a directory entry for it, the plint stays empty.
            if (UsingModule?.Db == null)
            {
                return plint;
            }

            for (int j = 0; j < UsingModule.Db.PortNum; j++)
            {
                // One pair is created per module port, numbered by NumFromZero: with PortNum 4,
                // the ports are 0 to 3 if it is set and 1 to 4 if not. Each pair starts with "-"
                // for both cord fields and a cable length of 0.
                var plintPair = new ScsPlintPair
                {
                    PairPort = UsingModule.Db.NumFromZero ? j : j + 1,
                    UsingCord = "-",
                    UsingCordType = "-",
                    CabelLength = 0
                };

                plint.PlintPairList.Add(plintPair);
            }

            return plint;
        }

        /// <summary>
        /// Вариант крепления профиля на стойке или в настенном кроссе
        /// </summary>
        [UgoProperty]
        [Property(Text = ObjectLibScsLocalizationDictionary.ScsProfileVariant, Category = ObjectLibScsLocalizationDictionary.ScsProfileVariant)]
        public ScsProfileVariant ProfileVariant
        {
            get { return _profileVariant; }
            set { _profileVariant = value; }
        }

        /// <summary>
        /// Из спецификации
        /// </summary>
        [PropertyOrder(103)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.IsSpec, Category = PlatformLocalizationDictionary.Basic)]
        public bool IsSpec
        {
            get { return _isSpec; }
            set { _isSpec = value; }
        }

        /// <summary>
        /// Справочник
        /// </summary>
        [PropertyOrder(102)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.ObjectType, Category = PlatformLocalizationDictionary.Basic, ReadOnly = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<PhoneProfileDbIdSelector>))]
        public int DbId
        {
            // -1 means no directory entry is bound; GetDbId hands this value to the base class.
            get { return _dbId; }
            set { _dbId = value; }
        }

        [UsedImplicitly]
        public Type DbIdType
        {
            get { return EmptyDbRef().GetType(); }
        }

        protected override int GetDbId()
        {
            return DbId;
        }
        public override Enum Image
        {
            get { return Prisarix.ObjectLib.SCS.Db.Images.PhoneProfile; }
        }

        #endregion


        #region Methods

        public void SetPlintPairsPortToName()
        {
            // Each plint copies the linked port name into those of its pairs that have a port
            // assigned.
            foreach (var plint in PlintList)
            {
                plint.SetPlintPairsPortToName();
            }
        }

        #endregion

        #region IDbSpecificationObject Members

        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // Specification rows are the child group ports that pass the filter, followed by
            // UsingModule once per plint, but only if this profile itself passes the filter. E.g.
            // 3 plints add the same module object 3 times.
            var tmpChildrenSpecs = new List<IDbSpecificationObject>();

            var portsListForDetails = OwnPortList.ToArray();
            // Markers are copied onto the ports before the filter runs, so the filter sees the
            // ports in their updated state.
            portsListForDetails.ForEach(p => p.CopyMarkersFromObjectIfEmpty(this));

            tmpChildrenSpecs.AddRange(portsListForDetails.Where(specFiltersInfo.ShowObject));

            if (specFiltersInfo.ShowObject(this))
            {
                for (int i = 0; i < ModuleCount; i++)
                {
                    tmpChildrenSpecs.Add(UsingModule);
                }
            }

            return tmpChildrenSpecs;
        }

        /// <summary>
        /// Количество в спецификации
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Count)]
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        #endregion

        #region IStructureCompose Members

        public bool IsCanAddToObj
        {
            get
            {
                // Adding is refused under ScsPhoneCrossWp and allowed under any other parent,
                // including none.
                if (ParentObject is ScsPhoneCrossWp)
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsCanRemoveObj
        {
            get { return true; }
        }

        /// <summary>
        /// Moving up or down is never permitted, while removal is always permitted.
        /// </summary>
        public bool IsCanUpObj
        {
            get { return false; }
        }

        public bool IsCanDownObj
        {
            get { return false; }
        }

        #endregion

        #region IPort Members

        List<IPortSlave> IPort.Slaves
        {
            get
            {
                // Resolves each slave link and keeps only the objects that implement IPortSlave;
                // any other object is skipped.
                var res = new List<IPortSlave>();

                foreach (var objRef in SlaveList)
                {
                    var p = objRef.RefObject as IPortSlave;

                    if (p != null)
                    {
                        res.Add(p);
                    }
                }

                return res;
            }
        }

        string IPort.GetPortName()
        {
            // The port name and OutLabel both reuse TitleName, so they carry the slot prefix built
            // by GetSlotString.
            return TitleName;
        }

        void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
        {
            AddSlaveToProfile(slaveList);
        }

        void IPort.Remove(List<IAcadMasterSlaveObject> objList)
        {
            // Parent-specific links are cleared first. Under ScsPhoneCross these are the group
            // ports of switch panels in removed shells; under ScsPhoneCrossWp they are the ports
            // of removed work places, including work places inside removed room contours. After
            // that, any ScsPort or ScsGroupPort in the list is unlinked whatever the parent is.
            if (ParentObject is ScsPhoneCross)
            {
                RemoveSlaveFromPhoneCross(objList);
            }
            else if (ParentObject is ScsPhoneCrossWp)
            {
                RemoveSlavesFromCrossWp(objList);
            }

            foreach (var obj in objList)
            {
                var port = obj as ScsPort;

                if (port != null)
                {
                    RemoveSlave(port);
                }

                var groupPort = obj as ScsGroupPort;

                if (groupPort != null)
                {
                    RemoveSlave(groupPort);
                }
            }
        }

        private void RemoveSlavesFromCrossWp(List<IAcadMasterSlaveObject> objList)
        {
            // Unlike AddToCrossWp, every port of each work place is unlinked without checking its
            // purpose.
            foreach (var obj in objList)
            {
                var objWp = obj as ScsWorkPlace;
                if (objWp != null)
                {
                    foreach (var port in objWp.WpPorts)
                    {
                        RemoveSlave(port);
                    }
                }
                else
                {
                    var contour = obj as Prisarix.CAE.RoomsAndFloors.RoomContour;
                    if (contour != null)
                    {
                        foreach (var areaWp in contour.AreaObjects.OfType<ScsWorkPlace>())
                        {
                            foreach (var port in areaWp.WpPorts)
                            {
                                RemoveSlave(port);
                            }
                        }
                    }
                }
            }
        }

        private void RemoveSlaveFromPhoneCross(List<IAcadMasterSlaveObject> objList)
        {
            foreach (var obj in objList)
            {
                // For each ScsShellDistr in the list, the group ports of its switch panels are
                // unlinked from this profile.
                var objShell = obj as ScsShellDistr;
                if (objShell != null)
                {
                    DeleteShellReference(objShell);
                }

                var ph = obj as ScsPhoneCross;
                if (ph != null)
                {
                    DeletePhoneCrossReference(ph);
                }
            }
        }

        ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            // The highlight info comes from ProcessProfile, which delegates to the parent cross.
            return ProcessProfile();
        }

        string IPort.OutLabel
        {
            get { return TitleName; }
        }

        private void AddSlaveToProfile(List<IAcadMasterSlaveObject> portSlaveList)
        {
            // Group ports in the incoming list are collected before the list is split by parent
            // type.
            var groupPortList = new List<ScsGroupPort>();

            foreach (var slave in portSlaveList)
            {
                if (slave is ScsGroupPort)
                {
                    groupPortList.Add(slave as ScsGroupPort);
                }
            }

            // Under ScsPhoneCross, each shell or phone cross first opens its own picker dialog,
            // and then the collected group ports are linked directly. Under ScsPhoneCrossWp, the
            // collected group ports are not used. With any other parent nothing is linked.
            if (ParentObject is ScsPhoneCross)
            {
                AddToPhoneCross(portSlaveList);
                foreach (var groupPort in groupPortList)
                {
                    AddSlave(groupPort);
                }
            }
            else if (ParentObject is ScsPhoneCrossWp)
            {
                AddToCrossWp(portSlaveList);
            }
        }

        private void AddToPhoneCross(List<IAcadMasterSlaveObject> portSlaveList)
        {
            // A dialog is opened once for each shell or phone cross, one after another; objects of
            // other types are skipped.
            foreach (var slave in portSlaveList)
            {
                var shell = slave as ScsShellDistr;

                if (shell != null)
                {
                    AddGroupPortToMaster(shell);
                }
                else
                {
                    var phoneCross = slave as ScsPhoneCross;

                    if (phoneCross != null)
                    {
                        AddGroupPortToMaster(phoneCross);
                    }
                }
            }
        }

        private void AddToCrossWp(List<IAcadMasterSlaveObject> portSlaveList)
        {
            // Work places, room contours (each ScsWorkPlace among their area objects) and loose
            // ScsPort objects are accepted; in every case only ports whose purpose is
            // DistributedCrossWp are linked.
            foreach (var slave in portSlaveList)
            {
                var wp = slave as ScsWorkPlace;
                if (wp != null)
                {
                    AddWpPortsToCrossWp(wp);
                }
                else
                {
                    var contour = slave as Prisarix.CAE.RoomsAndFloors.RoomContour;

                    if (contour != null)
                    {
                        foreach (var objWp in contour.AreaObjects.OfType<ScsWorkPlace>())
                        {
                            AddWpPortsToCrossWp(objWp);
                        }
                    }
                    else
                    {
                        var port = slave as ScsPort;
                        if (port != null && (port.PortPourpose == ScsPortPourposeEnum.DistributedCrossWp))
                        {
                            AddSlave(port);
                        }
                    }
                }
            }
        }

        private void AddWpPortsToCrossWp(ScsWorkPlace workPlace)
        {
            foreach (var port in workPlace.WpPorts)
            {
                // Ports with any other purpose on the work place are left unlinked.
                if (port.PortPourpose == ScsPortPourposeEnum.DistributedCrossWp)
                {
                    AddSlave(port);
                }
            }
        }

        private void AddGroupPortToMaster(IAcadObject obj)
        {
            // A tree property page rooted at the object is shown as a dialog. The object is saved
            // afterwards whatever was picked, and only a selected ScsGroupPort is linked; a
            // selection of any other type, or none, links nothing.
            using (var sf = new TreePropertyPageForm())
            {
                sf.SetRoot(obj);
                sf.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());

                obj.Save();

                var groupPort = sf.SelectedItem as ScsGroupPort;
                if (groupPort == null)
                {
                    return;
                }

                AddSlave(groupPort);
            }
        }

        private void DeleteShellReference(ScsShellDistr shell)
        {
            // Only ScsSwitchPanel entries in the shell's panel list are considered, and each of
            // their group ports is unlinked from this profile.
            foreach (var panel in shell.PanelList)
            {
                var switchPanel = panel as ScsSwitchPanel;
                if (switchPanel != null)
                {
                    foreach (var port in switchPanel.GroupPortList)
                    {
                        RemoveSlave(port);
                    }
                }
            }
        }

        private void DeletePhoneCrossReference(ScsPhoneCross phoneCross)
        {
        }

        private ConnectHighlightInfo ProcessProfile()
        {
            var info = new ConnectHighlightInfo();

            // The parent ScsBaseCross fills the highlight info for this profile; without such a
            // parent an empty info is returned.
            var cross = ParentObject as ScsBaseCross;

            if (cross != null)
            {
                return cross.HighLightShellEquip(this, info);
            }

            return info;
        }

        #endregion
    }
}
