/*
 * Models an electrical single box as a vertical cable object that acts as a slave. Its child
 * ElFider supplies cable outs, ports and switching gadgets, while a child ElFiderSlave links it to
 * a master fider. Specification reports merge the base report objects with the fider's accepted
 * gadgets, the chosen casing and the fider's utilities. Phase threads are built from the child
 * fider's phase value plus earthing threads from IElEarthingService, and are cached until
 * ClearPhaseThreads runs. Position marking follows the first slave of the fider's cable out
 * through further ITeInfoMark objects, sharing a visited list so cycles stop the walk.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Utils;
using System.Text;
using Prisarix.Reflection;
using Prisarix.Graphic.Interfaces;
using Prisarix.Data.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.CAE.Model.BoM.Spec;
using System.Linq;
using Prisarix.Kit.Reflection;

namespace Prisarix.Electrica;

[EvosProductInstanceAttribute(typeof(SimpleDbProductInstancePublisher))]
public class ElSingleBox : ScsVerticalCableObject, IFiderObject, IWireThreadObject, IElBox, ITrainSupport, IScsVerticalWireTraceSegment, IStructureCompose, IBuildingInfoMark, IScsWireTraceSegment, ILabeledObject, IControlPortObject, ICaeDevice, IRoomSlave, IPortSlave, ITeInfoMark
{
    /// <summary>
    /// Resolved once in the constructor; RequiredPhaseThreads uses it to append earthing threads.
    /// </summary>
    private readonly IElEarthingService _elEarthingService;
    public const int Version = 15;


    public ElSingleBox(IAcadNet net)
        : base(net)
    {
        // Starts with no cached threads, so the first read of RequiredPhaseThreads builds them.
        PhaseThreads = null;
        IsSlave = true;
        _elEarthingService = CwPlatform.ResolveNotNull<IElEarthingService>();
    }

    protected override IDbGraphicProvider DbGraphicProvider
    {
        get
        {
            // Graphics come from the casing's database entry only once a DbId is set; -1 means no
            // casing chosen and gives null.
            return UsingCasing != null && UsingCasing.DbId != -1 ? UsingCasing.Db : null;
        }
    }

    protected override int GetDbId()
    {
        return DbId;
    }

    protected override string GetTooltipString()
    {
        StringBuilder str = new StringBuilder();
        str.Append($"{TitleName} ({BoxFiderNameNcuOrDbName})\n");
        str.Append(string.Format(ElsLocalizationDictionary.SCSMVLineTooltip.GetLocalizedString(), DoubleParser.ToString(MountingHeightMm, null)) + "\n");
        // The casing line is added only for a non-negative casing id, so the default -1 leaves it
        // out.
        if (UsingCasing != null && UsingCasingDbId >= 0)
        {
            str.Append(string.Format(ElsLocalizationDictionary.UsingCasingTooltip.GetLocalizedString(), UsingCasing.Db.DbName));
            str.AppendLine();
        }

        return str.ToString();
    }

    public ElFider Fider
    {
        get { return GetChild<ElFider>(); }
    }

    public ElFider GetMasterFider()
    {
        // The master is reached through the ElFiderSlave child, not the ElFider child; the result
        // is null when the slave or its master is missing, or when the master is not an ElFider.
        var fs = GetChild<ElFiderSlave>();
        return fs?.Master as ElFider;
    }

    ICaeFider IFiderObject.GetFider()
    {
        return GetMasterFider();
    }

    public virtual bool IsSafeDevice
    {
        get
        {
            return true;
        }
    }

    [PropertyOrder(130), UgoProperty]
    [Property(Text = WireCommonLocalizationDictionary.EarthingMode, Category = PlatformLocalizationDictionary.Common)]
    public EarthingObjectMode EartingMode { get; set; }


    [UgoProperty]
    public int UsingCasingDbId
    {
        get
        {
            return _usingCasingDbId;
        }

        set
        {
            // Both the stored id and the casing object's DbId change together, keeping UsingCasing
            // and UsingCasingDbId in step.
            _usingCasingDbId = value;
            _usingCasing.DbId = value;
        }
    }

    private int _usingCasingDbId = -1;
    /// <summary>
    /// This instance is never replaced: the UsingCasing setter only copies the incoming DbId into
    /// it, so references held elsewhere stay current.
    /// </summary>
    private readonly ElCasing _usingCasing = new();

    [PropertyOrder(120)]
    [Property(Text = ElsLocalizationDictionary.UsingCasing, Category = PlatformLocalizationDictionary.Common, HasResetMenuItem = true)]
    [Editor(typeof(DbEditorNewObjectNotFiltred), typeof(UITypeEditor))]
    public ElCasing UsingCasing
    {
        get { return _usingCasing; }
        set
        {
            // A null value resets the id to -1, which the rest of the class reads as no casing.
            UsingCasingDbId = value?.DbId ?? -1;
        }
    }

    private string _label = string.Empty;

    [PropertyOrder(100), UgoProperty]
    [Property(Text = PlatformLocalizationDictionary.Id, Category = PlatformLocalizationDictionary.Marking)]
    [SpecField(Text = PlatformLocalizationDictionary.Id)]
    public override string Label
    {
        get
        {
            return _label;
        }

        set
        {
            _label = value;
            // The label also becomes the title that opens the tooltip.
            TitleName = value;
        }
    }

    [PropertyOrder(120)]
    [UgoProperty]
    [Property(Text = PlatformLocalizationDictionary.Comment, Category = PlatformLocalizationDictionary.Marking)]
    [SpecField(Text = PlatformLocalizationDictionary.Comment)]
    public override string Comment { get; set; }

    public override bool IsSingleOut
    {
        get { return true; }
    }

    public override List<ScsCableOut> CabelOuts
    {
        get
        {
            // Outs of the child fider come first, then outs held directly by the box.
            List<ScsCableOut> lst = new List<ScsCableOut>();

            var fider = Fider;
            if (fider != null)
            {
                lst.AddRange(fider.GetChildren<ScsCableOut>());
            }

            lst.AddRange(GetChildren<ScsCableOut>());

            return lst;
        }
    }

    [PropertyOrder(110)]
    [UgoProperty(DefValue = true)]
    [Property(Text = PlatformLocalizationDictionary.DoMarking, Category = PlatformLocalizationDictionary.Marking)]
    public override bool IsDoMarking { get; set; } = true;

    public override string Category
    {
        get { return ElsLocalizationDictionary.CatecoryElectrica.GetLocalizedString(); }
    }

    CwColor IPortSlave.TextColor
    {
        get
        {
            // Black means no slave link, green means linked to a master, and magenta means a slave
            // that has no master.
            var childSlave = GetChild<ElFiderSlave>();
            if (childSlave == null)
            {
                return CwColors.Black;
            }

            return childSlave.Master != null
                ? CwColors.Green
                : CwColors.Magenta;
        }
    }

    public List<IPort> PortList
    {
        get
        {
            var ports = new List<IPort>();

            // Only the first ScsCableOut of the fider becomes a port; without a fider the list is
            // empty.
            var scsCableOut = Fider?.GetChild<ScsCableOut>();
            if (scsCableOut != null)
            {
                ports.Add(scsCableOut);
            }

            return ports;
        }
    }

    public bool IsDictate
    {
        get { return false; }
    }

    public bool IsPortExpandable
    {
        get { return true; }
    }

    public override int DbId
    {
        // The box itself reports no database id and ignores writes, so GetDbId also yields -1;
        // casing data is reached through UsingCasing.
        get { return -1; }
        set
        {
        }
    }

    public Type DbIdType
    {
        get { return EmptyDbRef().GetType(); }
    }

    public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        var fider = Fider;

        var specObjects = base.GetChildReportObjects(specFiltersInfo);
        if (fider == null)
        {
            return specObjects;
        }

        // Gadgets are added before the box's own filter check, so they can appear in the report
        // even when the box itself is filtered out.
        if (CheckFiderGadgetForSpec(fider.KnifeSwitch, specFiltersInfo))
        {
            specObjects.Add(fider.KnifeSwitch);
        }

        if (CheckFiderGadgetForSpec(fider.SafeAutomat, specFiltersInfo))
        {
            specObjects.Add(fider.SafeAutomat);
        }

        if (CheckFiderGadgetForSpec(fider.SafeFuse, specFiltersInfo))
        {
            specObjects.Add(fider.SafeFuse);
        }

        if (CheckFiderGadgetForSpec(fider.Starter, specFiltersInfo))
        {
            specObjects.Add(fider.Starter);
        }

        if (CheckFiderGadgetForSpec(fider.FrequenceTransformer, specFiltersInfo))
        {
            specObjects.Add(fider.FrequenceTransformer);
        }


        // From here on, the casing and utility objects are added only when the box passes the
        // filter.
        if (!specFiltersInfo.ShowObject(this))
        {
            return specObjects;
        }

        if (UsingCasing != null && UsingCasing.DbId != -1)
        {
            specObjects.Add(UsingCasing);
        }


        if (fider.PersonalUtility != null)
        {
            specObjects.AddRange(fider.PersonalUtility.GetChildReportObjects(specFiltersInfo));
        }

        if (fider.DbUtility != null)
        {
            specObjects.AddRange(fider.DbUtility.GetChildReportObjects(specFiltersInfo));
        }

        return specObjects;
    }

    private bool CheckFiderGadgetForSpec(ElFiderGadget fiderGadget, IMarkersFiltersInfo specFiltersInfo)
    {
        if (fiderGadget == null)
        {
            return false;
        }

        // Markers are copied from the box before the validity and filter checks, so this copy
        // happens whether or not the gadget is then accepted.
        fiderGadget.CopyMarkersFromObjectIfEmpty(this);

        if (!fiderGadget.IsValidDbRef())
        {
            return false;
        }

        return specFiltersInfo.ShowObject(fiderGadget);
    }


    public override bool IsSpec
    {
        get { return true; }
        set
        {
        }
    }


    private List<ElPhaseThread> PhaseThreads { get; set; }


    void IWireThreadObject.ClearPhaseThreads()
    {
        PhaseThreads = null;
    }


    List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
    {
        get
        {
            // Reuses the cached list until ClearPhaseThreads sets it back to null.
            if (PhaseThreads != null)
            {
                return PhaseThreads;
            }

            var fider = GetMasterFider();
            if (fider == null)
            {
                // Without a master fider an empty list is returned and nothing is cached, so the
                // next read tries again.
                return new List<ElPhaseThread>();
            }

            // By default threads refer to the master fider and an empty GlobalId; a linked
            // ScsCableSlave instead supplies its master's id and that master's parent id.
            var parentId = fider.AcId;
            var masterId = new GlobalId();
            var slave = GetChild<ScsCableSlave>();
            if (slave != null && slave.Master != null)
            {
                masterId = slave.Master.AcId;
                parentId = slave.Master.ParentObject.AcId;
            }

            List<ElPhaseThread> thrList = new List<ElPhaseThread>();
            var fdr = Fider;
            if (fdr != null)
            {
                // ABC gives three threads A, B and C; any other phase value gives one thread of
                // its own type. For example, ABC yields three phase threads, and the earthing
                // service is then asked with a count of 3.
                if (fdr.PhaseVal == ElPhaseEnum.ABC)
                {
                    thrList.Add(new ElPhaseThread(parentId, masterId, ThreadLabel.A));
                    thrList.Add(new ElPhaseThread(parentId, masterId, ThreadLabel.B));
                    thrList.Add(new ElPhaseThread(parentId, masterId, ThreadLabel.C));
                }
                else
                {
                    thrList.Add(new ElPhaseThread(parentId, masterId, fdr.PhaseVal.GetThreadType()));
                }
            }

            // Earthing threads follow the phase threads and share their parent and master ids; the
            // count passed is the number of phase threads, which is 0 when the box has no child
            // fider.
            foreach (var tl in _elEarthingService.GetThreadEarth(thrList.Count, EartingMode, false))
            {
                thrList.Add(new ElPhaseThread(parentId, masterId, tl));
            }

            PhaseThreads = thrList;

            return thrList;
        }
    }


    string IElBox.DbName
    {
        get { return DbName; }
    }

    protected virtual string DbName
    {
        get
        {
            return UsingCasing.IsValidDbRef() ? UsingCasing.Db.DbName : string.Empty;
        }
    }

    string IElBox.DbSeries
    {
        get { return BoxFiderDbSeries; }
    }

    protected virtual string BoxFiderDbSeries
    {
        get
        {
            // Uses the casing's DbName as the series value; empty when the casing reference is not
            // valid.
            return !UsingCasing.IsValidDbRef() ? string.Empty : UsingCasing.Db.DbName;
        }
    }

    string IElBox.Marking
    {
        get { return Label; }
    }

    string IElBox.BoxFiderType
    {
        get { return BoxFiderType; }
    }

    protected virtual string BoxFiderType
    {
        get { return string.Empty; }
    }

    string IElBox.BoxFiderIn
    {
        get { return BoxFiderIn; }
    }

    protected virtual string BoxFiderIn
    {
        get
        {
            return string.Empty;
        }
    }

    string IElBox.NkuName
    {
        get { return BoxFiderNameNcuOrDbName; }
    }

    /// <summary>
    /// Empty here; derived classes can override it, and its value fills the parentheses in the
    /// tooltip.
    /// </summary>
    protected virtual string BoxFiderNameNcuOrDbName
    {
        get
        {
            return string.Empty;
        }
    }

    public IAcadObject TeSubSlave
    {
        get
        {
            var cblOut = Fider?.GetChild<ScsCableOut>();
            if (cblOut == null)
            {
                return null;
            }

            // Only the first slave of the cable out is used; the loop returns on its first pass.
            foreach (var slave in cblOut.Slaves)
            {
                return slave.MainAcadNodeOwner;
            }

            return null;
        }
    }

    [Markable(WireCommonLocalizationDictionary.PositionInNetworkDiagram)]
    public string TePosition
    {
        get
        {
            // Each read starts a new walk with an empty visited list.
            return GetTePosition(new List<ITeInfoMark>());
        }
        set
        {
        }
    }

    public string GetTePosition(List<ITeInfoMark> list)
    {
        // Reached when this box was already visited in the current walk; a localized text is
        // returned instead of looping.
        if (list.Contains(this))
        {
            return ElsLocalizationDictionary
                .PathPositionTitleRegularExpressionPatternCord.GetLocalizedString();
        }

        var obj = ((ITeInfoMark)this).GetTeObject(list);
        if (obj == null)
        {
            // "X" marks a chain that ends without any target object.
            return "X";
        }

        // Labeled objects give their Marking; others give their TitleName.
        if (obj is ILabeledObject)
        {
            return (obj as ILabeledObject).Marking;
        }

        return obj.TitleName;
    }

    IAcadObject ITeInfoMark.GetTeObject(List<ITeInfoMark> list)
    {
        // A box already seen in this walk ends the chain with null, which stops cycles.
        if (list.Contains(this))
        {
            return null;
        }

        list.Add(this);

        var recvr = TeSubSlave;
        if (recvr == null)
        {
            return null;
        }

        // Another ITeInfoMark continues the walk with the same list, so the search runs until it
        // reaches an object that is not an ITeInfoMark, a dead end, or a repeat.
        if (recvr is ITeInfoMark)
        {
            return (recvr as ITeInfoMark).GetTeObject(list);
        }

        return recvr;
    }

    string ITeInfoMark.TePositionNumber
    {
        get { return _tePositionNumber; }
        set
        {
            _tePositionNumber = value;
        }
    }

    private string _tePositionNumber = string.Empty;


    [Markable(WireCommonLocalizationDictionary.PositionInNetworkDiagramNoPoints)]
    public string TeNumber
    {
        get
        {
            // With no number set, TeNumber falls back to "1" while the point and dash forms stay
            // empty; with "3" the three give "3", ".3" and "-3".
            if (string.IsNullOrEmpty(_tePositionNumber))
            {
                return "1";
            }

            return _tePositionNumber;
        }
    }

    [Markable(WireCommonLocalizationDictionary.PositionInNetworkDiagramPoint)]
    public string TeNumberPoint
    {
        get
        {
            // No number means no suffix at all, so the marking text does not end in a bare point.
            if (string.IsNullOrEmpty(_tePositionNumber))
            {
                return string.Empty;
            }

            return "." + _tePositionNumber;
        }
    }

    [Markable(WireCommonLocalizationDictionary.PositionInNetworkDiagramDefice)]
    public string TeNumberDash
    {
        get
        {
            // As with TeNumberPoint, an empty number yields an empty string rather than a lone
            // dash.
            if (string.IsNullOrEmpty(_tePositionNumber))
            {
                return string.Empty;
            }

            return "-" + _tePositionNumber;
        }
    }
}
