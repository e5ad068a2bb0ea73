/*
 * Models a pipe stub on a heating device whose parent is either a Radiator or a SmoothPipesCase.
 * The stub's length comes from the parent's ChokeLength, and its pipe id is read from and written
 * to the parent's pipe field. Its position comes from its own offsets and its side (ChokeType).
 * From these, GetChokeCoordsAndRadius derives a centre point and a radius. Get3DViews turns that
 * into one trace view part. GenerateModelObjects splits the stub into tube segments at each
 * child's connection points and at the bypass point. The stub also reports one pipe entry to the
 * specification while IsPresent is set.
 */
namespace Prisarix.Heating.Nets.Radiators;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.EBimTools.Attributes;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Module;
using Prisarix.Acad.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.Heating.DB;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DB.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using static Prisarix.Heating.Nets.Radiators.PropertyVisible.PropertyVisible;
using Images = Prisarix.Acad.Images;

[UgoType(6501, Text = HtNetsLocalizationDictionary.Штуцер_Отопление_,
    Version = Choke.Version)]
[EvosProductInstance(typeof(LinearProductInstancePublisher))]
[EBimTitleName]
[HtDeviceNode]
public sealed class Choke : AcadData, IStructureCompose, IDbSpecificationObject, IDbIdProvider, IBuildingModelObjectProvider, IRadiatorChild, IChoke
{
    public Choke(IAcadNet net) : base(net)
    {
    }

    public Choke(IAcadNet net, ChokeType chokeType) : base(net)
    {
        ChokeType = chokeType;
    }

    public static List<Type> GetFillingTypes()
    {
        // A new list is built on each call, so callers can change it without affecting each other.
        return new List<Type> { typeof(DbBolt), typeof(DbValve) };
    }

    /// <summary>
    /// Uses the string value attached to the current ChokeId member of ChokeIds.
    /// </summary>
    public override string TitleName => EnumManager.GetStringValue(typeof(ChokeIds), ChokeId);

    protected override IDbObject EmptyDbRef()
    {
        // The stub's catalogue object is a pipe, so its empty reference is the empty pipe
        // reference.
        return DbPipe.EmptyObjRef;
    }

    /// <summary>
    /// Null when DbRef is missing or is not a DbPipe.
    /// </summary>
    public DbPipe PipeDb => DbRef as DbPipe;

    protected override int GetDbId() => DbId;

    [HtDeviceNodeProperty]
    [UgoProperty]
    [Property(Text = HtNetsLocalizationDictionary.ОбозначениеШтуцера, Category = PlatformLocalizationDictionary.Other, ReadOnly = true)]
    [PropertyOrder(130)]
    public ChokeIds ChokeId { get; set; }

    [PropertyOrder(100)]
    [UgoProperty]
    [Property(Text = HtNetsLocalizationDictionary.Наличие ,Category = PlatformLocalizationDictionary.Other)]
    [DynamicPropertyFilter(typeof(ParentIsRadiator))]
    [HtDeviceNodeProperty]
    public bool IsPresent
    {
        get;
        set;
    }

    [HtDeviceNodeProperty]
    public Type HtDeviceNodeType => typeof(DbChoke);

    [PropertyOrder(101)]
    [Property(Text = PipingCommonLocalizationDictionary.Система, Category = PlatformLocalizationDictionary.Other)]
    [TypeConverter(typeof(SystemValuesProvider))]
    public string SystemPrp => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemNameById(SystemId);

    [UgoProperty] public int SystemId { get; set; }


    /// <summary>
    /// Read-only and taken from the parent HeatingReDrawableDevice's ChokeLength; it is 0 when the
    /// parent is of any other kind or is absent.
    /// </summary>
    [PropertyOrder(110)]
    [Property(Text = HtNetsLocalizationDictionary.ДлинаОтводаШтуцера_Мм, Category = PlatformLocalizationDictionary.Other, ReadOnly = true)]
    public double Length
    {
        get
        {
            var radiator = ParentObject as HeatingReDrawableDevice;
            return radiator?.ChokeLength ?? 0;
        }
    }

    [UgoProperty]
    public double ConnectionShift
    {
        get => _connectionShift;

        set
        {
            // Rejects a shift that would make the total length negative, and keeps the old value.
            // For example, with Length 50, the value -60 is ignored and -50 is accepted.
            if (Length + value < 0)
            {
                return;
            }

            _connectionShift = value;
        }
    }

