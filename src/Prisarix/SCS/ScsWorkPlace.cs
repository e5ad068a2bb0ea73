/*
 * Models a work place, the point where communication cables connect to active equipment, as a room
 * slave and port slave. Its port list combines the ports of child port objects with direct child
 * ports. Marking notes, tooltip, text color, thread types and specification rows are all derived
 * from that list. Catalog data comes through Db, which is resolved from the DbId held in the
 * UgoDbId property. Changing the mount plane recalculates TransformMatrix through
 * MountTransformService, and the 3D position and rotations are read back from that matrix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Module;
using Prisarix.CAE.ObjectMount;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.WorkPlaces;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ObjectMount;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.SCS.Db.DbWpHolder;

namespace Prisarix.SCS;

/// <summary>
/// Точка подключения кабелей связи
/// с активными элементами
/// </summary>
[SpecTableRoot]
[UgoType(
    2007,
    Version = Version,
    Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.TermWorkPlace)]
[CustomCreator(typeof(ScsWorkPlaceUgoCreator))]
[EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
[NoteTable(
    Text = CaeProjectLocalizationDictionary.TermWorkPlaces)]
public sealed class ScsWorkPlace : ScsVerticalCableObject, IRoomSlave, IPortSlave, IRoomSlavePortsProvider, IDbSpecificationObject, IDbIdProvider, ILabeledObject, IPortMasterSlave, IPortArchitecture, IAutoRotateOnInstall, INotRotatableDuringInsert, IPlaneMountObject
{
    /// <summary>
    /// Passed to the UgoType attribute as the stored object version.
    /// </summary>
    public const int Version = 18;

    /// <summary>
    /// Resolved once in the constructor and reused by every RecalcTransform call.
    /// </summary>
    private readonly IAcadNetService _acadNetService;
    private string _markName;
    private bool _isSpec;
    private ObjectMountType _planeMountType;
    /// <summary>
    /// The object always starts as a slave and not a master, with a fresh GlobalId and content
    /// renaming switched off.
    /// </summary>
    public ScsWorkPlace(IAcadNet net) : base(net)
    {
        _acadNetService = CwPlatform.ResolveNotNull<IAcadNetService>();
        AcId = new GlobalId();
        IsMaster = false;
        IsSlave = true;
        IsRenamingContent = false;
    }

    /// <summary>
    /// -1 is the default and the serialized default. The value is also exposed as
    /// IRoomSlave.RoomIndex, and ScsRoomWpSort orders work places by it.
    /// </summary>
    [UgoProperty(DefValue = -1)]
    public int RoomUserIndex { get; set; } = -1;

    protected override string ContentNameDefault => WireCommonLocalizationDictionary.TermWorkPlace.GetLocalizedString();

    [PropertyOrder(100)]
    [UgoProperty]
    public string WorkPlaceName { get; set; } = String.Empty;
    /// <summary>
    /// Falls back to an empty string when DbRef is not a work place catalog record.
    /// </summary>
    public string WorkPlaceDbName
    {
        get
        {
            return Db == null ? 
                String.Empty : 
                Db.DbName;
        }
    }
        
    [PropertyOrder(101)]
    public string Mark => Db.Mark;

    /// <summary>
    /// Идентификатор (маркировка)
    /// </summary>
    [PropertyOrder(102)]
    [Reflection.PropertyAttribute(
        Text = ObjectLibScsLocalizationDictionary.TermMarkName,
        Category = PlatformLocalizationDictionary.GroupBasic)]
    [UgoProperty]
    public string MarkName
    {
        get => _markName;
        // Each assignment also sets TitleName and raises OnObjectChanged. ILabeledObject.Marking
        // and SetMarkNameWithNoteSupport both write through this setter.
        set
        {
            _markName = value;
            TitleName = value;
            OnObjectChanged();
        }
    }

    /// <summary>
    /// Builds each port's full cord mark as CordMark, a hyphen, then PortName. For example, cord
    /// mark C1 on port X2 gives C1-X2.
    /// </summary>
    [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
    public void MarkPortCords()
    {
        foreach (var p in WpPorts)
            p.CordMarkFull = p.CordMark + "-" + p.PortName;
    }
    public void SetMarkNameWithNoteSupport(string mName)
    {
        MarkName = mName;
    }
    /// <summary>
    /// Обязательные поля для маркировки в виде примечаний
    /// </summary>
    [NoteField(
        Text = ObjectLibScsLocalizationDictionary.TermLabelNote)]
    public List<string> LabelNote
    {
        // Without per-port marking, returns a single entry holding MarkName. With it, returns one
        // port name per port in WpPorts order, or an empty list when there are no ports.
        get
        {
            var result = new List<string>();
            if (!DirPortMark)
            {
                result.Add(MarkName);
                return result;
            }

            foreach (var port in WpPorts)
            {
                var portName = port.PortName;
                result.Add(portName);
            }
            return result;
        }
    }

    /// <summary>
    /// Checks sources in order. It returns MarkName without per-port marking, then a non-empty
    /// PortMarkName. Only when both fail does it join the ports' MaskPrp values with ", ". For
    /// example, masks A1 and A2 give "A1, A2", and no ports give an empty string.
    /// </summary>
    public string LabelNoteStr
    {
        get
        {
            if (!DirPortMark) return MarkName;
            var reg = PortMarkName;
            if (!String.IsNullOrEmpty(reg)) return reg;
            var s = string.Empty;
            foreach (var port in WpPorts)
            {
                var mask = port.MaskPrp;
                if (s != string.Empty)
                    s += ", ";
                s += mask;
            }
            return s;
        }
    }

    private string LevelNote
    {
        get
        {
            // Inserts MountingHeightMm, formatted by DoubleParser, into the localized
            // mounting-height pattern.
            return String.Format(
                PlatformLocalizationDictionary.LsMountingHeightMm.GetLocalizedString(),
                DoubleParser.ToString(MountingHeightMm, null));
        }
    }

    [UgoProperty]
    [Reflection.PropertyAttribute(
        Text = ObjectLibScsLocalizationDictionary.PropertyNameNumRoomIndex,
        Category = ObjectLibScsLocalizationDictionary.DocCategoryService,
        ReadOnly = true)]
    [Markable(ObjectLibScsLocalizationDictionary.PropertyNameNumRoomIndex)]
    public int NumRoomIndex { get; set; } = 1;

    [UgoProperty]
    [Reflection.PropertyAttribute(
        Text = ObjectLibScsLocalizationDictionary.PropertyNameNumFloorIndex,
        Category = ObjectLibScsLocalizationDictionary.DocCategoryService,
        ReadOnly = true)]
    [Markable(ObjectLibScsLocalizationDictionary.PropertyNameNumFloorIndex)]
    public int NumFloorIndex { get; set; }

    [PropertyOrder(120)]
    [UgoProperty]
    [Reflection.PropertyAttribute(
        Text = PlatformLocalizationDictionary.GdDescription,
        Category = PlatformLocalizationDictionary.GroupBasic)]
    public string Description { get; set; } = String.Empty;

    [PropertyOrder(104)]
    [Reflection.PropertyAttribute(
        Text = ObjectLibScsLocalizationDictionary.TermDirPortMark,
        Category = PlatformLocalizationDictionary.GroupBasic,
        ReadOnly = true)]
    public bool DirPortMark => Db.DirPortMark;

    [Reflection.PropertyAttribute(
        Text = PlatformLocalizationDictionary.LsDoMarking,
        Category = PlatformLocalizationDictionary.GroupBasic)]
    [PropertyOrder(105)]
    [UgoProperty(DefValue = true)]
    public override bool IsDoMarking { get; set; } = true;

    [PropertyOrder(103)]
    [UgoProperty]
    [Reflection.PropertyAttribute(
        Text = ObjectLibScsLocalizationDictionary.TermPortMarkName,
        Category = PlatformLocalizationDictionary.GroupBasic,
        ReadOnly = true)]
    public string PortMarkName { get; set; } = "X";

    [UgoProperty]
    [NoteField(
        Text = ObjectLibScsLocalizationDictionary.TermMountHeight)]
    [Obsolete]
    public double MountHeight { get; set; }

    /// <summary>
    /// Builds a new list on every read. The ports of each child ScsPortObject come first, then the
    /// direct child ScsPort objects.
    /// </summary>
    public List<ScsPort> WpPorts
    {
        get
        {
            List<ScsPort> result = new List<ScsPort>();
            foreach (var item in PortObjectList)
            {
                result.AddRange(item.PortList);
            }

            result.AddRange(GetChildren<ScsPort>());
            return result;
        }
    }

    public List<ScsPortObject> PortObjectList => GetChildren<ScsPortObject>();

    protected override string GetTooltipString()
    {
        // The first line is the mark name, followed by one line per port in the form name(type,
        // cord, master panel). A missing port type or cord is written as an empty string.
        var tip = MarkName + "\n";
        foreach (var port in WpPorts)
        {
            var type = port.PortType == null ? string.Empty : port.PortType.PortType;
            var cord = port.UsingCord == null || port.UsingCord.Db == null ? string.Empty : port.UsingCord.Db.ShortName;
            tip += $"{port.PortName}({type}, {cord}, {port.MasterPanelName})\n";
        }

        return tip;
    }

    public override Enum Image => Prisarix.ObjectLib.SCS.Db.Images.WorkPlace;

    string IPortSlave.SlaveName => MarkName;

    string IPortSlave.SlaveDbName => String.Empty;

    object IPortSlave.SlaveOwner => this;
    string IRoomSlave.Category => Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.TermWorkPlaces.GetLocalizedString();
    int IRoomSlave.RoomIndex
    {
        get => RoomUserIndex;
        set => RoomUserIndex = value;
    }

    /// <summary>
    /// Magenta as soon as any port has no master. Green otherwise, including when there are no
    /// ports.
    /// </summary>
    CwColor IPortSlave.TextColor
    {
        get
        {
            foreach (var port in WpPorts)
            {
                if (port.Master == null)
                {
                    return CwColors.Magenta;
                }
            }

            return CwColors.Green;
        }
    }

    /// <summary>
    /// Copies the ports into a new list typed as plain acad objects.
    /// </summary>
    List<IAcadObject> IRoomSlavePortsProvider.Ports => new List<IAcadObject>(WpPorts.ToArray());

    /// <summary>
    /// Always starts with the base report rows. Nothing more is added when the filter hides this
    /// object or IsSpec is false.
    /// </summary>
    List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        var result = new List<IDbSpecificationObject>();
        result.AddRange(base.GetChildReportObjects(specFiltersInfo));
        if (!specFiltersInfo.ShowObject(this)) return result;
        if (!IsSpec) return result;
        foreach (var w in Db.WpPortObjects)
        {
            // Catalog port-object entries with no record, or with DbId -1, are skipped.
            if (w.Db != null && w.Db.DbId != -1)
            {
                // A temporary ScsPortObject is created for each catalog entry and given that
                // entry's DbId and a count of 1. Entries whose type cannot be resolved or is not
                // an ScsPortObject are skipped.
                var type = CwPlatform.ResolveNotNull<IDbDataToObjectTypeDictionary>().ObjectType(w.Db);
                if (type == null) continue;
                if (Net.ObjectFactory.CreateObjectInstance(type) is not ScsPortObject item) continue;
                item.DbId = w.Db.DbId;
                item.SpecCount = 1;
                result.Add(item);
            }
        }

        // The actual ports follow the catalog-derived port objects.
        result.AddRange(WpPorts.ToArray());
        return result;
    }

    [PropertyOrder(191)]
    [UgoProperty]
    [Reflection.PropertyAttribute(
        Text = PlatformLocalizationDictionary.LsSpec,
        Category = PlatformLocalizationDictionary.GroupBasic)]
    public override bool IsSpec
    {
        get => _isSpec;
        set
        {
            // The new value is pushed to every descendant that implements IDbSpecificationObject,
            // at any depth, so child objects follow this flag.
            _isSpec = value;
            foreach (var child in GetChildrenRecursively<IDbSpecificationObject>())
            {
                child.IsSpec = value;
            }
        }
    }

    [SpecField(Text = PlatformLocalizationDictionary.GdDbName)]
    public ScsWorkPlaceDbKit? Db => DbRef as ScsWorkPlaceDbKit;
    [TypeConverter(typeof(DbIdConverterWithSelector<WorkPlaceDbIdSelector>))]
    [Reflection.PropertyAttribute(
        Text = PlatformLocalizationDictionary.GdDbName,
        Category = PlatformLocalizationDictionary.GroupBasic,
        HasResetMenuItem = true)]
    [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
    [PropPageButton(
        Text = PlatformLocalizationDictionary.GdDbName,
        Icon = Prisarix.Data.Images.DbEdit,
        HandlerType = typeof(DbIdEditorButtonHandler))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyOrder(99)]
    public override int DbId
    {
        // Stored in UgoDbId, which is serialized with -1 as the default.
        get => UgoDbId;
        set => UgoDbId = value;
    }

    [UgoProperty(DefValue = -1)]
    private int UgoDbId { get; set; } = -1;

    protected override int GetDbId()
    {
        // Supplies the id that the base class resolves into DbRef.
        return DbId;
    }
    protected override IDbObject EmptyDbRef()
    {
        // Used when no record is set, and also gives DbIdType its type.
        return ScsWorkPlaceDbKit.EmptyObjRef;
    }

    public Type DbIdType => EmptyDbRef().GetType();

    public ScsThreadType GetUsingThreads()
    {
        // Combines every port's thread type with bitwise OR. The result is None when there are no
        // ports.
        var result = ScsThreadType.None;
        foreach (IScsPort wpPort in WpPorts)
            result |= wpPort.GetThreadType();
        return result;
    }

    [Markable(CaeProjectLocalizationDictionary.PaRoomName)]
    public string? RoomName { get; set; }

    string ILabeledObject.Marking { get => MarkName; set => MarkName = value; }

    [SpecField(Text = PlatformLocalizationDictionary.LsLabel)]
    public override string Label { get; set; }

    #region 3D

    protected override List<IViewPart> GetGraphicDefaultViewParts()
    {
        var defaultParts = new List<IViewPart>();
        // No geometry is produced without a catalog record, or when any dimension is zero within
        // epsilon.
        if (Db == null) return defaultParts;
        var d = Db.DbDepth;
        var w = Db.DbWidth;
        var h = Db.DbHeight;
        if (w.CompareWithEpsilon(0) == 0 || h.CompareWithEpsilon(0) == 0 || d.CompareWithEpsilon(0) == 0)
            return defaultParts;

        // The box is centered at half its height, so it rests on z = 0. For example, h = 100 puts
        // the center at z = 50 and spans 0 to 100.
        defaultParts.Add(new BoxViewPart(new Point3d(0, 0, h / 2d), w, d, h, true, 0, 0, 0) { LayerName = LayerName });
        return defaultParts;
    }
    #endregion

    #region IAutoRotateOnInstall
    /// <summary>
    /// Reads a static flag shared by all work places, not a per-object setting.
    /// </summary>
    public bool IsAutoRotate => IsAutoRotateByProject;

    [UgoProperty]
    [PropertyOrder(210)]
    public AcadObjectTransform TransformMatrix { get; set; } = new AcadObjectTransform();
    public static bool IsAutoRotateByProject { get; set; } = true;
    #endregion

    #region IMountableObject
    [UgoProperty(DefValue = ObjectMountType.OnWall)]
    [PropertyOrder(200)]
    [Reflection.PropertyAttribute(Text = CadToolwareLocalizationDictionary.LsObjectMountPlane, Category = CadToolwareLocalizationDictionary.GroupPlace)]
    public ObjectMountType PlaneMountType
    {
        get => _planeMountType;
        set
        {
            // Recalculates only when the value actually changes and no serialization is in
            // progress, so loading keeps the stored TransformMatrix.
            var restoreTransform = SerializationInProgress == false && _planeMountType != value;
            _planeMountType = value;
            if (restoreTransform)
                RecalcTransform();
        }
    }
    private void RecalcTransform()
    {
        // A new service is created on each call, using the horizontal trace resolver and the net
        // service resolved in the constructor.
        var service = new MountTransformService(this.HorizontalTraceResolver, _acadNetService);
        service.ProcessObject(this);
    }
    #endregion

    #region Ugo3D

    public override Point3d Get3DObjectPosition()
    {
        // Takes the position from the translation part of TransformMatrix.
        return new Point3d(TransformMatrix.X, TransformMatrix.Y, TransformMatrix.Z);
    }

    protected override double Get3DAlphaRotation()
    {
        // The angles stored in TransformMatrix are converted to radians here and in the two
        // methods that follow.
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

    #endregion
}


/// <summary>
/// Gives the DbId type converter the type of the empty work place catalog record, so the selector
/// offers only work place records.
/// </summary>
public class WorkPlaceDbIdSelector : IObjectTypeSelector
{
    public Type SelectType()
    {
        return ScsWorkPlaceDbKit.EmptyObjRef.GetType();
    }
}
