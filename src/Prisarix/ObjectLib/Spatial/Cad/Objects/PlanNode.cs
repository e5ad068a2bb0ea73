using System;
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.CadWoIfaces;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.Spatial.Capture;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.Cad;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Общая база узлов спатиала на плане: ключ, хэш, поза, видимость по виду размещения.
/// </summary>
public abstract class PlanNode : AcadComplex, IPlanNode
{
    /// <summary>
    /// Resolved on each tooltip request rather than at construction.
    /// </summary>
    private readonly Func<IPlanTooltips> _tooltips;

    /// <summary>
    /// Относительный допуск при сравнении масштаба вида.
    /// </summary>
    private const double ScaleTolerance = 1e-6;

    /// <summary>
    /// Версия объекта для сериализации.
    /// </summary>
    public const int Version = 3;

    /// <summary>
    /// Число связей на точку соединения.
    /// </summary>
    private const int LinksPerPoint = 10;

    /// <summary>
    /// Возвращает признак, что объект должен сохранять размер бумаги при масштабировании вида.
    /// </summary>
    protected abstract bool KeepsPaperSize { get; }

    /// <summary>
    /// Проверяет, показывается ли объект для активного вида размещения.
    /// </summary>
    /// <param name="look">Вид размещения, в котором проверяется объект.</param>
    /// <returns><see langword="true"/>, если объект нужно показать для вида размещения.</returns>
    public abstract bool Shows(PlaceLook look);

    /// <inheritdoc cref="PlanNode(IAcadNet, Func{IPlanTooltips})" />
    protected PlanNode(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IPlanTooltips>)
    {
        // Duplicates the check in the chained constructor.
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
    }

    private string _objectTable = string.Empty;
    private string _hash = string.Empty;

    /// <param name="net">Сеть, в которой создаётся объект.</param>
    /// <param name="tooltips">Доступ к описаниям объектов задач.</param>
    protected PlanNode(IAcadNet net, Func<IPlanTooltips> tooltips) : base(net)
    {
        Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        Guard.ThrowIf.Argument.IsNull(tooltips, nameof(tooltips));
        _tooltips = tooltips;
    }

    /// <summary>
    /// Возвращает таблицу спатиал-объекта.
    /// </summary>
    [UgoProperty]
    public string ObjectTable
    {
        get => _objectTable;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _objectTable = value;
        }
    }

    /// <summary>
    /// Возвращает идентификатор спатиал-объекта.
    /// </summary>
    [UgoProperty]
    public int ObjectId { get; set; }

    /// <summary>
    /// Возвращает часть спатиал-объекта.
    /// </summary>
    [UgoProperty]
    public int ObjectPart { get; set; }

    /// <summary>
    /// Возвращает хэш назначения, который кэшируется в узле.
    /// </summary>
    [UgoProperty]
    public string Hash
    {
        get => _hash;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _hash = value;
        }
    }

    /// <summary>
    /// Возвращает ключ загруженного спатиал-объекта.
    /// </summary>
    public SpatialKey Key => string.IsNullOrEmpty(ObjectTable)
        ? SpatialKey.Empty
        : new SpatialKey(ObjectTable, ObjectId, ObjectPart);

    /// <summary>
    /// Возвращает текущую позу объекта на плане.
    /// </summary>
    public PlanPose Pose => PoseOf(GetCenter(), GetDirection());

    /// <summary>
    /// Возвращает стойку объекта плана; у узлов плана её нет.
    /// </summary>
    public SignStand? Stand => null;

    /// <summary>
    /// Проверяет, что узел нарисован в нужном масштабе: сохраняющие размер бумаги — в масштабе бумаги, остальные — в единичном.
    /// </summary>
    public virtual bool IsDrawnAt(double paperScale)
    {
        // The scale is read from the direction vector's length, which ScaleView sets.
        var expected = KeepsPaperSize ? paperScale : 1;
        return Math.Abs(GetDirection().Length() - expected) <= expected * ScaleTolerance;
    }

    /// <summary>
    /// Признак, что у объекта должна быть точка соединения.
    /// </summary>
    protected virtual bool Connects => false;

    /// <summary>
    /// Признак, что объекту нужна точка соединения, а её нет.
    /// </summary>
    public bool LacksConnectionPoint
    {
        // A node that does not connect never lacks a point, whatever the data holds.
        get => Connects && !GetMainCpInfo(out _, out _);
    }

    /// <summary>
    /// Добавляет точку соединения объектам, которые подключаются.
    /// </summary>
    public void AddConnectionPoint()
    {
        // Calling this again on a connecting node adds another point; it does not check for an
        // existing one.
        if (!Connects) return;
        // The data access is disposed at the end of the method.
        using var obj = GetDataAccess();
        obj.WoLinks.AddConnectionPoint(Point3d.Zero, ConnectionType.In, 0, LinksPerPoint);
    }

    /// <summary>
    /// Проверяет, что дочерний 3D-вид построен для того же канона тела.
    /// </summary>
    public bool Carries(PlanBody? body) => (GetChild<PlanBodyNode>()?.Canon ?? string.Empty) == (body?.Canon ?? string.Empty);

    /// <summary>
    /// Обновляет 3D-вид тела.
    /// </summary>
    public void ShowBody() => GetChild<PlanBodyNode>()?.GenerateView();

    /// <summary>
    /// Запоминает ключ и хэш в узле.
    /// </summary>
    /// <param name="key">Ключ спатиал-объекта.</param>
    /// <param name="hash">Хэш назначения.</param>
    public void Cache(SpatialKey key, string hash)
    {
        Guard.ThrowIf.Argument.IsNull(hash, nameof(hash));
        // An empty key clears the table, which makes Key read back as SpatialKey.Empty.
        ObjectTable = key.IsEmpty ? string.Empty : key.Table;
        ObjectId = key.Id;
        ObjectPart = key.Part;
        Hash = hash;
    }

    /// <summary>
    /// Поворачивает объект вокруг его точки ввода к целевому направлению плана.
    /// </summary>
    /// <param name="degrees">Целевое направление в градусах.</param>
    public void Turn(double degrees) => Rotate((degrees - Pose.Rotation) * Math.PI / 180.0, Point3d.AxeZ);

    /// <summary>
    /// Собирает позу из центра и направления обёрнутого компонента.
    /// </summary>
    /// <param name="complex">Обёрнутый компонент ядра.</param>
    /// <returns>Поза с направлением в градусах.</returns>
    internal static PlanPose PoseOf(IWoCadComplex complex)
    {
        Guard.ThrowIf.Argument.IsNull(complex, nameof(complex));
        return PoseOf(complex.ComplexCenter, complex.GetDirection());
    }

    /// <inheritdoc cref="IAcadNode" />
    public override void OnWoCopied()
    {
        // A copy must not keep the source's key and hash, so both are cleared and saved.
        Cache(SpatialKey.Empty, string.Empty);
        this.SaveMe();
    }

    /// <inheritdoc cref="AcadObject" />
    protected override string GetTooltipString()
    {
        var tooltip = _tooltips().Of(Key);
        // An empty tooltip from the tasks falls back to the host's default.
        return tooltip.Length > 0 ? tooltip : base.GetTooltipString();
    }

    private static PlanPose PoseOf(Point3d center, Point3d direction)
    {
        // Atan2 gives the angle of the direction vector in radians, converted to degrees and then
        // normalized by PlanPose.
        return new PlanPose(center.X, center.Y, PlanPose.Normalize(Math.Atan2(direction.Y, direction.X) * 180.0 / Math.PI));
    }
}