    [PropertyOrder(120)]
    [UgoProperty]
    [Property(Text = HtNetsLocalizationDictionary.ТипШтуцера, Category = PlatformLocalizationDictionary.Other,ReadOnly = true)]
    [DynamicPropertyFilter(typeof(ParentIsRadiator))]
    public ChokeType ChokeType
    {
        get;
        set;
    }

    [Property(Text = nameof(IsRightOrLeftChoke), Visible = false)]
    public bool IsRightOrLeftChoke
    {
        // Side stubs run along X; Top and Bottom stubs (IsUpDownChoke) run along Z.
        get { return ChokeType is ChokeType.Right or ChokeType.Left; }
    }

    public bool IsUpDownChoke
    {
        get { return ChokeType is ChokeType.Bottom or ChokeType.Top; }
    }


    /// <summary>
    /// Follows the parent Device's AutoSelect; it is true when the parent is not a Device.
    /// </summary>
    public bool AutoSelect => (ParentObject as Device)?.AutoSelect ?? true;

    [PropertyOrder(130)]
    [UgoProperty]
    [Property(Text = HtDbLocalizationDictionary.DELLenFromBottom, Category = PlatformLocalizationDictionary.Other)]
    [DynamicPropertyFilter(typeof(ParentIsRadiatorAndChokeIsRightOrLeft))]
    [HtDeviceNodeProperty]
    public double LengthFromBottom
    {
        // Only a Radiator parent uses the stored value. For another HeatingReDrawableDevice, the
        // result is 0 for ChokeIds.Empty and the device Height otherwise. With no such parent, the
        // result is -1.
        get
        {
            if (IsParentRadiator)
            {
                return _lengthFromBottom;
            }

            var radiator = ParentObject as HeatingReDrawableDevice;

            if (radiator != null)
            {
                return ChokeId == ChokeIds.Empty ? 0 : radiator.Height;
            }

            return -1;
        }
        set
        {
            // Negative values are dropped silently and the previous value is kept.
            if (value >= 0)
            {
                _lengthFromBottom = value;
            }
        }
    }

    [PropertyOrder(131)]
    [UgoProperty]
    [Property(Text = HtDbLocalizationDictionary.DELDepthShift,
        Category = PlatformLocalizationDictionary.Other)]
    [DynamicPropertyFilter(typeof(ParentIsRadiatorAndChokeIsRightOrLeft))]
    [HtDeviceNodeProperty]
    public double DepthShift
    {
        get
        {
            // The stored shift applies only under a Radiator parent; other parents place the stub
            // at depth 0.
            return IsParentRadiator ? _depthShift : 0;
        }
        set => _depthShift = value;
    }

