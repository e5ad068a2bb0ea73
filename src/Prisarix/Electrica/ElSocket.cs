/*
 * ElSocket represents an electrical socket in the CAD net, backed by a DbElSocket record, and acts
 * as a consumer whose sections (ElSocketSection children) serve as ports. Consumers attached to
 * those sections take over the socket's name, type, label, comment and load data. With nothing
 * attached, the load comes from the socket's own Pnom and CosPhi, or from a technical equipment
 * group picked through RtmId and wrapped in an ElSocketConsumer. UserLoadingAssignment,
 * TechEquipPrp and DisconnectTe keep the loading assignment consistent with what is physically
 * connected. The 3D placement is read from TransformMatrix, which MountTransformService
 * recalculates when PlaneMountType changes outside serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Settings;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Module;
using Prisarix.CAE.ObjectMount;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;
using static Prisarix.ObjectLib.ESN.Equipment.Consumer.PropertyVisible.PropertyVisible;
using static Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN.Equipment.Sockets;
using Prisarix.ObjectLib.SP130;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ObjectMount;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Utils.Point3d;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Electrica.ElAppAddIn.GxSettings;
using Prisarix.Kit.Editors;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.ObjectLib.ESN.Equipment.Consumer.PropertyVisible;
using Prisarix.ObjectLib.ESN.Equipment.Fiders.PropertyVisible;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElSocket))]
    [CategoryOrders(PlatformLocalizationDictionary.Eyir, 1,
        PlatformLocalizationDictionary.Eyfrq, 2,
        ElsLocalizationDictionary.Qhbma, 3,
        PlatformLocalizationDictionary.Cclqb, 4)]
    [SpecTable(Text = ElsLocalizationDictionary.Rknka, Category = WireCommonLocalizationDictionary.Qfcma)]
    [SpecTableSb(Text = ElsLocalizationDictionary.Rknka, Category = WireCommonLocalizationDictionary.Qfcma)]
    [UgoType(3001, Text = ElsLocalizationDictionary.Pdbhn, Version = 28)]
    [EvosProductInstance(typeof(Prisarix.CAE.Evos.Services.ProductInstancePublishers.SimpleDbProductInstancePublisher))]
    public class ElSocket : ElConsumer, IFiderSlave, IPortSlave, IPortMaster, IUserLoadingAssignment, IPlaneMountObject, IElSocket
    {
        public const string SchemaUgoName = "SCHEMA_SOCKET_CONSUMER";
        /// <summary>
        /// Matches the Version given in the UgoType attribute on the class (28).
        /// </summary>
        public const int Version = 28;
        /// <summary>
        /// Starts at 1. The CosPhi setter also falls back to 1 for any value it rejects.
        /// </summary>
        private double _cosPhi = 1;
        private ObjectMountType _planeMountType;
        private string _comment;

        /// <summary>
        /// Null when the socket is built through a constructor that takes no message box. The
        /// MessageBox property then resolves one from the platform on first use.
        /// </summary>
        private IMessageBox _messageBox;

        private readonly IAcadNetService _acadNetService;
        public ElSocket(IAcadNet net, IContainer container, IMessageBox messageBox, IPhaseResolver phaseResolver) : base(net, container)
        {
            _acadNetService = container.Resolve<IAcadNetService>();
            _messageBox = messageBox;
            _phaseResolver = phaseResolver;
        }
        public ElSocket(IAcadNet net, IMessageBox messageBox, IPhaseResolver phaseResolver) : this(net, CwPlatform.ResolveNotNull<IContainer>(), messageBox, phaseResolver)
        {
        }

        /// <summary>
        /// Gives Label and Comment the same localized default. Comment only shows this value while
        /// no consumer is attached, because its getter prefers the attached consumers' names.
        /// </summary>
        public ElSocket(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
            Label = ElsLocalizationDictionary.Aehhk.GetLocalizedString();
            Comment = ElsLocalizationDictionary.Aehhk.GetLocalizedString();
        }

        public ElSocket(IAcadNet net, IContainer container) : base(net, container)
        {
            _acadNetService = container.Resolve<IAcadNetService>();
        }

        [SpecField(Text = PlatformLocalizationDictionary.Njlhc)]
        public DbElSocket Db => DbRef as DbElSocket;

        protected override IDbObject EmptyDbRef() => DbElSocket.EmptyObjRef;

        [UgoProperty]
        [Reflection.PropertyOrder(190)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Rqhpa,
            Category = PlatformLocalizationDictionary.Eyfrq)]
        public override bool IsSpec
        {
            get;
            set;
        } = true;

        [UgoProperty]
        [Reflection.PropertyOrder(120)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Fbknq,
            Category = PlatformLocalizationDictionary.Eyir)]
        [SpecField(Text = PlatformLocalizationDictionary.Fbknq)]
        public override string Comment
        {
            // When consumers are attached, the comment is their names joined with ", " and the
            // stored text is ignored. The stored text comes back once they are detached.
            get
            {
                var consumers = GetAttachedConsumers();
                if (!consumers.IsEmpty())
                    return string.Join(", ", consumers.Select(c => c.ConsumerName));

                return _comment;
            }
            set => _comment = value;
        }

        [UgoProperty]
        [Reflection.PropertyOrder(110)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Njlhc,
            HasResetMenuItem = true, ReadOnly = false, Category = PlatformLocalizationDictionary.Eyfrq)]

        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(DbIdConverterWithSelector<SocketDbIdSelector>))]
        [Editor(typeof(DbIdEditor<BusTypeDbIdChangerButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [PropPageButton(Text = PlatformLocalizationDictionary.Njlhc,
            HandlerType = typeof(BusTypeDbIdChangerButtonHandler), Icon = Images.BusShinkaDelete)]
        public override int DbId { get; set; }

        /// <summary>
        /// Builds a new list of child sections on every read.
        /// </summary>
        public List<ElSocketSection> SocketSections => GetChildren<ElSocketSection>();

        /// <summary>
        /// Produces the title line, the formatted database name, the formatted mounting height and
        /// then the master tooltip, in that order.
        /// </summary>
        protected override string GetTooltipString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(TitleName);
            sb.AppendFormat(WireCommonLocalizationDictionary.Anqaa.GetLocalizedString(), Db.DbName);
            sb.AppendLine();
            sb.AppendFormat(WireCommonLocalizationDictionary.Sqida.GetLocalizedString(), MountingHeightMm);
            sb.Append(GetMasterTooltip());
            return sb.ToString();
        }
        public override Enum Image => ElectricaImages.Socket;

        string IPortSlave.SlaveName => TitleName;

        public Type DbIdType => EmptyDbRef().GetType();

        string IPortSlave.SlaveDbName => TitleName;

        protected override int GetDbId() => DbId;

        object IPortSlave.SlaveOwner => this;

        public override bool IsCanReplaceObj => true;

        /// <summary>
        /// Walks ContentList in order and counts only ElSocketSection entries. Other children do
        /// not use up numbers, so three sections mixed with other objects are titled 1, 2 and 3.
        /// </summary>
        public void RenumberSections()
        {
            var ind = 1;
            foreach (var obj in ContentList)
                if (obj is ElSocketSection section)
                    section.TitleName = String.Format(ElsLocalizationDictionary.Xdmpf.GetLocalizedString(), (ind++).ToString());
        }

        /// <summary>
        /// Exposes the socket's sections to the port framework as this master's ports.
        /// </summary>
        List<IPort> IPortMaster.PortList => GetChildren<IPort, ElSocketSection>();

        bool IPortMaster.IsDictate => false;

        bool IPortMaster.IsPortExpandable => true;

        [UgoProperty]
        public LoadingAssignment LoadingAssignment { get; set; }

        [Reflection.PropertyOrder(190)]
        [Reflection.Property(Text = ElsLocalizationDictionary.Qclnb,
            Category = ElsLocalizationDictionary.Qhbma)]
        public LoadingAssignment UserLoadingAssignment
        {
            // Whenever technical equipment is physically connected, this reports
            // ByTechnicalEquipment, whatever value is stored.
            get => IsTeConnected ? LoadingAssignment.ByTechnicalEquipment : LoadingAssignment;
            set
            {
                // Compares against the reported value, not the stored one. Setting
                // ByTechnicalEquipment while equipment is connected is therefore a no-op.
                if (UserLoadingAssignment == value)
                    return;

                // Switching to installed power while equipment is connected needs a Yes/No
                // confirmation. Declining leaves both the assignment and the connections
                // unchanged. Accepting disconnects the equipment before the new value is stored.
                if (value == LoadingAssignment.ByInstalledPower && IsTeConnected)
                {
                    if (MessageBox.Show(ElsLocalizationDictionary.Wrmck.GetLocalizedString(),
                            PlatformLocalizationDictionary.Rgknm.GetLocalizedString(),
                            MessageBoxButton.YesNo, MessageBoxImage.Warning) != DialogResult.Yes)
                        return;
                    DisconnectTe();
                }
                LoadingAssignment = value;
            }
        }
        protected virtual void DisconnectTe()
        {
            // For each section port, removes every slave whose owner is an IAcadMasterSlaveObject.
            // The owners are collected with ToList first, so the removal does not run over a live
            // query of the same slaves.
            GetChildren<IPort>(typeof(ElSocketSection)).ForEach(s => s.Remove(
                s.Slaves.Select(slave => slave.SlaveOwner).OfType<IAcadMasterSlaveObject>().ToList()));
        }

        [Reflection.Property(Visible = false)]
        public bool IsTeConnected => GetConnectedTe().Any();

        private IEnumerable<IElLoadingEq> GetConnectedTe()
        {
            return GetConnectedConsumers().OfType<IElLoadingEq>();
        }

        [UgoProperty]
        public int RtmId { get; set; }

        [Reflection.PropertyOrder(195)]
        [Reflection.Property(EditorType = (typeof(SelectObjectEditor<ElSocketSelector>)), Text = ElsLocalizationDictionary.Xiams, Category = ElsLocalizationDictionary.Qhbma, ChildrenReadOnly = true, HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(ConsumerUserLoadingAssignmentByTechnicalEquipment))]
        public  TechnicalEquip TechEquipPrp
        {
            get
            {
                // The group id comes from the first connected equipment when there is one,
                // otherwise from the socket's own RtmId. The result is null when there is no
                // GxlSetter or the group found is not a TechnicalEquip.
                var teGrp = GetConnectedTe().FirstOrDefault()?.RtmId ?? RtmId;
                return GxlSetter?.FindTeGroup(teGrp) as TechnicalEquip;
            }
            set
            {
                var te = GetConnectedTe().FirstOrDefault();
                // Clearing the selection disconnects any connected equipment and sets RtmId to -1.
                if (value == null)
                {
                    if (te is not null)
                        DisconnectTe();
                    RtmId = -1;
                }
                else
                {
                    // The connection is kept when the connected equipment already belongs to the
                    // chosen group. It is dropped only when that equipment points at a different
                    // group.
                    if (te != null && te.RtmId != value.UnicId)
                        DisconnectTe();
                    LoadingAssignment = LoadingAssignment.ByTechnicalEquipment;
                    RtmId = value.UnicId;
                }
                // Persists the change after both the clearing and the choosing branch.
                Save();
            }
        }

        /// <summary>
        /// Passes the current selection to the selector delegate. Returns null when no GxlSetter is
        /// available.
        /// </summary>
        public object SelectTechEquipPrp() => GxlSetter?.SelectTeDelegate(TechEquipPrp, null);

        public IMessageBox MessageBox => _messageBox ?? (_messageBox = CwPlatform.ResolveNotNull<IMessageBox>());

        [UgoProperty]
        [Reflection.PropertyOrder(204)]
        [Reflection.Property(Text = ElsLocalizationDictionary.Vkiwc,
            Category = ElsLocalizationDictionary.Qhbma)]
        [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPower))]
        public double CosPhi
        {
            get => _cosPhi;
            set
            {
                // Out-of-range values are reset to 1, not clamped. For example, 1.2 and 0.005 both
                // become 1, while 0.85 is kept.
                if (value is > 1 or < 0.01)
                {
                    _cosPhi = 1;
                    return;
                }
                _cosPhi = value;
            }
        }

        [Reflection.PropertyOrder(200)]
        [Reflection.Property(EditorType = (typeof(GxEditor)), Text = ElsLocalizationDictionary.Geche, Category = ElsLocalizationDictionary.Qhbma)]
        [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPowerAndShowGxTrue))]
        public override GxlGroup GxlGroupPrp
        {
            // While a technical equipment group is selected, the group is read from that
            // equipment. The setter always writes the socket's own group, which is not what the
            // getter reports in that case.
            get => TechEquipPrp == null ? base.GxlGroupPrp : TechEquipPrp.GxlGroupPrp;
            set => base.GxlGroupPrp = value;
        }

        [Reflection.PropertyOrder(202)]
        [Reflection.Property(Category = ElsLocalizationDictionary.Qhbma, Text = ElsLocalizationDictionary.Alvno)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(UserLoadingAssignmentByInstalledPower))]
        public double Pnom { get; set; } = 0.1;

        public override List<IConsumerData> GetConsumerData()
        {
            // Refreshes group and RTM state first. If any consumers are attached, only their data
            // is returned, with null entries dropped, and the socket's own figures are not used.
            UpdateConsumerGxAndRtm();
            var result = new List<IConsumerData>();
            var elConsumers = GetAttachedConsumers();
            if (elConsumers.Count > 0)
            {
                foreach (var consumers in elConsumers.Select(cons => cons.GetConsumerData()))
                    result.AddRange(consumers.Where(d => d != null));

                return result;
            }

            // With no group assigned, the socket contributes no data at all.
            if (GxlGroup == null)
                return result;

            // Under ByTechnicalEquipment the socket's own power is zero. The load then comes from
            // the equipment consumer added by GetAttachedConsumers.
            double pnomExpr = this.LoadingAssignment == LoadingAssignment.ByTechnicalEquipment ? 0 : Pnom;

            var cData = InitConsumerData(pnomExpr, CosPhi);
            cData.Text = string.Format(ElsLocalizationDictionary.Abyh.GetLocalizedString(), Db.DbName);
            // In a normal calculation, the category comes from the group, and the group's CosPhi
            // replaces the socket's own when UseCos is set. In an RTM calculation the category is
            // forced to Zhi. In both cases WorkMode is derived from the final category.
            if (!GxlSetter.IsRtmCalculation)
            {
                cData.ObjCategory = GxlGroup.GxCategory;
                if(GxlGroup.UseCos)
                    cData.CosPhi = GxlGroup.CosPhi;
            }
            else
            {
                cData.ObjCategory = ElObjCategory.Zhi;
            }
            cData.WorkMode = ElWorkModeConvertor.Convert(cData.ObjCategory);

            result.Add(cData);
            return result;
        }

        public List<IElConsumer> GetAttachedConsumers()
        {
            var consumers = GetConnectedConsumers();
            // When equipment is chosen by assignment but nothing is physically connected, a
            // virtual ElSocketConsumer for that equipment is added. This lets the name, type,
            // label, comment and load paths treat the chosen equipment as attached.
            if (!IsTeConnected && LoadingAssignment == LoadingAssignment.ByTechnicalEquipment && TechEquipPrp != null)
                consumers.Add(new ElSocketConsumer(Net, AcId, TechEquipPrp, ActualPhase));

            return consumers;
        }

        protected virtual List<IElConsumer> GetConnectedConsumers()
        {
            // Returns a fresh list each call, so GetAttachedConsumers can append to it safely.
            // Only slave owners that are ElConsumer instances are kept.
            var consumers = new List<IElConsumer>();
            var ports = GetChildren<ElSocketSection>();
            foreach (var port in ports)
                consumers.AddRange(port.Slaves.Select(portSlave => portSlave.SlaveOwner).OfType<ElConsumer>());

            return consumers;
        }

        public override PhaseCountEnum ActualPoleCount()
        {
            // The pole count comes straight from the database record's phase count.
            return Db.PhaseCount;
        }

        public override string SchemaName => SchemaUgoName;

        public override string ConsumerType
        {
            get
            {
                var consumers = GetAttachedConsumers();
                if (consumers.Any())
                    return consumers.Aggregate("", (current, elConsumer) => current + elConsumer.ConsumerType + ", \r").TrimEnd(',', '\r', '\n', ' ');

                return Db.DbName;
            }
        }

        public override string ConsumerName
        {
            get
            {
                var consumers = GetAttachedConsumers();
                if (consumers.Any())
                    return consumers.Aggregate("", (current, elConsumer) => current + elConsumer.ConsumerName + ", \r").TrimEnd(',', '\r', '\n', ' ');

                return base.ConsumerName;
            }
        }

        public override string ConsumerLabel
        {
            get
            {
                var consumers = GetAttachedConsumers();
                if (consumers.Any())
                    return consumers.Aggregate("", (current, elConsumer) => current + elConsumer.ConsumerLabel + ", \r").TrimEnd(',', '\r', '\n', ' ');

                return base.ConsumerLabel;
            }
        }

        public override string ConsumerSeries => Db.DbSeries;


        public override Type PersonalUtilityType => typeof(ElSocketUtilitySet);

        /// <summary>
        /// Stores the room index, which defaults to -1. RoomIndex below reads and writes this same
        /// value.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        public int RoomIndexOrder { get; set; }

        public override int RoomIndex
        {
            get => RoomIndexOrder;
            set => RoomIndexOrder = value;
        }

        public override bool IsNominalCurrentCheckable => true;

        /// <summary>
        /// Yields 0 when there is no database record.
        /// </summary>
        public override double NominalCurrent => Db?.DbInom ?? 0;

        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            // The default graphic is one box at the origin, sized by the record's width, depth and
            // height.
            return new List<IViewPart>
            {
                new BoxViewPart(new Point3d(0, 0, 0), Db.DbWidth, Db.DbDepth, Db.DbHeight, true)
            };
        }
        public bool IsAutoRotate => true;

        [UgoProperty]
        [Reflection.PropertyOrder(200)]
        [Reflection.Property(Category = CadToolwareLocalizationDictionary.Lspga, Text = CadToolwareLocalizationDictionary.Uxrfs)]
        public ObjectMountType PlaneMountType
        {
            get
            {
                return _planeMountType;
            }
            set
            {
                // Computed before the assignment. Recalculation is skipped while serialization is
                // in progress, so loading does not move the object, and it is also skipped when
                // the value does not change.
                var needRecalc = !SerializationInProgress && _planeMountType != value;
                _planeMountType = value;
                if (needRecalc)
                    RecalcTransform();
            }
        }

        private void RecalcTransform()
        {
            // Creates a new MountTransformService on each call and applies it to this socket.
            new MountTransformService(HorizontalTraceResolver, _acadNetService).ProcessObject(this);
        }

        [UgoProperty]
        [Reflection.PropertyOrder(210)]
        public AcadObjectTransform TransformMatrix { get; set; } = new AcadObjectTransform();

        /// <summary>
        /// The position is read from the stored transform.
        /// </summary>
        public override Point3d Get3DObjectPosition()
        {
            return new Point3d(TransformMatrix.X, TransformMatrix.Y, TransformMatrix.Z);
        }

        protected override double Get3DAlphaRotation()
        {
            // The transform holds the angle in degrees, and it is converted to radians here. The
            // beta and gamma overrides below work the same way.
            return TransformMatrix.AlphaAngle.ToRadians();
        }

        protected override double Get3DBetaRotation()
        {
            return TransformMatrix.BetaAngle.ToRadians();
        }

        protected override double Get3DGammaRotation()
        {
            return TransformMatrix.GammaAngle.ToRadians();
        }
    }
}
