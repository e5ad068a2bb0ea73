using Prisarix.Acad;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Module;

/// <summary>
/// Информация о точке мыши.
/// </summary>
public sealed class PointInfo
{
    /// <summary>
    /// Последняя точка, кликнутая пользователем.
    /// </summary>
    public Point3d LastUserPickPoint { get; set; }

    /// <summary>
    /// Точка для заполнения в <see cref="Elements.PointElement"/> по результату пикинга.
    /// </summary>
    public Point3d CustomJigPoint { get; set; } = Point3d.Invalid;

    /// <summary>
    /// Точка конца построения <see cref="Elements.PointElement"/>.
    /// </summary>
    public Point3d Point
    {
        // Setting Point also overwrites CustomJigPoint, so an assignment to CustomJigPoint made
        // before Point is lost.
        get => _point;
        set
        {
            _point = value;
            CustomJigPoint = value;
        }
    }

    /// <summary>
    /// Идентификатор базовой точки в конечном объекте.
    /// </summary>
    public GlobalId PointId { get; set; }

    /// <summary>
    /// Использовать начальную высоту из объекта.
    /// </summary>
    public bool UseObjectStartHeight { get; set; }

    /// <summary>
    /// Использовать конечную высоту из объекта.
    /// </summary>
    public bool UseObjectEndHeight { get; set; }

    /// <summary>
    /// Starts as Invalid so an unset point can be told apart from a real origin.
    /// </summary>
    private Point3d _point = Point3d.Invalid;

    /// <summary>
    /// Сбросить состояние
    /// </summary>
    public void ResetPointInfo()
    {
        // Point is reset after CustomJigPoint, and its setter sets CustomJigPoint to Invalid
        // again, so both end up Invalid.
        CustomJigPoint = Point3d.Invalid;
        Point = Point3d.Invalid;
        LastUserPickPoint = Point3d.Invalid;
        PointId = default;
        UseObjectStartHeight = false;
        UseObjectEndHeight = false;
    }
}