    [PropertyOrder(130)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof(ChokeIsNotRightOrLeft))]
    [Property(Text = HtDbLocalizationDictionary.DELLenFromLeft,
        Category = PlatformLocalizationDictionary.Other)]
    [HtDeviceNodeProperty]
    public double LengthFromLeft
    {
        get { return _lengthFromLeft; }
        set
        {
            // Negative values are dropped silently.
            if (value >= 0)
            {
                _lengthFromLeft = value;
            }
        }
    }

    [Property(Visible = false)]
    public bool IsParentRadiator => ParentObject is Radiator;


    /// <summary>
    /// The stub accepts children but cannot be removed or reordered in the structure.
    /// </summary>
    public bool IsCanAddToObj => true;
    public bool IsCanRemoveObj => false;
    public bool IsCanUpObj => false;
    public bool IsCanDownObj => false;

    /// <summary>
    /// Returns null unless the parent is a Radiator or a SmoothPipesCase. Otherwise the result is
    /// the children's 3D views followed by one trace for the stub itself.
    /// </summary>
    public List<IViewPart> Get3DViews(ThreadIdHelper threadIdHelper)
    {
        var viewParts = new List<IViewPart>();
        if (ParentObject is not HeatingReDrawableDevice device)
        {
            return null;
        }

        // y starts at 0 because the SmoothPipesCase overload does not set it.
        double radius, x, y = 0, z;
        if (device is Radiator radiator)
        {
            GetChokeCoordsAndRadius(radiator, out radius, out x, out y, out z);
        }
        else if (device is SmoothPipesCase smoothPipesCase)
        {
            GetChokeCoordsAndRadius(smoothPipesCase, out radius, out x, out z);
        }
        else
        {
            return null;
        }

        foreach (var child in GetChildren<I3DObjectView>())
        {
            viewParts.AddRange(child.Get3DView());
        }

        SectionTraceViewPart traceViewPart = GetSectionTraceViewPart(radius, x, y, z, device);
        var system = CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SystemId);
        // An unknown SystemId leaves ThreadId empty.
        traceViewPart.ThreadId = system != null ? threadIdHelper.GetThreadId(system.Name) : string.Empty;
        viewParts.Add(traceViewPart);
        return viewParts;
    }

    /// <summary>
    /// Builds a two-point trace of length Length centred on (x, y, z). It runs along X for side
    /// stubs and along Z otherwise. Example: a Right stub at x 525 with Length 50 gives points at x
    /// 500 and 550.
    /// </summary>
    private SectionTraceViewPart GetSectionTraceViewPart(double radius, double x, double y, double z, HeatingReDrawableDevice parent)
    {
        var view = new SectionTraceViewPart(true, 0, 0, 0)
        {
            SectionItem = new CircleSectionItem(radius, 0, 0)
        };

        double lastPointX = x, lastPointZ = z;

        // Right and Top stubs mark their last point, which lies at the larger coordinate, as
        // connected.
        if (ChokeType == ChokeType.Right || ChokeType == ChokeType.Top)
        {
            view.IsLastPointConnected = true;
        }

        // The angle serves only to choose the axis; π/2 selects X.
        var angle = IsRightOrLeftChoke ? Math.PI / 2 : 0;

        if (!angle.EqualsWithEpsilon(0))
        {
            x -= Length / 2;
            lastPointX = x + Length;
        }
        else
        {
            z -= Length / 2;
            lastPointZ = z + Length;
        }

        view.EndPointShift = ConnectionShift;
        view.CurvePoints.Add(new Point3d(x, y, z));
        view.CurvePoints.Add(new Point3d(lastPointX, y, lastPointZ));

        // The parent supplies the connection-point index matching this stub's side.
        parent.GetConnectionPoint(ChokeType, out _, out var cpIndex);
        view.CpIndex = cpIndex;
        return view;
    }

    /// <summary>
    /// The origin is the radiator's centre in X, and z is measured from its bottom. The radius is
    /// half the pipe's outer diameter, falling back to 12.5 when the pipe is not found or its
    /// diameter is zero.
    /// </summary>
    private void GetChokeCoordsAndRadius(Radiator radiator, out double radius, out double x, out double y, out double z)
    {
        y = DepthShift;
        var dbPipe = Net.DatabaseObjects.GetDataObject(typeof(DbPipe), radiator.PipeId)?.Object as DbPipe;
        radius = dbPipe != null && !dbPipe.OutDiameter.EqualsWithEpsilon(0) ? dbPipe.OutDiameter / 2 : 12.5;

        if (IsUpDownChoke)
        {
            // Top and Bottom stubs are placed LengthFromLeft from the radiator's left edge. They
            // sit half a stub length below the bottom or above the top.
            x = -radiator.Length / 2 + LengthFromLeft;
            z = ChokeType == ChokeType.Bottom ? -Length / 2 : Length / 2 + radiator.Height;
        }
        else
        {
            // Side stubs sit half a stub length beyond the edge. For example, a radiator of length
            // 1000 with Length 50 gives x 525 for Right and -525 for Left.
            var additionalXShift = radiator.Length / 2 + Length / 2;
            x = ChokeType == ChokeType.Left ? -additionalXShift : additionalXShift;
            z = LengthFromBottom;
        }
    }

    private void GetChokeCoordsAndRadius(SmoothPipesCase register, out double radius, out double x,
        out double z)
    {
        // The radius falls back to 10 when the discharge pipe's diameter is zero.
        radius = PipeProjectDatabase.DbPipe.GetOutDiameter(register.DischargePipeId) / 2;
        radius = !radius.EqualsWithEpsilon(0) ? radius : 10;

        // A register stub is always placed on the left. For example, register length 2000 and
        // ChokeLength 60 give x -1030.
        x = -register.Length / 2 - register.ChokeLength / 2;
        z = ChokeId == ChokeIds.Empty ? 0 : register.Height;
    }

    public int DbId
    {
        // Shares the parent's pipe id, so choosing a pipe for the stub changes the radiator's
        // PipeId or the register's DischargePipeId. It is -1 for other parents.
        get
        {
            switch (ParentObject)
            {
                case Radiator radiator:
                    return radiator.PipeId;
                case SmoothPipesCase smoothPipesCase:
                    return smoothPipesCase.DischargePipeId;
            }

            return -1;
        }
        set
        {
            // Writes are ignored for parents of any other kind.
            switch (ParentObject)
            {
                case Radiator radiator:
                    radiator.PipeId = value;
                    break;
                case SmoothPipesCase smoothPipesCase:
                    smoothPipesCase.DischargePipeId = value;
                    break;
            }
        }
    }

    public double SpecCount
    {
        // Always counts as one item; assignments are ignored.
        get => 1;
        set { }
    }

    public bool IsSpec
    {
        // Mirrors IsPresent; assignments are ignored.
        get => IsPresent;
        set { }
    }

    /// <summary>
    /// Reports the pipe piece of the stub as one catalogue object; nothing while the stub is absent
    /// or the filter hides it.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(Prisarix.CAE.Model.Markers.IMarkersFiltersInfo specFiltersInfo)
    {
        var res = new List<IDbSpecificationObject>();
        if (!IsSpec || !specFiltersInfo.ShowObject(this))
        {
            return res;
        }

        var realSpecObject = Prisarix.CAE.Report.Specification.SpecTableCache.GetRealSpecObject(Net, typeof(DbPipe), DbId, SpecCount);
        if (realSpecObject != null)
        {
            res.Add(realSpecObject);
        }

        return res;
    }

    public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
    {
        var buildingModelObjects = new List<IBuildingModelObject>();

        if (!IsPresent)
        {
            return buildingModelObjects;
        }

        double height, x, y = 0, z;

        // Any owner that is not a Radiator is cast to SmoothPipesCase. The value written into
        // height is the pipe radius, which is passed on to the tubes.
        if (MainOwner is Radiator radiator)
        {
            GetChokeCoordsAndRadius(radiator, out height, out x, out y, out z);
        }
        else
        {
            GetChokeCoordsAndRadius((SmoothPipesCase)MainOwner, out height, out x, out z);
        }
        // The end points are built with z removed; CreateTubePart later moves each tube up by z.
        // Side stubs span x ± Length/2 at height 0, and Top and Bottom stubs span ±Length/2 in Z.
        var endPnt = new Point3d(IsRightOrLeftChoke ? (x + (Length / 2)) : x, y, IsRightOrLeftChoke ? 0 : (Length / 2));
        var startPnt = IsRightOrLeftChoke ? new Point3d(x - (Length / 2), y, 0) : new Point3d(x, y, -(Length / 2));


        // ConnectionShift lengthens only the outer end. Left moves the start down in X, Right
        // moves the end up in X, Bottom moves the start down in Z, and Top moves the end up in Z.
        // For example, a Right end at 550 with a shift of 20 moves to 570.
        if (ChokeType == ChokeType.Left)
        {
            startPnt = new Point3d(startPnt.X - ConnectionShift, startPnt.Y, startPnt.Z);
        }
        if (ChokeType == ChokeType.Right)
        {
            endPnt = new Point3d(endPnt.X + ConnectionShift, endPnt.Y, endPnt.Z);
        }
        if (ChokeType == ChokeType.Bottom)
        {
            startPnt = new Point3d(startPnt.X, startPnt.Y, startPnt.Z - ConnectionShift);
        }
        if (ChokeType == ChokeType.Top)
        {
            endPnt = new Point3d(endPnt.X, endPnt.Y, endPnt.Z + ConnectionShift);
        }

        // The order is the start point, then child connection points, then the end point.
        // GenerateTubeParts sorts them afterwards.
        var connectionPoints = new List<Point3d> { startPnt };

        foreach (var buildingModelObjectProvider in GetChildren<IBuildingModelObjectProvider>())
        {
            foreach (var provider in buildingModelObjectProvider.GenerateModelObjects(context))
            {
                var cpPoints = provider.CpPoints;
                // Child connection points are shifted down by z into the same frame as the end
                // points.
                var heightOffset = new Point3d(0, 0, z);
                connectionPoints.AddRange(cpPoints.Select(connectionPoint => connectionPoint - heightOffset));

                if (provider is ElementModel elementModel)
                {
                    // Moves an element by the gap between its rotated centre and its current
                    // centre.
                    provider.MoveToPosition(
                        HeatingReDrawableDevice.GetRotatedPos((HeatingReDrawableDevice)MainOwner, elementModel.Center) - elementModel.Center, Point3d.Zero);
                }

                buildingModelObjects.Add(provider);
            }
        }

        connectionPoints.Add(endPnt);

        buildingModelObjects.AddRange(GenerateTubeParts(connectionPoints, x, z, height));
        return buildingModelObjects;
    }

    /// <summary>
    /// One tube is made between each pair of neighbouring points after sorting along the stub's
    /// axis. For example, points at x 500, 520 and 550 give tubes 500–520 and 520–550.
    /// </summary>
    private List<IBuildingModelObject> GenerateTubeParts(List<Point3d> additionalPoints, double x, double z, double radius)
    {
        var buildingModelObjects = new List<IBuildingModelObject>();

        AddBypassPoint(additionalPoints, x);

        if (IsRightOrLeftChoke)
        {
            additionalPoints.InsertionSort((p1, p2) => p1.X.CompareTo(p2.X));
        }
        else
        {
            additionalPoints.InsertionSort((p1, p2) => p1.Z.CompareTo(p2.Z));
        }

        for (var i = 1; i < additionalPoints.Count; i++)
        {
            var tubePart = CreateTubePart(additionalPoints[i - 1], additionalPoints[i], z, radius);
            if (tubePart != null)
            {
                buildingModelObjects.Add(tubePart);
            }
        }

        return buildingModelObjects;
    }

    private void AddBypassPoint(List<Point3d> additionalPoints, double x)
    {
        // Adds a split point at the bypass's LengthToRadiator from the device side. For example,
        // with device length 1000 and LengthToRadiator 30, a Right stub splits at x 530. A Left
        // stub at x -525 with Length 50 splits at -530.
        if (MainOwner is HeatingReDrawableDevice device && device.Bypass.IsPresent)
        {
            var bypass = device.Bypass;
            if (bypass.IsPresent)
            {
                Point3d pnt;

                if (!IsRightOrLeftChoke)
                {
                    // Top and Bottom stubs split at Length/2 minus LengthToRadiator in Z, at depth
                    // 0.
                    pnt = new Point3d(x, 0, Length / 2 - bypass.LengthToRadiator);
                }
                else
                {
                    var bypassX = (ChokeType == ChokeType.Left) ? -bypass.LengthToRadiator + x + ((Length / 2)) : bypass.LengthToRadiator + (((HeatingReDrawableDevice)MainOwner).Length / 2);
                    pnt = new Point3d(bypassX, DepthShift, 0);
                }

                additionalPoints.Add(pnt);
            }
        }
    }

    private IBuildingModelObject CreateTubePart(Point3d startPnt, Point3d endPnt, double z, double radius)
    {
        if (IsRightOrLeftChoke)
        {
            // Side stubs flatten Z to 0 so that child points carrying a height still form a
            // straight run.
            startPnt = new Point3d(startPnt.X, startPnt.Y, 0);
            endPnt = new Point3d(endPnt.X, endPnt.Y, 0);
        }

        // Coincident neighbours, such as a child point on an end point, produce no tube.
        if (startPnt == endPnt)
        {
            return null;
        }

        var dwgViewCreator = new TubeModelDwgViewCreator();

        var tubeModel = new TubeModel(AcId, dwgViewCreator, DbId);

        tubeModel.AddPoint(new Point3d(startPnt.X, startPnt.Y, startPnt.Z));
        tubeModel.AddPoint(new Point3d(endPnt.X, endPnt.Y, endPnt.Z));

        var view = new SectionTraceViewPart(true, 0, 0, 0)
        {
            SectionItem = new CircleSectionItem(radius, 0, 0),
            UseConnectorHeight = false
        };

        tubeModel.ViewParts.Add(view);

        var pipeData = PipeProjectDatabase.DbPipe.GetPipe(DbId);
        dwgViewCreator.SetPipeData(pipeData);

        tubeModel.SystemId = SystemId;
        tubeModel.AutoSelect = AutoSelect;
        tubeModel.Layer = HeatingReDrawableDevice.GetObjectLayer();

        // Lifts the tube from the local frame to the stub's height.
        tubeModel.MoveToPosition(new Point3d(0, 0, z), Point3d.Zero);

        tubeModel.PropertiesObject = new ChokeExProperties(this)
        {
            Length = Math.Round((startPnt - endPnt).Length() / 1000, 3)
        };

        return tubeModel;
    }

    public override Enum Image => Prisarix.Piping.Common.Images.Cross;

    /// <summary>
    /// Referenced by the UgoType attribute on this class.
    /// </summary>
    public const int Version = 7;
    private double _depthShift;
    private double _lengthFromBottom;
    private double _lengthFromLeft;
    private double _connectionShift;
}
