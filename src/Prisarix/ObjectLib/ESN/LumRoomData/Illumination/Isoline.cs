using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prisarix.CAE.DotFields;

namespace Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

/// <summary>
/// Изолиния освещённости: ломаная из точек сетки расчёта (в координатах области, мм) с одним
/// значением освещённости и цветом, которым она выводится.
/// </summary>
public sealed class Isoline : IEnumerable<Point>
{
    private readonly List<Point> _points = new List<Point>();

    /// <param name="illumination">Освещённость изолинии, лк</param>
    /// <param name="color">Цвет изолинии</param>
    public Isoline(double illumination, CwColor color)
    {
        Illumination = illumination;
        Color = color;
    }

    /// <summary>
    /// Освещённость изолинии, лк
    /// </summary>
    public double Illumination { get; }

    /// <summary>
    /// Цвет изолинии
    /// </summary>
    public CwColor Color { get; }

    /// <summary>
    /// Число точек
    /// </summary>
    public int Length => _points.Count;

    /// <summary>
    /// Точка по номеру (с начала линии)
    /// </summary>
    public Point this[int index] => _points[index];

    /// <summary>
    /// Добавляет точку в конец линии.
    /// </summary>
    public void AddPoint(Point point)
    {
        _points.Add(point);
    }

    /// <summary>
    /// Меняет направление линии.
    /// </summary>
    public void Reverse()
    {
        _points.Reverse();
    }

    /// <summary>
    /// Дописывает в конец точки другой линии. Начальная точка другой линии, совпадающая с концом
    /// этой, не повторяется.
    /// </summary>
    public void Merge(Isoline other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));
        int start = _points.Count > 0 && other._points.Count > 0 && _points[_points.Count - 1] == other._points[0] ? 1 : 0;
        for (int i = start; i < other._points.Count; i++)
        {
            _points.Add(other._points[i]);
        }
    }

    /// <summary>
    /// Точки линии по порядку
    /// </summary>
    public IReadOnlyList<Point> GetPoints()
    {
        return _points.ToArray();
    }

    /// <summary>
    /// Все точки одной из линий лежат на другой: более короткая из них лишняя. Пустая линия
    /// содержится в любой.
    /// </summary>
    public static bool IsolineContains(Isoline first, Isoline second)
    {
        Guard.ThrowIf.Argument.IsNull(first, nameof(first));
        Guard.ThrowIf.Argument.IsNull(second, nameof(second));
        Isoline shorter = first.Length <= second.Length ? first : second;
        Isoline longer = ReferenceEquals(shorter, first) ? second : first;
        HashSet<Point> points = new HashSet<Point>(longer._points);
        return shorter._points.All(points.Contains);
    }

    /// <summary>
    /// Точки — соседние узлы сетки расчёта: по каждой оси они отстоят не больше чем на шаг сетки
    /// (с допуском на округление). Совпадающие точки тоже соседние.
    /// </summary>
    public static bool IsNear(Point first, Point second, IDotFieldSettings settings)
    {
        Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
        const double tolerance = 1.0 + 1e-6;
        return Math.Abs(first.X - second.X) <= settings.StepX * tolerance
               && Math.Abs(first.Y - second.Y) <= settings.StepY * tolerance;
    }

    /// <inheritdoc />
    public IEnumerator<Point> GetEnumerator()
    {
        return _points.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
