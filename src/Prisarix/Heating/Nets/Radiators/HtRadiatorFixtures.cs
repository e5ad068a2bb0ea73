/*
 * Represents a radiator fixture in a heating net: it ties a database device (chosen by fixture
 * type plus DbId) to a parent choke or bypass, and holds hydraulic regulation values. The parent
 * sets its 3D placement. On a bypass it sits at PositionOnBypass percent along the bypass curve;
 * on a choke it is offset from the radiator's dimensions. That position and direction feed the
 * three rotation angles, the default view parts and the building-model element. The element is
 * built while a flag makes the rotation overrides return zero. The scheme symbol name follows the
 * fixture type unless set explicitly, and spec reports give at most one real spec object.
 */
using Prisarix.PipingDB.Valves;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Report.Specification;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
namespace Prisarix.Heating.Nets.Radiators;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CAE.Db.Evos.Attributes;
using CAE.Evos.Services.ProductInstancePublishers;
using CAE.Model.BoM;
using CAE.Model.Markers;
using Common.Extensions;
using Data;
using Data.UI;
using Heating.DB;
using Heating.DB.Localization;
using Kit.Editors;
using Module;
using Piping.Common.Ifaces;
using Piping.Common.Localization;
using Platform.Localization;
using Reflection;
using Studio;
using Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Data;
using Prisarix.EBimTools.Attributes;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.Studio;
using Prisarix.Acad.Localization;
using Prisarix.WS;
using Prisarix.Extensions;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Environment;

