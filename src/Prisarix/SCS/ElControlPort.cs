/*
 * Models a control-cable port on a drawing. The port is a master object, and its first slave, when
 * that slave is a placed control panel, is the far end of the cable. It holds the database record
 * id, cable type and count, marking label and length inputs as editable or read-only properties.
 * It computes the final cable length from the stored length, a safety percentage, an extra length
 * and a rounding step, all read from static cable services. For customer marking it works out
 * which device the cable feeds, and the static MarkControlCables pass copies each port's marking
 * onto its cable segments and then refreshes its traces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using static Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet.PropertyReadOnly.PropertyReadOnly;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.SCS;

/// <summary>
/// The registered type version equals the Version constant below, so change the two together when
/// the stored layout changes.
/// </summary>
[UgoType((int)ElDevices.ControlPort, Text = WireCommonLocalizationDictionary.CONTROL_IN_LIBRARY, Version = 8)]
public sealed class ElControlPort : AcadData, ILabeledObject, IPort, IPortArchitecture, BrineRiaDoMarkingProvider
{
    public const int Version = 8;

    /// <summary>
    /// Id кабеля из БД
    /// </summary>
    [UgoProperty] public int UsingCableId { get; set; } = -1;

    private string _label = string.Empty;

    /// <summary>
    /// Признак выполнения автоматической маркировки
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.MARKING,
        Category = WireCommonLocalizationDictionary.TECHNICAL_MARKING)]
    [PropertyOrder(100)]
    [UgoProperty(DefValue = true)]
    public bool IsDoMarking { get; set; } = true;

    [PropertyOrder(200)]
    [UgoProperty(DefValue = "CONTROL")]
    [Property(Text = WireCommonLocalizationDictionary.CABEL_TYPE,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP)]
    public CableTypeEnum CableType { get; set; } = CableTypeEnum.CONTROL;

    [PropertyOrder(202)]
    [UgoProperty(DefValue = 1)]
    [Property(Text = WireCommonLocalizationDictionary.CABLE_COUNT,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP)]
    public int CableCount { get; set; } = 1;

    /// <summary>
    /// A lookup helper only: Wire writes the current DbId into it before reading its Db record.
    /// </summary>
    private readonly ElThreadedCable _cable = new();

    [UgoProperty(DefValue = -1)]
    public int PowerDbId { get; set; } = -1;

    [UgoProperty(DefValue = -1)]
    public int InfoDbId { get; set; } = -1;

    /// <summary>
    /// Static and shared by every port; RoundedCableLength reaches it through CableRoundCoef, so it
    /// must be assigned before any length is read.
    /// </summary>
    public static IElCableAddLengthService? CableInfoService;

    public ElControlPort(IAcadNet net) : base(net)
    {
        TitleName = "ElControlPort";
        // Makes the port the master side; connected panels are reached through SlaveList.
        IsMaster = true;
    }

    [SpecField(Text = PlatformLocalizationDictionary.DATA_BASE)]
    public IDbCable? Db => DbRef as IDbCable;

    protected override IDbObject EmptyDbRef()
    {
        // Used when there is no database record: the port falls back to the shared empty wire
        // object.
        return ElWire.EmptyObjRef;
    }

    protected override int GetDbId()
    {
        // DbId is itself stored in PowerDbId, so this returns PowerDbId.
        return DbId;
    }

    public override Enum Image => ObjectLib.WireCommon.Db.Images.BEROUT_PORT;

    #region IPort Members

    /// <summary>
    /// Builds a new list on every read and keeps only slave references whose object is an
    /// IPortSlave.
    /// </summary>
    List<IPortSlave> IPort.Slaves => SlaveList.Select(slaveRef => slaveRef.RefObject).OfType<IPortSlave>().ToList();

    public string GetPortName()
    {
        return ParentObject.TitleName;
    }

    void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
    {
    }

    void IPort.Remove(List<IAcadMasterSlaveObject> objList)
    {
    }

    ConnectHighlightInfo? IPort.GetHighlightInfo()
    {
        return null;
    }

    /// <summary>
    /// Formats as the owner title, a colon, then the parent's title, e.g. "Panel1: Port3".
    /// </summary>
    string IPort.OutLabel => MainOwner.TitleName + ": " + GetPortName();

    public ElControlPanel? SlavePanel
    {
        get
        {
            // Only the first slave counts. It is returned only when it is an ElControlPanel
            // attached to a node owner; otherwise the result is null.
            if (SlaveList.Count == 0)
                return default;
            ElControlPanel? panel = SlaveList[0].RefObject as ElControlPanel;
            return panel?.MainAcadNodeOwner == default ? default : panel;
        }
    }

    [UgoProperty]
    [PropertyOrder(203)]
    [Property(Text = WireCommonLocalizationDictionary.CABEL_LENGTH,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP,
        ReadOnly = true)]
    public double CableLength { get; set; }

    [UgoProperty]
    [PropertyOrder(203)]
    [Property(Text = WireCommonLocalizationDictionary.ADDITIONAL_CABEL_LENGTH,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP,
        ReadOnly = true)]
    public double AddCableLength { get; set; }

    /// <summary>
    /// A percentage from the group cable's static service; a value of 5 lengthens the cable by 5%
    /// in RoundedCableLength.
    /// </summary>
    [PropertyOrder(204)]
    [Property(Text = WireCommonLocalizationDictionary.CABEL_UNFORSEEN_COEF,
        ReadOnly = true,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP)]
    public double CableSafeCoef => ElGroupCable.CableInfoService.GetCableSafeCoef();

    /// <summary>
    /// Worked example: a length of 100 with a 5% coefficient gives 105, adding an extra 2 gives
    /// 107, and a rounding step of 5 leaves a remainder of 2, so the result is 107 - 2 + 5 = 110.
    /// </summary>
    public double RoundedCableLength
    {
        get
        {
            double retValue = CableLength;
            retValue *= 1 + (CableSafeCoef / 100);
            retValue += AddCableLength;
            // A zero rounding step turns rounding off; any other step raises the length to the
            // next multiple of the step.
            if (!CableRoundCoef.EqualsWithEpsilon(0))
            {
                double remainder = retValue % CableRoundCoef;
                // A length that is already a multiple (within epsilon) is kept, so it is not
                // pushed up a whole step.
                if (!remainder.EqualsWithEpsilon(0))
                {
                    retValue -= remainder;
                    retValue += CableRoundCoef;
                }
            }

            return retValue;
        }
    }

    public double CableRoundCoef => CableInfoService.GetControlCableRoundCoef();

    public double FullCableLength => RoundedCableLength;

    /// <summary>
    /// Rounded to two decimals for display and specification only, e.g. 110.004 shows as 110;
    /// calculations should read FullCableLength.
    /// </summary>
    [PropertyOrder(205)]
    [SpecField(Text = WireCommonLocalizationDictionary.CABEL_LENGTH)]
    [Property(Text = WireCommonLocalizationDictionary.CABEL_LENGTH,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP,
        ReadOnly = true)]
    [SuppressMessage("Minor Code Smell", "S101:Types should be named in PascalCase")]
    public double FullCableLengthPrp => Math.Round(FullCableLength, 2);
    #endregion

    [UgoProperty]
    [PropertyOrder(101)]
    [Property(Text = WireCommonLocalizationDictionary.CAEL_REFERENCE_DESIGNATION,
        Category = WireCommonLocalizationDictionary.TECHNICAL_MARKING)]
    [DynamicPropertyReadOnly(typeof(IsDoAutomaticMarking))]
    public string Label
    {
        get => _label;
        // Also raises a change for Marking, which is a view of this same field, so editors bound
        // to either one refresh.
        set
        {
            _label = value;
            NotifyPropertyChanged(nameof(Marking));
        }
    }

    string ILabeledObject.Comment { get; set; }

    /// <summary>
    /// Тып кабеля, основным понятием является его диаметр.
    /// </summary>
    [PropertyOrder(199)]
    [UgoProperty(DefValue = "MORE_42")]
    [Property(Text = WireCommonLocalizationDictionary.CABELE_ECTYPE,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP)]
    public ElControlPortTypeEnum PortType { get; set; }


    /// <summary>
    /// The public face of PowerDbId. The converter and editor offer ElWire records, chosen through
    /// ElWireSelector.
    /// </summary>
    [PropertyOrder(201)]
    [Property(Text = PlatformLocalizationDictionary.DATA_BASE,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP,
        HasResetMenuItem = true,
        EditorType = typeof(DbIdEditorModal))]
    [TypeConverter(typeof(DbIdConverterWithSelector<ElWireSelector>))]
    [RefreshProperties(RefreshProperties.All)]
    public int DbId
    {
        get => PowerDbId;
        set
        {
            // TreeText is notified only when the id actually changes, so reassigning the same id
            // raises nothing.
            if (PowerDbId != value)
                NotifyPropertyChanged(nameof(TreeText));
            PowerDbId = value;
        }
    }

    public ElWire Wire
    {
        get
        {
            // The id is copied into the helper on every read, so a changed DbId is picked up. The
            // getter throws when the id resolves to no record.
            _cable.DbId = DbId;
            return _cable.Db ?? throw new NullReferenceException();
        }
    }

    public Type DbIdType => typeof(ElWire);

    public IDataObject DbIdDataObjectSelector()
    {
        // Resolves the database proxy component from the platform and asks it to select an ElWire
        // object.
        return CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().SelectDataObject(typeof(ElWire));
    }

    /// <summary>
    /// The parent object's full title path, joined with dots.
    /// </summary>
    [Markable(WireCommonLocalizationDictionary.NODE_FROM)]
    [ColumnInfo(Name = "Позиция [от]",
        Text = WireCommonLocalizationDictionary.NODE_FROM,
        ReadOnly = true,
        ColumnNumber = 1,
        Width = 30)]
    [PropertyOrder(102)]
    [Property(Text = WireCommonLocalizationDictionary.NODE_FROM,
        Category = WireCommonLocalizationDictionary.TECHNICAL_MARKING,
        ReadOnly = true)]
    public string FromNode => ParentObject.GetFullTitleName(".");

    /// <summary>
    /// The same dotted path for the slave panel's parent; empty when no panel is connected.
    /// </summary>
    [Markable(WireCommonLocalizationDictionary.NODE_TO)]
    [ColumnInfo(Name = "Позиция [до]",
        Text = WireCommonLocalizationDictionary.NODE_TO,
        ReadOnly = true,
        ColumnNumber = 2,
        Width = 30)]
    [PropertyOrder(103)]
    [Property(Text = WireCommonLocalizationDictionary.NODE_TO,
        Category = WireCommonLocalizationDictionary.TECHNICAL_MARKING,
        ReadOnly = true)]
    public string ToNode => SlavePanel?.ParentObject.GetFullTitleName(".") ?? string.Empty;

    [Markable(WireCommonLocalizationDictionary.CUSTOMER)]
    public string CustomerMarking
    {
        get
        {
            // Returns "-" when there is no consumer device, the device's Marking when it is
            // labeled, and otherwise its title.
            var device = GetConsumerDevice();
            if (device == null)
                return "-";
            var labeled = GetConsumerDevice() as ILabeledObject;
            return labeled != null ? labeled.Marking : device.TitleName;
        }
    }
    
    [Markable(WireCommonLocalizationDictionary.SEGMENT_NUMBER)]
    public int ConsumerSegmentNumber { get; set; }

    /// <summary>
    /// Checks candidates in a fixed order and returns the first that is loading equipment: the
    /// parent, then the slave panel's parent, then the parent's TeSubSlave, then the panel parent's
    /// TeSubSlave.
    /// </summary>
    public IAcadObject GetConsumerDevice()
    {
        ILoadingEq? consumerEq = ParentObject as ILoadingEq;
        if (consumerEq != null)
            return ParentObject;
        consumerEq = SlavePanel?.ParentObject as ILoadingEq;
        if (consumerEq != null)
            return SlavePanel.ParentObject;
        ITeInfoMark? parentTeMark = ParentObject as ITeInfoMark;
        ITeInfoMark? slaveTeMark = SlavePanel?.ParentObject as ITeInfoMark;
        // consumerEq is still null here after the failed panel check, so only the parent's
        // TeSubSlave can set it.
        if (parentTeMark != null)
            consumerEq = parentTeMark.TeSubSlave as ILoadingEq;
        if (consumerEq != null)
            return parentTeMark.TeSubSlave;
        if (slaveTeMark != null)
            consumerEq = slaveTeMark.TeSubSlave as ILoadingEq;
        if (consumerEq != null)
            return slaveTeMark.TeSubSlave;
        // When none of the four candidates is loading equipment, the main owner is used.
        return MainOwner;
    }

    [Markable(WireCommonLocalizationDictionary.SEGMENT_CABLE_MARK)]
    public string ConsumerSegmentNumberDush { get; set; } = string.Empty;

    [Markable(WireCommonLocalizationDictionary.SEGMENT_LINE_MARK)]
    public string ConsumerSegmentNumberDot { get; set; } = string.Empty;

    [UgoProperty(DefValue = true)]
    [Property(Text = PlatformLocalizationDictionary.SPECIFICATION,
        Category = WireCommonLocalizationDictionary.NETS_DATA_GROUP)]
    public bool IsSpec { get; set; } = true;

    /// <summary>
    /// An alias for Label, so writes go through Label's change notification.
    /// </summary>
    public string Marking
    {
        get => Label;
        set => Label = value;
    }

    public List<ITraceSegment> TraceList { get; } = new();

    public List<ScsSegmentCable> CableSegList { get; } = new();

    public static void MarkControlCables(IAcadNet net)
    {
        // Only ElControlPort nodes take part; every other node in the net is skipped.
        foreach (INode node in net.Nodes)
            if (node is ElControlPort edl)
            {
                foreach (ScsSegmentCable cableSegment in edl.CableSegList)
                {
                    // Segments with marking turned off keep their own marking.
                    if (!cableSegment.IsDoMarking)
                        continue;
                    cableSegment.Marking = edl.Marking;
                }

                // Traces are modified after the segment markings change; traces with no real
                // object are skipped.
                foreach (ITraceSegment trace in edl.TraceList)
                    trace.RealTrace?.Modify();
            }
    }
}


/// <summary>
/// Tells the DbId selector to offer ElWire objects.
/// </summary>
public class ElWireSelector : IObjectTypeSelector
{
    public Type SelectType()
    {
        return typeof(ElWire);
    }
}
