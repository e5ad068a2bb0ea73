/*
 * Implements a pipe fitting that takes one of two paths depending on whether it is virtual, which
 * is true only when the application runs as a model server. A virtual fitting draws its own 2D
 * symbols from graphic symbol data and builds its 3D view from its child TbFittingElement objects.
 * A non-virtual fitting builds one FittingModel, oriented by the object's alpha/beta/gamma angles.
 * BindToDb sets FittingType and DbId from a DbTubeJoint, and OnClassificationFailed resets both to
 * None and -1. Writing FittingTypePrp also clears DbId, so a type change never keeps the previous
 * database element.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Acad.Module;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using static Prisarix.Piping.Common.Fitting.PropertyVisible.PropertyVisible;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using static Prisarix.Piping.Common.Fitting.TbFittingConnectionDataExtension;
using static Prisarix.Utils.Point3d.Point3d;
using Prisarix.Piping.Common.Fitting.PropertyVisible;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;

namespace Prisarix.Piping.Common.Fitting;

[NoteTableAttribute(Text = CaeProjectLocalizationDictionary.Отвод)]
[UgoTypeAttribute(6016, Version = TbFitting.Version,
    Text = CaeProjectLocalizationDictionary.Отвод, IsShowInPropPage = false)]
public sealed class TbFitting : TbFittingBase, ITbObject, IFitting, ICustomModelObjectTypeDefinition, IStructureCompose, IAutoOrientedObject
{
    /// <summary>
    /// Also passed as the version in the UgoTypeAttribute above the class.
    /// </summary>
    public const int Version = 12;

    /// <summary>
    /// Виртуализован ли этот фитинг
    /// </summary>
    public override bool IsVirtualFitting => ApplicationInformation.ApplicationType is ApplicationTypeEnum.ModelServer;

    /// <summary>
    /// Re-reads the children on every access; nothing is cached between calls.
    /// </summary>
    private IReadOnlyList<TbFittingElement> InnerFittings => GetChildren<TbFittingElement>();

    public TbFitting(IAcadNet net) : base(net)
    {
        TitleName = CaeProjectLocalizationDictionary.Отвод.GetLocalizedString();
    }

    public override System.Enum Image => PipingDB.Images.Отвод;

    protected override void Redraw2D()
    {
        // Only a virtual fitting draws 2D symbols; otherwise Redraw2D adds nothing.
        if (IsVirtualFitting)
        {
            DrawFitting2d();
        }
    }

    private void DrawFitting2d()
    {
        var drawingSymbols = this.GetDrawGraphicSymbolData();

        // The symbol length is the system FittingLength setting times 100, and the circle radius
        // is a quarter of that; a setting of 2 gives length 200 and radius 50.
        double length = CwPlatform.ResolveNotNull<ICommonSystemSettings>().SystemSettings.FittingLength * 100;
        var circleRadius = length / 4;
        
        foreach (var drawData in drawingSymbols)
        {
            var count = drawData.ThreadDirections.Count;
            // A symbol with a single thread direction is drawn as a plug: only a circle at its
            // position, with no line.
            if (count == 1)
            {
                DrawGag(drawData, circleRadius);
                continue;
            }

            if (count == 2)
            {
                var direction1 = drawData.ThreadDirections[0];
                var direction2 = drawData.ThreadDirections[1];
                // For unit directions, the cross product's length is the sine of the angle between
                // them. A value below 1° in radians (about 0.01745) treats the two threads as
                // collinear.
                var diff = direction1.CrossProduct(direction2);
                if (diff.Length() < 1d.ToRadians())
                {
                    var inner = InnerFittings.FirstOrDefault(f => f.ThreadId == drawData.ThreadId);
                    // A collinear pair is drawn only when the child element with the same ThreadId
                    // is a Reducer. Any other collinear pair, or one with no matching child, is
                    // skipped without drawing.
                    if (inner is not { FittingType: TbFittingElementType.Reducer })
                    {
                        continue;
                    }
                    
                    // The reducer triangle uses length / 1.5; a length of 200 gives a size of
                    // about 133.3.
                    DrawReducer(inner, drawData, length / 1.5);
                    continue;
                }
            }
            // Bends, tees and other non-collinear symbols fall through to here, as do symbols with
            // three or more threads.
            DrawFitting(drawData, length, circleRadius);
        }
        // Runs once, after every symbol has been added.
        SendToTopZOrder();
    }

    private void DrawFitting(DrawData drawData, double fittingLength, double circleRadius)
    {
        // Symbol positions are converted to be relative to AreaPosition before drawing.
        var basePosition = drawData.Position - AreaPosition;
        foreach (var direction in drawData.ThreadDirections)
        {
            var end = basePosition + direction * fittingLength;
            WoGraphicContext.WoGraphicsAddLine(basePosition, end, drawData.Layer, true);
            // Each thread gets a line of fittingLength from the base point, then an arc of
            // circleRadius at the line's end, with the thread direction passed as the arc's
            // direction argument.
            WoGraphicContext.WoGraphicsAddArc(end, direction, 0, 0, circleRadius, drawData.Layer, true);
        }
    }
    
    private void DrawGag(DrawData drawData, double circleRadius)
    {
        var basePosition = drawData.Position - AreaPosition;
        var direction = drawData.ThreadDirections[0];
        WoGraphicContext.WoGraphicsAddArc(basePosition, direction, 0, 0, circleRadius, drawData.Layer, true);
    }
    
    private void DrawReducer(TbFittingElement innerFitting, DrawData drawData, double size)
    {
        var matrix = innerFitting.TransformMatrix;
        // The element's matrix angles are converted to radians before the rotation matrix is
        // built.
        var transformMatrix = Matrix3DFactory.CreateRotationMatrix(matrix.AlphaAngle.ToRadians(), matrix.BetaAngle.ToRadians(), matrix.GammaAngle.ToRadians());

        // Measures the rotated X axis against the global X axis about Z, which gives the
        // triangle's in-plane rotation.
        var localAngle = transformMatrix.X.AngleTo(AxeX, AxeZ);
        
        // The triangle has its apex at +size on X and its base corners at (-size, ±size), all
        // rotated by localAngle.
        var p1 = new Point3d(size, 0, 0).GetRotated(AxeZ, localAngle);
        var p2 = new Point3d(-size, size, 0).GetRotated(AxeZ, localAngle);
        var p3 = new Point3d(-size, -size, 0).GetRotated(AxeZ, localAngle);
        var basePosition = drawData.Position - AreaPosition;
        var end1 = basePosition + p1;
        var end2 = basePosition + p2;
        var end3 = basePosition + p3;
        // end1 is repeated at the end to close the wipeout outline.
        WoGraphicContext.WoGraphicsAddWipeout(new Point3d[]{ end1, end2, end3, end1}, drawData.Layer, true);
    }

    #region IFitting

    /// <summary>
    /// Тип фитинга
    /// </summary>
    [UgoProperty]
    public TbFittingType FittingType { get; set; }

    /// <summary>
    /// Тип фитинга (для обращения напрямую)
    /// </summary>
    [Reflection.PropertyOrder(199)]
    [Reflection.Property(Text = PipingCommonLocalizationDictionary.ТипФитинга,
        Category = PlatformLocalizationDictionary.Девелоперские,
        TypeConverter = typeof(FittingTypeValuesConverter))]
    [DynamicPropertyFilter(typeof(IsNotVirtualFitting))]
    public string FittingTypePrp
    {
        get => FittingType.GetTypeNameByEnum();
        set
        {
            // Resetting DbId to -1 unbinds the previous database element whenever the type is set
            // through this property.
            FittingType = value.GetEnumByTypeName();
            DbId = -1;
        }
    }

    /// <summary>
    /// The database type to bind depends on the current FittingType, so it changes when the type
    /// changes.
    /// </summary>
    public override System.Type UserDbIdType => FittingType.GetDbTypeByEnum();

    bool IAutoOrientedObject.BindToDb(IDbObject dbObject)
    {
        // A null or non-joint object leaves these defaults, so the fitting resets to None with
        // DbId -1.
        var type = TbFittingType.None;
        var dbId = -1;
        var connection = dbObject as DbTubeJoint;
        if (connection != null)
        {
            type = connection.JointType.GetFittingEnumByJointEnum();
            // A joint with JoinMethodType.None sets only the fitting type; DbId stays -1.
            if (connection.JoinMethod != JoinMethodType.None)
            {
                dbId = connection.GetJointElementDbId();
            }
        }

        bool isChanged = false;
        if (FittingType != type)
        {
            FittingType = type;
            isChanged = true;
        }

        if (DbId != dbId)
        {
            DbId = dbId;
            isChanged = true;
        }

        // SaveMe runs only when the type or id actually changed. The return value tells the caller
        // whether a change happened.
        if (isChanged)
        {
            SaveMe();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Passing null reuses the reset path in BindToDb, so a failed classification saves only if the
    /// fitting was bound before.
    /// </summary>
    public void OnClassificationFailed()
    {
        (this as IAutoOrientedObject).BindToDb(null);
    }

    protected override List<IBuildingModelObject> GenerateModelObjects(IAcadObject origObject,
        AcadSystemLayer layer, Point3d pos, List<IViewPart> viewParts, IAcadNet acadNet)
    {
        Guard.ThrowIf.Argument.IsNull(origObject, nameof(origObject));
        Guard.ThrowIf.Argument.IsNull(acadNet, nameof(acadNet));
        
        // Виртуализованный фитинг графику не строит
        if (IsVirtualFitting)
        {
            return new List<IBuildingModelObject>();
        }
        
        // A fitting whose type is None produces no model objects.
        if (FittingType == TbFittingType.None)
        {
            return new List<IBuildingModelObject>();
        }
        
        GetAlphaBetaGammaAngles(out var alpha, out var beta, out var gamma);

        var m = Matrix3DFactory.CreateRotationMatrix(alpha, beta, gamma);

        // The model is centred at pos, and its X and Z axes come from the normalized rotation
        // matrix. HasLocalTransformation is false because the axes already carry the orientation.
        var model = new FittingModel(origObject, new FittingModelDwgDwgViewCreator())
        {
            Layer = layer,
            Center = pos,
            AxisX = m.X.Normalize(),
            AxisZ = m.Z.Normalize(),
            HasLocalTransformation = false
        };
        // The supplied view parts are attached to the single model that is returned.
        model.ViewParts.AddRange(viewParts);
        return new List<IBuildingModelObject> { model };
    }

    protected override bool TryGetCustomGraphic(out List<IViewPart> viewParts)
    {
        viewParts = new List<IViewPart>();

        // A non-virtual fitting returns false with an empty list and supplies no custom graphic.
        if(!IsVirtualFitting)
        {
            return false;
        }

        // Each child element contributes its own 3D view parts to the combined list.
        foreach (var innerChild in GetChildren<TbFittingElement>())
        {
            viewParts.AddRange(innerChild.Get3DView());
        }
        return true;
    }

    protected override void OnRecalcView()
    {
        var trace = AcadTrace.GetElementTrace(this);
        // On a model server, UpdateObjectOnThisTrace gets false as its extra argument; other
        // application types use the default overload.
        if (ApplicationInformation.ApplicationType is ApplicationTypeEnum.ModelServer)
        {
            trace?.UpdateObjectOnThisTrace(this, false);
        }
        else
        {
            trace?.UpdateObjectOnThisTrace(this);
        }

        RecalcHeight();
        // Keeps the visibility of the 2D graphics in step with Redraw2D, which draws only for a
        // virtual fitting.
        WoGraphicContext.IsWoGraphicsVisible = IsVirtualFitting;
    }

    #endregion

    #region StructureCompose

    /// <summary>
    /// Можно ли добавить объекты в ObjectContainer
    /// </summary>
    bool IStructureCompose.IsCanAddToObj => false;

    /// <summary>
    /// Можно ли удалить объекты из ObjectContainer
    /// </summary>
    bool IStructureCompose.IsCanRemoveObj => false;

    /// <summary>
    /// Можно ли переписать родительский контейнер в объект данного типа.
    /// </summary>
    bool IStructureCompose.IsCanUpObj => false;

    /// <summary>
    /// Можно ли преобразовать данный тип в родительский контейнер.
    /// </summary>
    bool IStructureCompose.IsCanDownObj => false;

    #endregion

    /// <summary>
    /// Возвращает пользовательское определение типа объекта
    /// </summary>
    public string CustomTypeDefinition => FittingTypePrp;
}