/// <summary>
/// Attribute version 10 matches the Version constant below, and the class combines spec,
/// building-model and pressure-regulation roles behind one tree node.
/// </summary>
[HtDeviceNode]
[EBimTitleNameAttribute]
[UgoType(6503, Text = PipingCommonLocalizationDictionary._000027л, Version = 10)]
[EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
public sealed class HtRadiatorFixtures : AcadData, IStructureCompose, IDbSpecificationObject, IDbIdProvider, IBuildingModelObjectProvider, IHtRadiatorFixtures, IPressureRegulationFixture, ILocalResistanceObject
{
    /// <summary>
    /// Services are resolved once in the constructor and shared by the symbol-name, view and
    /// model-object code.
    /// </summary>
    private readonly IFixtureViewGenerator _fixtureViewGenerator;
    private readonly IFixtureUgoSettingsService _fixtureUgoSettingsService;
    private readonly IUgoBaseComponent _ugoComponent;
    private readonly IUgoTypes _ugoTypes;

    /// <summary>
    /// Starts at 1 and stays positive, because the setter ignores values that are not above zero.
    /// </summary>
    private double _lengthToRadiator = 1;
    /// <summary>
    /// Percentage along the bypass curve; the setter only accepts 1 to 99, so the default 50 places
    /// the fixture at mid-length.
    /// </summary>
    private int _positionOnBypass = 50;
    /// <summary>
    /// Explicit scheme symbol name; null or empty means the getter falls back to
    /// DefaultFixtureSchemeUgoName.
    /// </summary>
    private string _fixtureSchemeUgoName;
    /// <summary>
    /// Like _kv, only non-negative values ever reach this field through the property setter.
    /// </summary>
    private double _pressureLoss;
    private double _kv;
    /// <summary>
    /// Written only through FixtureType, whose setter also overwrites the scheme symbol name.
    /// </summary>
    private TbFixtureType _fixtureType;

    public const int Version = 10;

    /// <summary>
    /// DbId -1 marks "no database record chosen", so Db stays null until an id is assigned.
    /// </summary>
    public HtRadiatorFixtures(IAcadNet net)
        : base(net)
    {
        DbId = -1;
        AutoSelect = true;
        _fixtureUgoSettingsService = CwPlatform.ResolveNotNull<IFixtureUgoSettingsService>();
        _fixtureViewGenerator = CwPlatform.ResolveNotNull<FixtureViewGenerator>();
        _ugoComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
        _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
    }

    /// <summary>
    /// The title reuses ToString, so it shows the device short name plus length or bypass
    /// percentage.
    /// </summary>
    public override string TitleName => ToString();

    [UgoProperty]
    public int DbId { get; set; }

    /// <summary>
    /// Property-grid wrapper over DbId; the setter raises TreeText so the tree label built from
    /// ToString is refreshed.
    /// </summary>
    [PropertyOrder(110)]
    [PropPageButton(Text = PlatformLocalizationDictionary._000030, Icon = Data.Images.DbEdit, HandlerType = typeof(DbIdEditorButtonHandler))]
    [Property(Text = PlatformLocalizationDictionary._000030, Category = PlatformLocalizationDictionary._000018, HasResetMenuItem = true)]
    [RefreshProperties(RefreshProperties.All), Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(DbIdConverterWithSelector<RadiatorDbIdPrpSelector>))]
    public int DbIdPrp
    {
        get => DbId;

        set
        {
            DbId = value;
            NotifyPropertyChanged("TreeText");
        }
    }

    [UgoProperty]
    [PropertyOrder(115)]
    [Property(Text = PipingCommonLocalizationDictionary._00003A, Category = PlatformLocalizationDictionary._000018)]
    [Editor(typeof(SelectObjectEditor<ObjectEditor.HtRadiatorFixtureSchemeUgoNameSelector>), typeof(System.Drawing.Design.UITypeEditor))]
    public string FixtureSchemeUgoName
    {
        get
        {
            // Assigning an empty string therefore restores the type-derived default instead of
            // storing a blank name.
            if (!string.IsNullOrEmpty(_fixtureSchemeUgoName))
            {
                return _fixtureSchemeUgoName;
            }

            return DefaultFixtureSchemeUgoName();
        }

        set => _fixtureSchemeUgoName = value;
    }

    /// <summary>
    /// Invalid and Keith types have no real-type mapping, so they query the settings by an empty
    /// name; other types query by real fixture type, and a failed lookup yields an empty name.
    /// </summary>
    public string DefaultFixtureSchemeUgoName()
    {
        WoUgoData woUgoData;

        if (FixtureType == TbFixtureType.Invalid || FixtureType == TbFixtureType.Keith)
        {
            if (!_fixtureUgoSettingsService.GetUgoDataByName(string.Empty, out var ugoData))
            {
                return string.Empty;
            }

            return ugoData.UgoName;
        }

        if (!_fixtureUgoSettingsService.GetUgoDataByRealFixtureType(FixtureType, out woUgoData))
        {
            return string.Empty;
        }

        return woUgoData.UgoName;
    }

    /// <summary>
    /// Opens the symbol base for user selection: Invalid yields empty, Keith opens it without a
    /// type filter, and other types filter by their registered type id; cancelling keeps the
    /// current name.
    /// </summary>
    public string SelectFixtureSchemeUgoName()
    {
        if (FixtureType == TbFixtureType.Invalid)
        {
            return string.Empty;
        }

        WoUgoData woUgoData;

        if (FixtureType == TbFixtureType.Keith)
        {
            if (!_ugoComponent.ShowUgoBase(out var ugoData, false))
            {
                return FixtureSchemeUgoName;
            }

            return ugoData.UgoName;
        }

        var fixtureType = TbFixtures.GetUgoTypeByEnum(FixtureType);
        // Every enum value that reaches this point must map to a symbol type, otherwise the guard
        // throws.
        Guard.ThrowIf.Postcondition.Failed(fixtureType != null, "fixtureType != null");
        var typeId = _ugoTypes.GetTypeId(fixtureType);

        // -1 means no registered type id for this fixture type, so nothing can be selected.
        if (typeId == -1)
        {
            return string.Empty;
        }

        if (!_ugoComponent.ShowUgoBase(out woUgoData, typeId, false, true))
        {
            return FixtureSchemeUgoName;
        }

        return woUgoData.UgoName;
    }

    public Type DbIdPrpType => UserDbIdType;

    /// <summary>
    /// The database table is derived from FixtureType, so DbId is only meaningful together with the
    /// current type.
    /// </summary>
    public Type UserDbIdType => TbFixtures.GetTypeByEnum(FixtureType);

    /// <summary>
    /// Null when the type has no table, when the id is not found, or when the found object is not
    /// an IDbObject.
    /// </summary>
    public IDbObject Db
        => DbIdPrpType == null
            ? null
            : Net.DatabaseObjects.GetDataObject(DbIdPrpType, DbId)?.Object as
                IDbObject;

    [HtDeviceNodeProperty]
    public IDbObject DbFixture
    {
        get => Db;

        set
        {
            // Clearing the device resets the type to Invalid, which empties the scheme name, but
            // leaves DbId untouched.
            if (value is null)
            {
                FixtureType = TbFixtureType.Invalid;
            }
            else
            {
                // DbId is assigned before FixtureType, and the type is taken from the object's
                // runtime class.
                DbId = value.DbId;
                FixtureType = TbFixtures.GetEnumByType(value.GetType());
            }
        }
    }

    protected override IDbObject EmptyDbRef() => DbEmptyObjectManager.GetEmptyDbObject(UserDbIdType);

    protected override int GetDbId() => DbId;

    [UgoProperty]
    [HtDeviceNodeProperty]
    public TbFixtureType FixtureType
    {
        get => _fixtureType;
        set
        {
            // Any explicitly chosen symbol name is overwritten on every type change; Invalid and
            // Keith store empty, so the getter falls back to the default lookup.
            FixtureSchemeUgoName =
                value is TbFixtureType.Invalid or TbFixtureType.Keith
                    ? string.Empty
                    : _fixtureUgoSettingsService.GetUgoNameByRealFixtureType(value);
            _fixtureType = value;
        }
    }

    [PropertyOrder(100)]
    [Property(Text = PipingCommonLocalizationDictionary._000039, Category = PlatformLocalizationDictionary._000018, TypeConverter = typeof(FixtureTypeValuesConverter))]
    public string FixtureTypePrp
    {
        // Display name of the type; the setter maps the name back to the enum.
        get => TbFixtures.GetTypeNameByEnum(FixtureType);
        set
        {
            FixtureType = TbFixtures.GetEnumByTypeName(value);
            NotifyPropertyChanged("TreeText");
            // The old id belonged to the previous type's table, so it is reset to -1 and Db
            // becomes null until a new record is picked.
            DbId = -1;
        }
    }

    #region Properties

    /// <summary>
    /// Distance from the radiator, shown only when the fixture is not on a bypass.
    /// </summary>
    [PropertyOrder(120)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsNotOnBypass))]
    [Property(Text = HtDbLocalizationDictionary._000035, Category = PlatformLocalizationDictionary._000018)]
    [HtDeviceNodeProperty]
    public double LengthToRadiator
    {
        get => _lengthToRadiator;
        set
        {
            // Zero and negative values are dropped silently, but the tree label is still notified.
            if (value > 0)
            {
                _lengthToRadiator = value;
            }

            NotifyPropertyChanged("TreeText");
        }
    }

    [PropertyOrder(120)]
    [UgoProperty]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsOnBypass))]
    [Property(Text = HtDbLocalizationDictionary._000036, Category = PlatformLocalizationDictionary._000018)]
    [HtDeviceNodeProperty]
    public int PositionOnBypass
    {
        get => _positionOnBypass;
        set
        {
            // Example: 0 or 100 leave the previous percentage in place.
            if (value is > 0 and < 100)
            {
                _positionOnBypass = value;
            }

            NotifyPropertyChanged("TreeText");
        }
    }

    /// <summary>
    /// Together with MainAxeRotation, this drives the alpha and beta angles; inversion adds 180° or
    /// flips the sign.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(201)]
    [Property(Text = CadToolwareLocalizationDictionary._0000C8, Category = CadToolwareLocalizationDictionary._0000C5)]
    public bool InvertOrientation { get; set; }

    [UgoProperty]
    [PropertyOrder(202)]
    [Property(Text = CadToolwareLocalizationDictionary._0000C6, Category = CadToolwareLocalizationDictionary._0000C5)]
    public double MainAxeRotation { get; set; }

    /// <summary>
    /// When false, GetChildReportObjects returns an empty list, so the fixture drops out of the
    /// specification.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(203)]
    [Property(Text = PlatformLocalizationDictionary._000023, Category = PlatformLocalizationDictionary._000018)]
    [HtDeviceNodeProperty]
    public bool IsSpec { get; set; } = true;

    [Property(Text = "IsOnBypass", Visible = false)]
    public bool IsOnBypass => ParentObject is Bypass;

    /// <summary>
    /// Tree capabilities: the fixture takes no children but can be removed and reordered.
    /// </summary>
    public bool IsCanAddToObj => false;

    public bool IsCanRemoveObj => true;

    public bool IsCanUpObj => true;

    public bool IsCanDownObj => true;

    public override Enum Image => Heating.DB.Images._04;

    #region 3D

    /// <summary>
    /// Defaults are the origin and the +X direction, and they stay unchanged when the parent is
    /// missing, not present or of an unexpected type.
    /// </summary>
    private void GetRadiatorFixtureOrientation(out Point3d pos, out Point3d orientation)
    {
        pos = new Point3d();
        orientation = new Point3d(1, 0, 0);

        if (IsOnBypass)
        {
            if (ParentObject is not Bypass bypass)
            {
                return;
            }

            if (!bypass.IsPresent)
            {
                return;
            }

            pos = GetBypassPoint(bypass, out orientation);
            return;
        }

        if (ParentObject is not Choke choke)
        {
            return;
        }

        if (!choke.IsPresent)
        {
            return;
        }

        if (choke.ParentObject is not HeatingReDrawableDevice parent)
        {
            return;
        }

        GetChokeCoords(choke, parent, out var x, out var y, out var z);
        pos = new Point3d(x, y, z);
        // Side chokes point along X and top/bottom chokes along Z, which the rotation methods test
        // through the Z component.
        orientation = choke.IsRightOrLeftChoke ? Point3d.AxeX : Point3d.AxeZ;
    }

    public override Point3d Get3DObjectPosition()
    {
        GetRadiatorFixtureOrientation(out var pos, out _);
        return pos;
    }

    /// <summary>
    /// While the model object is generated this returns zero; the element takes its axes from the
    /// inner methods instead.
    /// </summary>
    protected override double Get3DAlphaRotation() => IsGenerateModelObject ? 0 : Get3DAlphaRotationInner();

    /// <summary>
    /// A horizontal direction (|Z| within 0.01) gives 90°, or 270° when inverted; otherwise the
    /// user's MainAxeRotation is used, e.g. 30 inverted gives -30°.
    /// </summary>
    private double Get3DAlphaRotationInner()
    {
        GetRadiatorFixtureOrientation(out _, out var vector);
        vector.Normalize();
        double angle;
        if (vector.Z.EqualsWithEpsilon(0, 0.01))
        {
            angle = 90 + (InvertOrientation ? 180 : 0);
        }
        else
        {
            angle = (MainAxeRotation * (InvertOrientation ? -1 : 1));
        }

        return angle.ToRadians();
    }

    protected override double Get3DBetaRotation() => IsGenerateModelObject ? 0 : Get3DBetaRotationInner();

    /// <summary>
    /// Mirrors the alpha rule: horizontal directions use MainAxeRotation, and vertical ones use
    /// ±90° depending on inversion.
    /// </summary>
    private double Get3DBetaRotationInner()
    {
        GetRadiatorFixtureOrientation(out _, out var vector);
        vector.Normalize();
        double angle;
        if (vector.Z.EqualsWithEpsilon(0, 0.01))
        {
            angle = (MainAxeRotation * (InvertOrientation ? -1 : 1));
        }
        else
        {
            angle = (InvertOrientation ? -90 : 90);
        }

        return angle.ToRadians();
    }

    protected override double Get3DGammaRotation() => IsGenerateModelObject ? 0 : Get3DGammaRotationInner();

    /// <summary>
    /// 90° for horizontal directions and 0 otherwise; the Z test runs on the raw, unnormalized
    /// vector.
    /// </summary>
    private double Get3DGammaRotationInner()
    {
        GetRadiatorFixtureOrientation(out _, out var vector);
        double angle;
        if (vector.Z.EqualsWithEpsilon(0, 0.01))
        {
            angle = 90;
        }
        else
        {
            angle = 0;
        }

        return angle.ToRadians();
    }

    protected override List<IViewPart> GetGraphicDefaultViewParts()
    {
        var parts = new List<IViewPart>();
        GetRadiatorFixtureOrientation(out var pos, out var orientation);
        var fixtureViews = GetView(pos.X, pos.Y, pos.Z, orientation);
        parts.AddRange(fixtureViews);
        return parts;
    }

    /// <summary>
    /// Builds cumulative lengths along the curve, takes the first vertex whose share reaches
    /// PositionOnBypass, then interpolates on the segment ending there.
    /// </summary>
    private Point3d GetBypassPoint(Bypass bypass, out Point3d orientation)
    {
        orientation = new Point3d();
        var bypassPoints = bypass.GetBypassCurvePnts();
        // A curve of fewer than two points has no segment, so the origin is returned.
        if (bypassPoints.Count < 2)
        {
            return new Point3d();
        }

        double curveLength = 0;
        var distances = new List<double> { 0 };
        for (var i = 1; i < bypassPoints.Count; i++)
        {
            var prev = bypassPoints[i - 1];
            var curr = bypassPoints[i];
            var length = (prev - curr).Length();
            distances.Add(curveLength += length);
        }

        var index = -1;
        // With points (0,0,0),(10,0,0),(10,30,0) the distances are 0,10,40; at 50% the first share
        // ≥50 is 100% at index 2.
        for (var i = 0; i < distances.Count; i++)
        {
            if (distances[i] / curveLength * 100 >= PositionOnBypass)
            {
                index = i;
                break;
            }
        }

        // A zero-length curve makes every share NaN, so no index matches and the origin is
        // returned.
        if (index == -1)
        {
            return new Point3d();
        }

        Point3d pos;
        if (index == 0)
        {
            pos = bypassPoints.First();
            orientation = bypassPoints[1] - bypassPoints[0];
        }
        else
        {
            var prev = bypassPoints[index - 1];
            var sub = bypassPoints[index] - bypassPoints[index - 1];
            // Continuing the example: 40*50*0.01-10 = 10, so pos = (10,0,0)+(0,30,0)*(10/30) =
            // (10,10,0).
            var length = curveLength * PositionOnBypass * 0.01 - distances[index - 1];
            pos = prev + (sub * (length / (bypassPoints[index] - bypassPoints[index - 1]).Length()));
            orientation = bypassPoints[index - 1] - bypassPoints[index];
        }

        return pos;
    }

    /// <summary>
    /// Coordinates are relative to the radiator centre; y is the choke depth shift.
    /// </summary>
    private void GetChokeCoords(Choke choke, HeatingReDrawableDevice radiator, out double x, out double y, out double z)
    {
        y = choke.DepthShift;
        x = 0;
        var delta = choke.Length / 2 - LengthToRadiator;
        if (choke.IsUpDownChoke)
        {
            // Top/bottom chokes sit LengthFromLeft from the radiator's left end, and z goes
            // LengthToRadiator below the bottom or above the top.
            x -= radiator.Length / 2 - choke.LengthFromLeft;
            z = choke.ChokeType == ChokeType.Bottom ? -LengthToRadiator : LengthToRadiator + radiator.Height;
            return;
        }
        // The delta terms cancel, giving x = ±(radiator.Length/2 + LengthToRadiator); e.g.
        // radiator 1000 and length 100 give -600 for type 0, 600 otherwise.
        x = (int)choke.ChokeType switch
        {
            0 => delta - (radiator.Length / 2 + choke.Length / 2),
            _ => -delta + radiator.Length / 2 + choke.Length / 2
        };
        z = choke.LengthFromBottom;
    }

    public override string Get3DObjectLayer() => _fixtureViewGenerator.GetFixtureLayerName(AcId.paperId);

    /// <summary>
    /// Returns no parts when there is no parent pipe, because the pipe radius sizes the generated
    /// views; each part is then moved to the given point and put on the fixture layer.
    /// </summary>
    private List<IViewPart> GetView(double x, double y, double z, Point3d orientation)
    {
        var prts = new List<IViewPart>();

        var parentPipeId = this.GetParentPipeId();
        if (!parentPipeId.HasValue) return prts;
        var fixtureObject = Net.DatabaseObjects.GetDataObject(DbIdPrpType, DbId);

        var pipeRadius = PipeProjectDatabase.DbPipe.GetRadius(parentPipeId.Value);

        var fixtureView = _fixtureViewGenerator.Get3DViews(FixtureType, fixtureObject, pipeRadius, orientation, true);

        prts.AddRange(fixtureView);
        var layerName = Get3DObjectLayer();

        foreach (var partViews in prts)
        {
            partViews.Move(x, y, z);
            partViews.LayerName = layerName;
        }

        return prts;
    }

    private int? GetParentPipeId()
    {
        // A choke's DbId is passed on as the pipe id used for the radius lookup.
        if (ParentObject is Choke choke)
        {
            return choke.DbId;
        }

        if (ParentObject is Bypass bypass)
        {
            return bypass.PipeId;
        }

        // Null for other parents, so GetView draws nothing.
        return default;
    }

    #endregion

    #endregion

    #region Special equipment

    /// <summary>
    /// The list holds at most one object: none when IsSpec is off, when the filters hide this
    /// fixture, or when the cache has no object for the type and id.
    /// </summary>
    public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        var res = new List<IDbSpecificationObject>();
        if (!IsSpec)
        {
            return res;
        }

        if (!specFiltersInfo.ShowObject(this))
        {
            return res;
        }

        var realSpecObject = SpecTableCache.GetRealSpecObject(Net, DbIdPrpType, DbId, 1);
        if (realSpecObject != null)
        {
            res.Add(realSpecObject);
        }

        return res;
    }

    /// <summary>
    /// The spec quantity is fixed at one; assignments are ignored.
    /// </summary>
    public double SpecCount { get => 1; set { } }

    #endregion

    /// <summary>
    /// "-" replaces the short name when no database record resolves; the bypass form shows the
    /// percentage, the other a localized length text.
    /// </summary>
    public override string ToString()
        => IsOnBypass
            ? $"{(Db == null ? "-" : ((DbAcadDevice)Db).ShortName)}; dL = {PositionOnBypass}%"
            : string.Format(Localization.HtNetsLocalizationDictionary._0__DL__1_мм.GetLocalizedString(), Db == null ? "-" : ((DbAcadDevice)Db).ShortName, LengthToRadiator.ToInvariantString());

    /// <summary>
    /// Falls back to the enum default when the device is not a DbFixture.
    /// </summary>
    [Property(Visible = false)]
    public LocalResistanceType ResistanceType => (DbFixture as DbFixture)?.LocalResistanceType ?? default;

    /// <summary>
    /// Shown only for variable resistance types; it gates the visibility of the pressure-loss, Kv
    /// and comment fields.
    /// </summary>
    [UgoProperty]
    [PropertyOrder(310)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ResistanceTypeIsVariable))]
    [Property(Text = PipingCommonLocalizationDictionary._0000DB, Category = PlatformLocalizationDictionary._000011, Application = new[] { ApplicationTypeEnum.Heating })]
    public bool IsEnable { get; set; }

    [UgoProperty]
    [PropertyOrder(320)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ResistanceTypeIsVariableAndIsEnable))]
    [Property(Text = PipingCommonLocalizationDictionary._0000DC, Category = PlatformLocalizationDictionary._000011, Application = new[] { ApplicationTypeEnum.Heating }, ReadOnly = true)]
    public double PressureLoss
    {
        get => _pressureLoss;
        set
        {
            // Negative values are ignored, keeping the stored loss non-negative.
            if (value < 0)
            {
                return;
            }

            _pressureLoss = value;
        }
    }

    [UgoProperty]
    [PropertyOrder(325)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ResistanceTypeIsVariableAndIsEnable))]
    [Property(Text = PipingCommonLocalizationDictionary._0000FF, Category = PlatformLocalizationDictionary._000011, Application = new[] { ApplicationTypeEnum.Heating }, ReadOnly = true)]
    public double Kv
    {
        get => _kv;
        set
        {
            if (value < 0)
            {
                return;
            }

            _kv = value;
        }
    }

    [UgoProperty]
    [PropertyOrder(330)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ResistanceTypeIsVariableAndIsEnable))]
    [Property(Text = PipingCommonLocalizationDictionary._0000DE, Category = PlatformLocalizationDictionary._000011, Application = new[] { ApplicationTypeEnum.Heating })]
    public string PressureRegulationComment { get; set; }

    /// <summary>
    /// Devices that are not DbFixture contribute a zero coefficient to hydraulic calculations.
    /// </summary>
    public double LocalResistanceCoefficient => (DbFixture as DbFixture)?.LocalResistanceCoefficientForCalculation ?? 0;

    #region BuildingModel

    /// <summary>
    /// Set only during GenerateModelObjects, to make the base-class rotation overrides return zero.
    /// </summary>
    private bool IsGenerateModelObject { get; set; }

    /// <summary>
    /// The finally block resets the flag even if creation throws; the list holds zero or one
    /// element.
    /// </summary>
    List<IBuildingModelObject> IBuildingModelObjectProvider.GenerateModelObjects(BuildingModelContext context)
    {
        var elements = new List<IBuildingModelObject>();
        try
        {
            IsGenerateModelObject = true;
            var element = CreateFixtureModelObject();
            if (element is not null)
            {
                elements.Add(element);
            }
        }
        finally
        {
            IsGenerateModelObject = false;
        }

        return elements;
    }

    private TbFixtureElementModel CreateFixtureModelObject()
    {
        // Without symbol data for the current scheme name, no model element is produced.
        if (!_fixtureUgoSettingsService.GetUgoDataByName(FixtureSchemeUgoName, out var ugoData)) return null;

        var viewCreator = new TbFixtureModelDwgViewCreator(ugoData);
        var element = new TbFixtureElementModel(this, viewCreator)
        {
            AutoSelect = AutoSelect,
            Layer = _fixtureViewGenerator.GetFixtureLayer(AcId.paperId)
        };
        element.CopyRegulationParams(this);

        GetRadiatorFixtureOrientation(out var pos, out _);
        element.MoveToPosition(pos, new Point3d());

        // Views are shifted by -pos so their geometry is relative to the element placed at pos.
        var views = Get3DView();
        foreach (var viewPart in views)
        {
            viewPart.Move(-pos.X, -pos.Y, -pos.Z);
        }

        element.ViewParts.AddRange(views);

        viewCreator.IsFixture = true;

        if (Db is DbFixture dbFixture)
        {
            element.CodeOrShortName = dbFixture.CodeOrShortName;
            element.Diameter = dbFixture.Diameter;
            element.ConventionalPressure = dbFixture.ConventionalPressure;
            element.OperatingPressure = dbFixture.OperatingPressure;
        }

        // Special equipment is never auto-selected, whatever AutoSelect holds.
        if (Db is DbSpecialEquipement)
        {
            element.AutoSelect = false;
        }

        // -1 when no database record resolves, matching the "no record" value used for DbId.
        element.DbId = Db?.DbId ?? -1;
        element.DbDbIdType = UserDbIdType;

        // The inner methods are called directly because the overrides return zero while the flag
        // is set.
        var alpha = Get3DAlphaRotationInner();
        var beta = Get3DBetaRotationInner();
        var gamma = Get3DGammaRotationInner();
        var rotationMatrix = Matrix3DFactory.CreateRotationMatrix(alpha, beta, gamma);
        element.AxisX = rotationMatrix.X.Normalize();
        element.AxisZ = rotationMatrix.Z.Normalize();

        return element;
    }

    #endregion

    /// <summary>
    /// Starts true from the constructor and is copied into the generated model element.
    /// </summary>
    [PropertyOrder(130)]
    [UgoProperty]
    [Property(Text = PipingCommonLocalizationDictionary._000019, Category = PlatformLocalizationDictionary._000011)]
    public bool AutoSelect { get; set; }
}
