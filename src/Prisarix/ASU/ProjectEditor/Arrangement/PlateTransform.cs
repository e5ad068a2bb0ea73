using System;
using System.Windows;
using Prisarix.ASU.Arrangement;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Перевод между системой плиты (Y вверх) и экранной системой (Y вниз).
/// Плита вписывается в вид с отступами и стоит по центру.
/// </summary>
public sealed class PlateTransform
{
    private readonly double _left;
    private readonly double _bottom;

    public PlateTransform(PlateSize plate, Size view, Thickness margin)
    {
        // At least 1 pixel, so margins larger than the view still give a positive scale.
        var width = Math.Max(view.Width - margin.Left - margin.Right, 1.0);
        var height = Math.Max(view.Height - margin.Top - margin.Bottom, 1.0);

        // The smaller ratio fits the whole plate; e.g. a 3000 x 1500 plate in a 600 x 600 area
        // gets Scale 0.2 and leaves 300 px of height free.
        Scale = Math.Min(width / plate.Width, height / plate.Height);
        _left = margin.Left + (width - plate.Width * Scale) / 2;
        // _bottom is the screen Y of plate Y 0; with the numbers above and top margin 0 it is (600
        // + 300) / 2 = 450, centring the plate vertically.
        _bottom = margin.Top + (height + plate.Height * Scale) / 2;
    }

    private PlateTransform(double scale, double left, double bottom)
    {
        Scale = scale;
        _left = left;
        _bottom = bottom;
    }

    public double Scale { get; }

    public Point ToView(double x, double y) =>
        new(_left + x * Scale, _bottom - y * Scale);

    public (double X, double Y) ToPlate(Point point) =>
        ((point.X - _left) / Scale, (_bottom - point.Y) / Scale);

    /// <summary>
    /// Приближение вокруг точки экрана: эта точка остаётся на месте.
    /// </summary>
    public PlateTransform Zoomed(double factor, Point around) =>
        new(
            Scale * factor,
            around.X - (around.X - _left) * factor,
            around.Y - (around.Y - _bottom) * factor);

    /// <summary>
    /// Сдвиг вида на вектор в пикселях экрана.
    /// </summary>
    public PlateTransform Panned(Vector by) =>
        new(Scale, _left + by.X, _bottom + by.Y);
}
