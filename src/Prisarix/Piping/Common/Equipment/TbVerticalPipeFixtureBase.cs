/*
 * Abstract base for fixtures on vertical pipes. It stores a pose in TransformMatrix as alpha, beta
 * and gamma angles in degrees, plus a main-axis twist and an inversion flag. From these it derives
 * the rotations used for drawing, the default 3D view parts and a TbFixtureElementModel for the
 * building model. The pose comes either from SetOrientation, which fills TransformMatrix from an
 * axis matrix and sets HasAutoOrientation, or from the manual MainAxeRotation and
 * InvertOrientation values. The Get3D*Rotation overrides choose between these two paths. Derived
 * classes supply the fixture type, the data object for views, database binding and the title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Equipment;

[EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
public abstract class TbVerticalPipeFixtureBase : VerticalStructDevice, IBuildingModelObjectProvider, ILocalResistanceObject,
    IBuildingInfoMark, ILabeledObject, ITbVerticalPipeObject, IAutoOrientedObject, IFixturePipeObject,
    ICustomModelObjectTypeDefinition
{
    public const int Version = 9;

    public abstract TbFixtureType FixtureType { get; set; }

    protected abstract IDataObject GetDataObject();
    protected abstract bool BindFittingToDb(IDbObject dbObject);

    private readonly IFixtureUgoSettingsService _fixtureUgoSettingsService;
    private readonly IUgoBaseComponent _ugoBaseComponent;
    private readonly IUgoTypes _ugoTypes;
    private readonly IFixtureViewGenerator _fixtureViewGenerator;

    public abstract string CustomTypeDefinition { get; }

    private string _category;

    /// <summary>
    /// The four UGO and view services are resolved once from CwPlatform here, so they must be
    /// registered before any fixture is constructed.
    /// </summary>
    protected TbVerticalPipeFixtureBase(IAcadNet net) : base(net)
    {
        _fixtureUgoSettingsService = CwPlatform.ResolveNotNull<IFixtureUgoSettingsService>();
        _ugoBaseComponent = CwPlatform.ResolveNotNull<IUgoBaseComponent>();
        _ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
        _fixtureViewGenerator = CwPlatform.ResolveNotNull<IFixtureViewGenerator>();
    }


    public override void Load()
    {
        base.Load();
        // Runs after base loading so the converter sees the property values that were just loaded.
        TbVerticalPipeFixtureMainAxeRotationConvertor.Convert(this);

    }

    /// <summary>
    /// Auto orientation takes effect only when HasAutoOrientation is also true; see
    /// Get3DAlphaRotation and its siblings.
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = CadToolwareLocalizationDictionary.IsAutoOriented,
        Category = CadToolwareLocalizationDictionary.GraphicEditor)]
    [UgoProperty(DefValue = false)]
    public bool IsAutoOriented { get; set; } = true;

    [UgoProperty]
    [PropertyOrder(200)]
    public AcadObjectTransform TransformMatrix { get; set; } =
        new AcadObjectTransform();

    [UgoProperty]
    [PropertyOrder(205)]
    [Property(Text = PipingCommonLocalizationDictionary.УГОНаСхеме,
        Category = PlatformLocalizationDictionary.Common, HasResetMenuItem = true)]
    [Editor(typeof(SelectObjectEditor<SchemeUgoNameSelector>), typeof(UITypeEditor))]
    public string SchemeUgoName { get; set; }

    /// <summary>
    /// Opens the UGO base for this fixture's UGO type and returns the chosen name. Returns an empty
    /// string when no UGO type maps to FixtureType or the type id is -1. Returns the current
    /// SchemeUgoName unchanged when ShowUgoBase returns false.
    /// </summary>
    public string SelectSchemeUgoName()
    {
        Type type = GetUgoType();

        if (type == null)
        {
            return string.Empty;
        }

        int id = _ugoTypes.GetTypeId(type);

        if (id == -1)
        {
            return string.Empty;
        }

        if (!_ugoBaseComponent.ShowUgoBase(out WoUgoData ugoData, id, false, true))
        {
            return SchemeUgoName;
        }

        return ugoData.UgoName;
    }

    /// <summary>
    /// Virtual so a derived fixture can map to a different UGO type than the one TbFixtures gives
    /// for FixtureType.
    /// </summary>
    protected virtual Type GetUgoType()
    {
        return TbFixtures.GetUgoTypeByEnum(FixtureType);
    }

    /// <summary>
    /// Db, DbDevice and DbObject are typed views of the same DbRef, and each is null when DbRef is
    /// not of that type. One reference can satisfy several of them, so GenerateModelObjects checks
    /// each one separately.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.Code)]
    public DbFixture Db => DbRef as DbFixture;

    public DbPressurePipingDevice DbDevice => DbRef as DbPressurePipingDevice;

    private DbPipingDeviceBase DbObject => DbRef as DbPipingDeviceBase;

    [UgoProperty]
    public int DbId { get; set; }

    public virtual bool AutoSelect { get; set; }

    public double LocalResistanceCoefficient
    {
        // Falls back to zero when DbRef is not a DbFixture, so an unbound fixture contributes no
        // local resistance.
        get { return Db?.LocalResistanceCoefficientForCalculation ?? 0; }
    }

    /// <summary>
    /// Возвращает слой на котором будет лежать объект данной фурнитуры.
    /// </summary>
    public override string Get3DObjectLayer()
    {
        return _fixtureViewGenerator.GetFixtureLayerName(AcId.paperId);
    }

    protected override bool Get3DBindAlphaToUgoOrientation()
    {
        return false;
    }

    [UgoProperty(DefValue = false)]
    public bool HasAutoOrientation { get; set; }

    [UgoProperty]
    [PropertyOrder(201)]
    [Property(Text = CadToolwareLocalizationDictionary.InvertOrientation,
        Category = CadToolwareLocalizationDictionary.GraphicEditor)]
    public bool InvertOrientation { get; set; }

    /// <summary>
    /// Held in degrees, as SetOrientation and GetResultRotationMatrix show; the manual alpha path
    /// converts it with ToRadians.
    /// </summary>
    [PropertyOrder(202)]
    [Property(Text = CadToolwareLocalizationDictionary.MainAxeRotation,
        Category = CadToolwareLocalizationDictionary.GraphicEditor)]
    [UgoProperty(DefValue = double.MinValue)]
    public double MainAxeRotation { get; set; }

    public void SetOrientation(Matrix3d rotationMatrix)
    {
        // A null matrix resets the manual pose: alpha comes from MainAxeRotation, beta is 90 and
        // gamma is 0 degrees. It also clears HasAutoOrientation, so the rotation getters fall back
        // to the manual path.
        if (rotationMatrix == null)
        {
            TransformMatrix.AlphaAngle = MainAxeRotation;
            TransformMatrix.BetaAngle = 90;
            TransformMatrix.GammaAngle = 0;
            HasAutoOrientation = false;
            return;
        }

        ThrowIf.Argument.IsNull(rotationMatrix, nameof(rotationMatrix));

        // Only the three axis directions are used and the origin is discarded, so the position
        // held in TransformMatrix is left unchanged.
        rotationMatrix.GetCoordinateSystem(out _, out Point3d axisX, out Point3d axisY, out Point3d axisZ);

        AlphaBetaGamaRotation angles = AlphaBetaGamaRotation.ConvertFromAxis(axisX, axisY, axisZ);
        // Angles are stored in degrees and converted back with ToRadians when
        // GetResultRotationMatrix rebuilds the matrix.
        TransformMatrix.AlphaAngle = angles.Alpha.ToDegrees();
        TransformMatrix.BetaAngle = angles.Beta.ToDegrees();
        TransformMatrix.GammaAngle = angles.Gamma.ToDegrees();
        HasAutoOrientation = true;
    }

    /// <summary>
    /// First rebuilds the axes from the stored TransformMatrix angles. It then optionally flips X
    /// and Y half a turn about Z, and finally twists Y and Z about X by MainAxeRotation. The
    /// resulting axes are converted back into alpha, beta and gamma in radians.
    /// </summary>
    private AlphaBetaGamaRotation GetResultRotationMatrix()
    {
        Matrix3D rotationMatrix = Matrix3DFactory.CreateRotationMatrix(
            TransformMatrix.AlphaAngle.ToRadians(), TransformMatrix.BetaAngle.ToRadians(),
            TransformMatrix.GammaAngle.ToRadians());

        Point3d axisX = rotationMatrix.X;
        Point3d axisY = rotationMatrix.Y;
        Point3d axisZ = rotationMatrix.Z;
        double angle = MainAxeRotation;

        // When inverted, the twist is mirrored: for example, a MainAxeRotation of 30 becomes 330.
        if (InvertOrientation)
        {
            axisX = axisX.RotateBy(Math.PI, axisZ);
            axisY = axisY.RotateBy(Math.PI, axisZ);
            angle = 360 - angle;
        }

        // X stays fixed, so the twist spins the fixture about its own main axis; an angle of 0
        // leaves Y and Z unchanged.
        axisY = axisY.RotateBy(angle.ToRadians(), axisX);
        axisZ = axisZ.RotateBy(angle.ToRadians(), axisX);
        return AlphaBetaGamaRotation.ConvertFromAxis(axisX, axisY, axisZ);
    }

    public override Point3d Get3DObjectPosition()
    {
        // The drawn position is the TransformMatrix origin lifted by Height along Z.
        return new Point3d(TransformMatrix.X, TransformMatrix.Y, TransformMatrix.Z + Height);
    }

    protected override double Get3DAlphaRotation()
    {
        // Both flags must be true to use the computed pose; otherwise alpha is simply
        // MainAxeRotation converted to radians.
        if (IsAutoOriented && HasAutoOrientation)
        {
            return GetResultRotationMatrix().Alpha;
        }
        else
        {
            return MainAxeRotation.ToRadians();
        }
    }

    protected override double Get3DBetaRotation()
    {
        if (IsAutoOriented && HasAutoOrientation)
        {
            return GetResultRotationMatrix().Beta;
        }
        else
        {
            // The manual beta is 90 degrees, or -90 when InvertOrientation is set.
            double res = 90;

            if (InvertOrientation)
            {
                res *= -1;
            }

            return res.ToRadians();
        }
    }

    protected override double Get3DGammaRotation()
    {
        if (IsAutoOriented && HasAutoOrientation)
        {
            return GetResultRotationMatrix().Gamma;
        }
        else
        {
            // The manual path never applies a gamma rotation.
            return 0;
        }
    }

    /// <summary>
    /// Returns an empty list when the derived class has no data object. Otherwise the views are
    /// generated along the Z axis, assigned to the fixture layer from Get3DObjectLayer, then lifted
    /// by Height.
    /// </summary>
    protected override List<IViewPart> GetGraphicDefaultViewParts()
    {
        List<IViewPart> result = new List<IViewPart>();
        IDataObject dataObject = GetDataObject();

        if (dataObject == null)
        {
            return result;
        }

        result.AddRange(_fixtureViewGenerator.Get3DViews(FixtureType, dataObject, 0, Point3d.AxeZ, false));

        string layerName = Get3DObjectLayer();
        result.ForEach(v => v.LayerName = layerName);

        foreach (IViewPart viewPart in result)
        {
            viewPart.Move(0, 0, Height);
        }

        return result;
    }

    [PropertyOrder(101)]
    [Property(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода,
        Category = PlatformLocalizationDictionary.Деталь, ReadOnly = true)]
    public string SystemNamePrp => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemNameById(SystemId);

    public int SystemId
    {
        // Prefers the parent joint's system, then the main owner's system if that owner is an
        // ITubeSystem, and returns -1 when neither applies.
        get
        {
            TbVerticalPipeJoint joint = ParentObject as TbVerticalPipeJoint;

            if (joint != null)
            {
                return joint.SystemId;
            }

            ITubeSystem subsystem = MainOwner as ITubeSystem;

            if (subsystem != null)
            {
                return subsystem.SystemId;
            }

            return -1;
        }
    }

    protected virtual string DeviceNameForLayer
    {
        get { return "TbFixtures"; }
    }

    public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
    {
        var result = new List<IBuildingModelObject>();

        WoUgoData ugoData;

        // When SchemeUgoName has no UGO settings, an empty list is returned and the fixture adds
        // nothing to the building model.
        if (!_fixtureUgoSettingsService.GetUgoDataByName(SchemeUgoName, out ugoData))
        {
            return result;
        }

        TbFixtureModelDwgViewCreator dwgViewCreator = new TbFixtureModelDwgViewCreator(ugoData);
        var tbFixtureElementModel = new TbFixtureElementModel(this, dwgViewCreator);
        // The as-cast passes null when this fixture does not implement IPressureRegulationFixture.
        tbFixtureElementModel.CopyRegulationParams(this as IPressureRegulationFixture);
        tbFixtureElementModel.Center = Point3d.Zero;
        tbFixtureElementModel.Rotate(Point3d.Zero);
        int systemId = SystemId;
        tbFixtureElementModel.Layer = _fixtureViewGenerator.GetFixtureLayer(AcId.paperId);
        // The model is placed at Height on Z and then turned half a turn about Z before the view
        // parts are attached.
        tbFixtureElementModel.MoveToPosition(new Point3d(0, 0, Height), Point3d.Zero);
        tbFixtureElementModel.Rotate(Math.PI, Point3d.AxeZ);
        List<IViewPart> viewParts = Get3DView();

        foreach (IViewPart viewPart in viewParts)
        {
            // Each view part from Get3DView is moved down by Height before being added to the
            // model.
            viewPart.Move(0, 0, -Height);
        }

        tbFixtureElementModel.ViewParts.AddRange(viewParts);
        dwgViewCreator.IsFixture = true;
        tbFixtureElementModel.SystemId = systemId;
        tbFixtureElementModel.AutoSelect = AutoSelect;
        IAcadNode acadNodeContainer = MainAcadNodeOwner;
        // A note level is set only when the owner has a TbFloorContour; it is the fixture height
        // plus the floor's absolute height.
        TbFloorContour contour = acadNodeContainer?.GetContour<TbFloorContour>();

        if (contour != null)
        {
            dwgViewCreator.NoteLevel = HeightFormatUtils.GetFormatedAbsolutHeight(Height + contour.FloorAbsolutHeight);
        }

        // Later blocks override earlier ones. Db's Diameter is replaced when the device implements
        // IDbDeviceWithTubeDiameter. A DbPipingDeviceBase sets DbId last and forces AutoSelect
        // off, even when this fixture's AutoSelect is true.
        if (Db != null)
        {
            tbFixtureElementModel.CodeOrShortName = Db.CodeOrShortName;
            tbFixtureElementModel.Diameter = Db.Diameter;
        }

        if (DbDevice != null)
        {
            tbFixtureElementModel.ConventionalPressure = DbDevice.ConventionalPressure;
            tbFixtureElementModel.OperatingPressure = DbDevice.OperatingPressure;
            tbFixtureElementModel.DbId = DbDevice.DbId;
        }

        if (DbDevice is IDbDeviceWithTubeDiameter dbDeviceWithDiam)
        {
            tbFixtureElementModel.Diameter = dbDeviceWithDiam.Diameter;
        }

        if (DbObject != null)
        {
            tbFixtureElementModel.DbId = DbObject.DbId;
            tbFixtureElementModel.AutoSelect = false;
        }

        tbFixtureElementModel.DbDbIdType = TbFixtures.GetTypeByEnum(FixtureType);
        result.Add(tbFixtureElementModel);
        // The model's axes come from the same rotation angles used for drawing, so the manual and
        // auto paths both carry over. HasLocalTransformation is turned off, and AxisX and AxisZ
        // are set from the normalized matrix axes.
        double alphaRotation = Get3DAlphaRotation();
        double betaRotation = Get3DBetaRotation();
        double gammaRotation = Get3DGammaRotation();
        Matrix3D rotationMatrix = Matrix3DFactory.CreateRotationMatrix(alphaRotation, betaRotation, gammaRotation);
        tbFixtureElementModel.HasLocalTransformation = false;
        tbFixtureElementModel.AxisX = rotationMatrix.X.Normalize();
        tbFixtureElementModel.AxisZ = rotationMatrix.Z.Normalize();
        return result;
    }

    #region implements IBuildingInfoMark

    IRoomContour IBuildingInfoMark.RoomObj { get; set; }
    IBuildingModelFloorContour IBuildingInfoMark.FloorObj { get; set; }

    [MarkableAttribute(CaeProjectLocalizationDictionary.NumberInProject)]
    public virtual string NumberInProjectMark { get; set; } = string.Empty;

    #endregion

    #region Имплементация интерфейса IBuildingInfoMark

    public virtual string Comment
    {
        // Always reflects Label, and assignments are ignored.
        get { return Label; }
        set { }
    }

    [MarkableAttribute(CaeProjectLocalizationDictionary.Building)]
    public string BuildingMark { get; set; } = string.Empty;

    [MarkableAttribute(CaeProjectLocalizationDictionary.Floor)]
    public string FloorMark { get; set; } = string.Empty;

    [MarkableAttribute(CaeProjectLocalizationDictionary.Room)] public string RoomMark { get; set; } = string.Empty;

    [MarkableAttribute(CaeProjectLocalizationDictionary.NumberInBuilding)]
    public string NumberInBuildingMark { get; set; } = string.Empty;

    [MarkableAttribute(CaeProjectLocalizationDictionary.NumberInFloor)]
    public virtual string NumberInFloorMark { get; set; } = string.Empty;

    [MarkableAttribute(CaeProjectLocalizationDictionary.NumberInRoom)]
    public string NumberInRoomMark { get; set; } = string.Empty;

    [UgoProperty(DefValue = false)]
    public bool IsDoMarkingSerializable { get; set; } = true;

    #endregion

    #region Интерфейс ILabeledObject

    string ILabeledObject.Marking
    {
        // Reads and writes Label, which in turn maps to TitleName.
        get { return Label; }
        set { Label = value; }
    }

    #endregion

    /// <summary>
    /// Composes the title the fixture shows from its type, label, height and bound device.
    /// </summary>
    public abstract void UpdateTitleName();

    public virtual string Label
    {
        get { return TitleName; }
        set { TitleName = value; }
    }

    [Property(Text = PlatformLocalizationDictionary.IsDoMarking, Category = PlatformLocalizationDictionary.Деталь)]
    [PropertyOrder(101)]
    public bool IsDoMarking
    {
        // Passes through to IsDoMarkingSerializable, which carries the UGO attribute, while this
        // property carries the property-grid attributes.
        get { return IsDoMarkingSerializable; }
        set { IsDoMarkingSerializable = value; }
    }

    public Point3d GetThreadedPosition(IDataJoint joint)
    {
        ThrowIf.Argument.IsNull(joint, nameof(joint));

        // Inside a TbVerticalPipe, X and Y come from the pipe's position for this fixture and Z
        // from the joint. Otherwise the joint position is returned unchanged.
        if (MainAcadNodeOwner is TbVerticalPipe owner)
        {
            Point3d point = owner.GetPositionByVerticalObject(this);

            return new Point3d(point.X, point.Y, joint.Position.Z);
        }
        else
        {
            return joint.Position;
        }
    }

    [UgoProperty]
    [PropertyOrder(300)]
    [Property(Text = PipingCommonLocalizationDictionary.Категория, Category = CadToolwareLocalizationDictionary.GraphicEditor, HasResetMenuItem = true)]
    [TypeConverter(typeof(CategoryNamesConverter))]
    public string Category
    {
        get { return _category; }
        set
        {
            _category = value;
            // Every assignment is also added to the shared ICategoriesCache, which the resolved
            // service receives on each set.
            CwPlatform.ResolveNotNull<ICategoriesCache>().Add(value);
        }
    }

    bool IAutoOrientedObject.BindToDb(IDbObject dbObject)
    {
        // Forwards to the abstract BindFittingToDb, so each derived fixture decides how it binds
        // to a database object.
        return BindFittingToDb(dbObject);
    }

    public void OnClassificationFailed()
    {
    }
}
