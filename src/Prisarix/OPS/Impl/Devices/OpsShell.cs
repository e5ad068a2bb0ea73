/*
 * Represents a shell device that holds other OPS devices as children and exposes them as
 * equipment, ports, labels, tooltip lines and report objects. It is built as a slave device that
 * does not rename its content. When no container is given, it takes one from the platform, and it
 * falls back to an empty DbOpsShell record. Four spacing limits and an inside-cable length live in
 * backing fields whose setters drop negative values. Its floor mark comes from ShellNumber, its
 * specification flag is pushed down to every descendant specification object, and its stretch
 * sizes come from the Db width and depth.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Platform.Localization;

#endregion

namespace Prisarix.OPS.Impl.Devices
{
    [UgoType(5047, Version = Version, Text = WireCommonLocalizationDictionary.OpsShellText)]
    [MainImplementedInterface(typeof(IOpsShell), DeviceCreateType.Bus)]
    public sealed class OpsShell : OpsDevice, IOpsShell
    {
        public const int Version = 23;

        #region Declaration

        /// <summary>
        /// Spacing defaults used until the matching property is set; each setter keeps the old
        /// value when given a negative number.
        /// </summary>
        private int _horizontalLimitBetweenShellAndDevice = 50;
        private int _verticalLimitBetweenShellAndDevice = 50;


        private int _horizontalLimitBetweenDevices = 50;
        private int _verticalLimitBetweenDevices = 50;
        /// <summary>
        /// Length of cable inside the shell, defaulting to 1; like the spacing limits, negative
        /// values are ignored.
        /// </summary>
        private double _cableLengthInsideShell = 1;

        #endregion

        /// <inheritdoc cref="AcadPrototypeObject.Db"/>
        public new DbOpsShell Db => DbRef as DbOpsShell;


        #region Constructor

        /// <summary>
        /// Marks the shell as a slave that is not a master and does not rename its content,
        /// whatever the base constructor set.
        /// </summary>
        public OpsShell(IAcadNet net, IContainer container)
            : base(net, container)
        {
            IsRenamingContent = false;
            IsMaster = false;
            IsSlave = true;
        }

        /// <summary>
        /// Resolves the container from the platform, so a container must be registered before this
        /// constructor runs.
        /// </summary>
        public OpsShell(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        /// <summary>
        /// Supplies the shared empty DbOpsShell record as the fallback Db object.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbOpsShell.EmptyObjRef;
        }


        #endregion

        #region Properties

        /// <summary>
        /// Stored as a string with default "0"; it is what NumberInFloorMark reads back.
        /// </summary>
        [UgoProperty(DefValue = "0")]
        [Property(Text = WireCommonLocalizationDictionary.ObjNumberInFloorText, Category = PlatformLocalizationDictionary.ES_Operating)]
        [Markable(WireCommonLocalizationDictionary.ObjNumberInFloorText)]
        public string ShellNumber { get; set; } = "0";

        public override bool IsDoMarking { get; set; } = true;

        [UgoProperty(DefValue = true)]
        [Obsolete]
        public bool IsStretchPrp { get; set; } = true;

        [PropertyOrder(102)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.HorizontalLimitBetweenShellAndDevice, Category = PlatformLocalizationDictionary.PD_Common, Application = new[] { ApplicationTypeEnum.Otsu })]
        public int HorizontalLimitBetweenShellAndDevice
        {
            get { return _horizontalLimitBetweenShellAndDevice; }
            // A negative value leaves the field unchanged without any error, so setting -5 keeps
            // the current value, for example 50.
            set
            {
                if (value >= 0)
                {
                    _horizontalLimitBetweenShellAndDevice = value;
                }
            }
        }

        [PropertyOrder(102)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.VerticalLimitBetweenShellAndDevice, Category = PlatformLocalizationDictionary.PD_Common, Application = new[] { ApplicationTypeEnum.Otsu })]
        public int VerticalLimitBetweenShellAndDevice
        {
            get { return _verticalLimitBetweenShellAndDevice; }
            set
            {
                if (value >= 0)
                {
                    _verticalLimitBetweenShellAndDevice = value;
                }
            }
        }

        [PropertyOrder(102)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.LimitBetweenDevices, Category = PlatformLocalizationDictionary.PD_Common, Application = new[] { ApplicationTypeEnum.Otsu })]
        public int HorizontalLimitBetweenDevices
        {
            get { return _horizontalLimitBetweenDevices; }
            set
            {
                if (value >= 0)
                {
                    _horizontalLimitBetweenDevices = value;
                }
            }
        }

        [PropertyOrder(102)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.VerticalLimitBetweenDevices, Category = PlatformLocalizationDictionary.PD_Common, Application = new[] { ApplicationTypeEnum.Otsu })]
        public int VerticalLimitBetweenDevices
        {
            get { return _verticalLimitBetweenDevices; }
            set
            {
                if (value >= 0)
                {
                    _verticalLimitBetweenDevices = value;
                }
            }
        }

        [PropertyOrder(103)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.CableLengthInsideShell, Category = PlatformLocalizationDictionary.PD_Common, Application = new[] { ApplicationTypeEnum.Otsu })]
        public double CableLengthInsideShell
        {
            get { return _cableLengthInsideShell; }
            set
            {
                if (value >= 0)
                {
                    _cableLengthInsideShell = value;
                }
            }
        }

        /// <summary>
        /// Alias for IsDoMarking. It shows on the property page under its own text, with a stored
        /// default of false.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.SG_Output, Category = PlatformLocalizationDictionary.ES_Operating)]
        [PropertyOrder(104)]
        [UgoProperty(DefValue = false)]
        public bool IsDoMarkingShell
        {
            get => IsDoMarking;
            set => IsDoMarking = value;
        }

        /// <summary>
        /// Reading returns ShellNumber, while writing goes to the base property, so setting this
        /// does not change ShellNumber or what is read back.
        /// </summary>
        public override string NumberInFloorMark
        {
            get => ShellNumber;
            set => base.NumberInFloorMark = value;
        }

        #endregion

        #region IOpsShell Members

        public List<IOpsDevice> GetEquipment()
        {
            return GetChildren<IOpsDevice>();
        }

        #endregion

        /// <summary>
        /// Builds the label line, then the canal part, then the formatted label and Db name, then
        /// one line for each direct child node's own tooltip.
        /// </summary>
        protected override string GetTooltipString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Label + "\n");
            AppendCanalTooltip(builder);
            builder.AppendFormat(WireCommonLocalizationDictionary.DbDevicename.GetLocalizedString(), Label, Db.DbName);
            builder.AppendLine();
            foreach (IAcadNode dev in GetChildren<IAcadNode>())
            {
                builder.AppendLine(dev.GetObjectTooltip());
            }
            return builder.ToString();
        }



        /// <summary>
        /// One entry per direct child device: its Marking when it is a labeled object, otherwise
        /// its TitleName, in child order.
        /// </summary>
        public List<string> EquipmentLabel
        {
            get
            {
                List<string> list = new List<string>();
                foreach (IOpsDevice equip in GetEquipment())
                {
                    ILabeledObject lab = equip as ILabeledObject;
                    if(lab != null)
                        list.Add(lab.Marking);
                    else
                        list.Add(equip.TitleName);
                }
                return list;
            }
        }
        [PropertyOrder(190)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.AcadRefuse, Category = PlatformLocalizationDictionary.ES_Operating)]
        public override bool IsSpec
        {
            get
            {

                return base.IsSpec;
            }
            // Stores the flag on the shell, then copies it to every specification object at any
            // depth below it; the getter reads only the shell's own flag.
            set
            {
                base.IsSpec = value;
                foreach (var spec in GetChildrenRecursively<IDbSpecificationObject>())
                {
                    spec.IsSpec = value;
                }
            }
        }

        public override bool IsCanAddToObj => true;

        public override Enum Image => ObjectLib.WireCommon.Db.Images.OpsShell;

        public override bool IsMasterDevice => true;

        public override List<IPort> PortList => GetChildren<IPort>();

        public override string SlaveName => Label;

        public override string Category => WireCommonLocalizationDictionary.ObjClassFireSignal.GetLocalizedString();

        /// <summary>
        /// Only direct children count for reports, minus utility material sets and SCS canals.
        /// </summary>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return GetChildren<IDbSpecificationObject>()
                .Where(x => !(x is CaeMaterialUtilitySet || x is IScsCanal)).ToList();
        }

        /// <summary>
        /// Unlike PortList, which returns IPort children, this returns the child devices that are
        /// Acad objects.
        /// </summary>
        public List<IAcadObject> Ports => GetEquipment().OfType<IAcadObject>().ToList();

        double IStretchObject.StretchSizeX 
        { 
            get
            { 
                // Widths below 50 count as no stretch, so a width of 40 gives 0, while 50 or more
                // is returned as is.
                if (Db == null || Db.DbWidth < 50)
                {
                    return 0;
                }
                return Db.DbWidth;
            }
        }

       

        double IStretchObject.StretchSizeY
        {
            get
            {
                // Same rule as the X size, applied to the depth: a depth of 30 gives 0 and a depth
                // of 120 gives 120.
                if (Db == null || Db.DbDepth < 50)
                {
                    return 0;
                }
                return Db.DbDepth;
            }
        }

        /// <summary>
        /// Explicit interface implementation that passes both reading and writing straight to the
        /// base ObjectLabel.
        /// </summary>
        string IOpsDevice.ObjectLabel 
        {
            get { return base.ObjectLabel; }
            set
            {
                base.ObjectLabel = value;
            }     
        }

        /// <summary>
        /// Returns the untyped base Db for IBusDevice callers, whereas the public Db property casts
        /// it to DbOpsShell and can yield null.
        /// </summary>
        IDbObject IBusDevice.Db => base.Db;
    }
}
