using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Cad.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Базовая точка плана: перекрестье осей X и Y в точке вставки.
/// </summary>
[UgoType(7003, Version = Version,
    Text = SpatialCadLocalizationDictionary.БазоваяТочкаПлана,
    IsVisibleInUgoEditor = false)]
public sealed class PlanBaseNode : PlanNode, IFloorMarker, IBuildingModelObjectProvider
{
    /// <summary>
    /// Sizes are in paper millimetres; Draw scales the whole cross by the paper scale afterwards,
    /// so these stay unscaled.
    /// </summary>
    private const double Radius = 1.5;     // круг вокруг крестовины, мм
    private const double AxisLength = 12;  // длина оси X, мм
    private const double Tail = 3;         // хвост осей назад, мм
    private const double ArrowLength = 2.5;
    private const double ArrowHalfWidth = 1;
    private const double TickLength = 6;    // длина оси Y вверх, мм

    /// <summary>
    /// Resolved lazily on each GenerateModelObjects call rather than once at construction.
    /// </summary>
    private readonly Func<IPlanModelObjects> _objects;

    /// <summary>
    /// Версия объекта для сериализации.
    /// </summary>
    public const int Version = 3;

    /// <summary>
    /// Создаёт базовую точку плана, получая доступ к моделям через платформу.
    /// </summary>
    /// <param name="net">Сеть, в которой создаётся объект.</param>
    public PlanBaseNode(IAcadNet net) : this(net, () => CwPlatform.ResolveNotNull<IPlanModelObjects>())
    {
        // The chained constructor repeats this check; this one keeps the public overload's
        // contract visible.
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
    }

    /// <summary>
    /// Создаёт базовую точку плана с явным доступом к доменным моделям.
    /// </summary>
    /// <param name="net">Сеть, в которой создаётся объект.</param>
    /// <param name="objects">Доступ к доменным моделям.</param>
    public PlanBaseNode(IAcadNet net, Func<IPlanModelObjects> objects) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
        _objects = objects;
    }

    /// <inheritdoc cref="PlanNode.KeepsPaperSize" />
    protected override bool KeepsPaperSize => true;

    #region Реализация IFloorMarker

    /// <summary>
    /// The base point always acts as the main floor marker, with an empty label and zero level.
    /// </summary>
    bool IFloorMarker.IsMainFloorMarker => true;

    string IFloorMarker.MarkerLabel => string.Empty;

    double IFloorMarker.ZeroLevel
    {
        get => 0;
        // Setters are no-ops: the level is fixed at zero and writes from the host are ignored.
        set { }
    }

    GlobalId IFloorMarker.LocalCoordinateSystemContourId => default(GlobalId);

    ILocalCoordinateSystemContour IFloorMarker.LocalCoordinateSystemContour
    {
        // The suppression operator asserts a containing floor contour; if none exists the getter
        // can still return null.
        get => this.GetContour<IBuildingModelFloorContour>()!;
        set { }
    }

    #endregion

    /// <inheritdoc cref="IBuildingModelObjectProvider.GenerateModelObjects"/>
    List<IBuildingModelObject> IBuildingModelObjectProvider.GenerateModelObjects(BuildingModelContext e)
    {
        // Model objects come from the domain models for this node and its area position, not from
        // the node's own geometry.
        return _objects().Of(this, AreaPosition).ToList();
    }

    /// <summary>
    /// Базовая точка плана показывается только в базовом виде размещения.
    /// </summary>
    /// <param name="look">Вид размещения, в котором проверяется объект.</param>
    /// <returns><see langword="true"/>, если вид размещения — <see cref="BaseLook"/>.</returns>
    public override bool Shows(PlaceLook look)
    {
        Guard.ThrowIf.Argument.IsNull(look, nameof(look));
        // Any look other than BaseLook, including derived looks not deriving from it, hides the
        // cross.
        return look is BaseLook;
    }

    internal void Draw(double paperScale)
    {
        // The X axis runs from -Tail to AxisLength, e.g. -3 to 12 mm, with an arrowhead whose
        // barbs end 2.5 mm back and 1 mm either side.
        var xEnd = new Point3d(AxisLength, 0, 0);
        AddCircleToComplex(Point3d.Zero, Radius, Point3d.AxeZ);
        AddLineToComplex(new Point3d(-Tail, 0, 0), xEnd);
        AddLineToComplex(xEnd, new Point3d(AxisLength - ArrowLength, ArrowHalfWidth, 0));
        AddLineToComplex(xEnd, new Point3d(AxisLength - ArrowLength, -ArrowHalfWidth, 0));
        // The Y axis has no arrowhead; it runs from -Tail up to TickLength, e.g. -3 to 6 mm.
        AddLineToComplex(new Point3d(0, -Tail, 0), new Point3d(0, TickLength, 0));
        // Scaling must come after all parts are added so IsDrawnAt sees a direction length equal
        // to paperScale.
        ScaleView(paperScale);
    }
}
