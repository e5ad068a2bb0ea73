/*
 * Renders the calculated illuminance field of one zone as an image. Each result point can be drawn
 * as a one-pixel coloured cell, the isolines can be drawn instead, or both together, and the wall
 * contour is always drawn on top. Coordinates are divided by the grid steps StepX and StepY, so
 * one grid cell maps to one pixel of an NStepX by NStepY bitmap. The bitmap is then mirrored
 * vertically and stretched along the axis with the larger step, so that the picture keeps the real
 * proportions. Cell and isoline colours come from the legend service's active scheme, except
 * obstacles, which are drawn white.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.Utils;

#pragma warning disable CA1416

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// Построитель изображения для гистограммы
/// </summary>
public sealed class ImageBuilder
{
    private readonly ILegendColorService _legendColorService;

    public ImageBuilder(LpmInputData data, ILegendColorService legendColorService)
    {
        InputData = data;
        _legendColorService = legendColorService;
        CreateContour();
    }

    private LpmSettings Settings => InputData.Settings;

    private LpmInputData InputData { get; }

    private Point[]? Contour { get; set; }

    private void CreateContour()
    {
        var walls = InputData.GetWalls();
        
        // The int cast truncates wall vertices to whole units before they are stored as points.
        Contour = walls.Select(w => new Point((int)w.X, (int)w.Y)).ToArray();
    }
    
    private void DrawWalls(in DrawingContext g)
    {
        if (Contour is null)
        {
            return;
        }

        // Starting from the first vertex makes the first segment zero-length; each later segment
        // joins a vertex to the one before it.
        var p = Contour[0];
        foreach (var point in Contour)
        {
            g.DrawLine(new Pen(Brushes.Black, 1), new Point(p.X / Settings.StepX, p.Y / Settings.StepY), new Point(point.X / Settings.StepX, point.Y / Settings.StepY));
            p = point;
        }
    }
    
    private void DrawAmplitudePoints(in DrawingContext graphics)
    {
        foreach (var amplitudePoint in InputData.ActiveData.ResultPoints)
        {
            CwColor color;
            // Obstacle points are drawn white whatever their amplitude.
            if (amplitudePoint.IsObstacle)
            {
                color = CwColors.White;
            }
            else if (Settings.Interpolate)
            {
                color = _legendColorService.ActiveScheme.GetInterpolatedColor(amplitudePoint.Amplitude);
            }
            else
            {
                color = _legendColorService.ActiveScheme.GetColor(amplitudePoint.Amplitude);
            }

            // Each point becomes a 1 by 1 cell at its grid index, for example X = 1500 with StepX
            // = 500 gives column 3.
            graphics.DrawRectangle(new SolidColorBrush(CwColorConverter.Convert(color)), null, new Rect(amplitudePoint.Point.X / Settings.StepX, amplitudePoint.Point.Y / Settings.StepY, 1, 1));
        }
    }
    
    private void DrawIsoLines(in DrawingContext graphics)
    {
        // The isolines are recalculated every time an image is built.
        InputData.ActiveData.CalculateIsolines();

        var allLevels = InputData.ActiveData.Isolines.Levels;
        foreach (var level in allLevels)
        {
            // Levels without contours are skipped, so no pen is created for them.
            if (level.Loops2D.Contours.Count == 0)
            {
                continue;
            }

            var pen = new Pen(new SolidColorBrush(CwColorConverter.Convert(level.Info.Color)), 1);
            // The frozen pen is shared by all segments of the level.
            pen.Freeze();

            foreach (var contour in level.Loops2D.Contours)
            {
                var points = contour.Points;
                // Each contour is drawn as lines between consecutive points, so a contour with a
                // single point draws nothing.
                for (var i = 1; i < points.Count; i++)
                {
                    graphics.DrawLine(pen,
                        new Point(points[i - 1].X / Settings.StepX, points[i - 1].Y / Settings.StepY),
                        new Point(points[i].X / Settings.StepX, points[i].Y / Settings.StepY));
                }
            }
        }
    }

    public DrawingImage CreateImageSource()
    {
        var widthKoef = 1d;
        var heightKoef = 1d;
        // Example: StepX = 200 and StepY = 100 give widthKoef = 2, so a bitmap 10 pixels wide and
        // 20 high is drawn 20 by 20, which matches the real 2000 by 2000 extent. When the steps
        // are equal, heightKoef becomes 1 and nothing is stretched.
        if (Settings.StepX > Settings.StepY)
        {
            widthKoef = Settings.StepX / Settings.StepY;
        }
        else
        {
            heightKoef = Settings.StepY / Settings.StepX;
        }

        var visual = new DrawingVisual();
        using (var graphics = visual.RenderOpen())
        {
            // Any mode other than these two draws both the cells and the isolines; the walls are
            // drawn after either of them.
            if (Settings.IsolineDrawMode == IsolineDrawMode.AmplitudePoints)
            {
                DrawAmplitudePoints(graphics);
            }
            else if (Settings.IsolineDrawMode == IsolineDrawMode.Isolines)
            {
                DrawIsoLines(graphics);
            }
            else
            {
                DrawAmplitudePoints(graphics);
                DrawIsoLines(graphics);
            }

            DrawWalls(graphics);
        }

        // At 96 DPI one drawing unit equals one pixel, so cell (i, j) fills exactly pixel (i, j).
        var bitmapSource = new RenderTargetBitmap(Settings.NStepX, Settings.NStepY, 96, 96, PixelFormats.Pbgra32);
        bitmapSource.Render(visual);

        var drawingGroup = new DrawingGroup();
        using (var graphics = drawingGroup.Open())
        {      
            // Mirroring along Y shows rows with larger Y higher in the picture.
            graphics.PushTransform(new ScaleTransform(1, -1, 0, 0));
            graphics.DrawImage(bitmapSource, new Rect(0, 0, bitmapSource.PixelWidth * widthKoef, bitmapSource.PixelHeight * heightKoef));
        }

        return new DrawingImage(drawingGroup);
    }
}
