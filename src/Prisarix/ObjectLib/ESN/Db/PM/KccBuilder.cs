/*
 * Draws a polar intensity diagram of one light distribution curve on a 520×533 bitmap. The curve
 * in plane 0 is blue and the one in plane 90 is red. CalculateMaxInPlanes samples both planes to
 * set _maxAmplitude, and the drawing methods divide by that value for their scale, so it must run
 * first. Each curve takes 360 samples, one per degree, around a full cut through its plane.
 */
using System;
using System.Drawing;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Db.PM;

/// <summary>
///     Класс, отвечающий за построение изображения кривой светораспределения светильника
/// </summary>
public sealed class KccBuilder
{
    private const int ImageSize = 500;

    private const int AnglesCount = 360;

    /// <summary>
    /// Shared scale for both curves, so they are drawn in the same units. It must be set by
    /// CalculateMaxInPlanes before any drawing.
    /// </summary>
    private double _maxAmplitude;

    /// <summary>
    /// Метод, вычисляющий максиальное значение освещенности.
    /// </summary>
    private void CalculateMaxInPlanes(double plane1, double plane2, IKccResult data)
    {
        var values = new double[AnglesCount * 2];

        //формируем точки для кривой кривой
        //в первой плоскости
        for (var i = 0; i < AnglesCount; i++)
        {
            // AnglesCount·i/AnglesCount equals i. The vertical angle is |180 - i| and the
            // horizontal angle is the plane for i < 180 and plane + 180 after. So i = 0 is
            // vertical 180, i = 180 is vertical 0, and i = 270 is vertical 90 on the opposite
            // side.
            var angle = AnglesCount * i / (double)AnglesCount;
            values[i] = data.GetValueAtAngles(Math.Abs(AnglesCount / 2 - (angle % AnglesCount)), 
                angle < AnglesCount / 2 ? plane1 : plane1 + AnglesCount / 2);
        }

        for (var i = AnglesCount; i < AnglesCount * 2; i++)
        {
            var angle = AnglesCount * (i - AnglesCount) / (double)AnglesCount;
            values[i] = data.GetValueAtAngles(Math.Abs(AnglesCount / 2 - (angle % AnglesCount)), 
                angle < AnglesCount / 2 ? plane2 : plane2 + AnglesCount / 2);
        }

        //Поиск максимального значения освещенности.
        _maxAmplitude = values[0];
        foreach (var value in values)
        {
            if (value > _maxAmplitude)
            {
                _maxAmplitude = value;
            }
        }

        //Корректировка максимального значения до ближайшего круглого числа.
        if (_maxAmplitude > 100)
        {
            // Rounds up to a multiple of 100 and leaves exact multiples unchanged: 437 → 500, 400
            // → 400.
            _maxAmplitude += (100 - (_maxAmplitude % 100)) % 100;
        }
        else
        {
            // Always adds at least 1: 43 → 50, 40 → 50, 100 → 110, and an all-zero curve gives 10,
            // so the later division by _maxAmplitude never sees zero.
            _maxAmplitude += 10 - (_maxAmplitude % 10);
        }
    }

    /// <summary>
    /// Метод, вычисляющий угол в радианах.
    /// </summary>
    private double GetAngleInRad(double angle)
    {
        return angle * Math.PI / 180;
    }

    /// <summary>
    /// Метод, чертящий оси координат.
    /// </summary>
    private void DrawAxis(Graphics graphics)
    {
        //Ось вертичакльная.
        graphics.DrawLine(Pens.Black, ImageSize / 2, 0, ImageSize / 2, ImageSize);
        //Ось горизонтальная.
        graphics.DrawLine(Pens.Black, 0, ImageSize / 2, ImageSize, ImageSize / 2);
    }

    /// <summary>
    /// Метод, чертящий рамку, ограничивающую кривую.
    /// </summary>
    private void DrawSquare(Graphics graphics)
    {
        //Верхняя граница.
        graphics.DrawLine(Pens.Gray, 1, 1, ImageSize - 1, 1);
        //Правая граница.
        graphics.DrawLine(Pens.Gray, ImageSize - 1, 1, ImageSize - 1, ImageSize - 1);
        //Нижняя граница.
        graphics.DrawLine(Pens.Gray, ImageSize - 1, ImageSize - 1, 1, ImageSize - 1);
        //Левая граница.
        graphics.DrawLine(Pens.Gray, 1, ImageSize - 1, 1, 1);
    }

    private void GenerateOnlyKcc(Graphics graphics, IKccResult data, double plane, Pen pen)
    {
        var values = new double[AnglesCount];

        for (var i = 0; i < AnglesCount; i++)
        {
            var angle = AnglesCount * i / (double)AnglesCount;
            values[i] = data.GetValueAtAngles(Math.Abs(AnglesCount / 2 - (angle % AnglesCount)),
                angle < AnglesCount / 2 ? plane : plane + AnglesCount / 2);
        }

        const double Scale = 1.1;
        // 250 is half of ImageSize, so the maximum lands at about 227 px from the centre, leaving
        // a margin.
        var ratio = (250 / _maxAmplitude) / Scale;

        var points = new Point[AnglesCount];
        for (var i = 0; i < AnglesCount; i++)
        {
            // Turning by -90° puts sample i = 0 (vertical 180) at the top, i = 90 on the right and
            // i = 180 (vertical 0) at the bottom, because screen y grows downward.
            var angle = AnglesCount * i / (double)AnglesCount - AnglesCount / 4;
            points[i] = new Point((int)(ImageSize / 2 + values[i] * Math.Cos(GetAngleInRad(angle)) * ratio),
                (int)(ImageSize / 2 + values[i] * Math.Sin(GetAngleInRad(angle)) * ratio));
        }

        var pt = points[0];
        foreach (var p in points)
        {
            // Identical consecutive points are skipped. The closing segment back to the first
            // point is drawn only when the last sample is positive.
            if (pt != p)
                graphics.DrawLine(pen, p, pt);

            pt = p;
        }

        //замыкание кривой
        if (values.Length > 0 && values[^1] > 0)
            graphics.DrawLine(pen, pt, points[0]);
    }

    private Image GenerateKcc(IKccResult data, double plane1, double plane2)
    {
        var image = new Bitmap(ImageSize, ImageSize);
        var values = new double[AnglesCount];

        //формируем точки для кривой кривой в первой плоскости
        for (var i = 0; i < AnglesCount; i++)
        {
            var angle = AnglesCount * i / (double)AnglesCount;
            values[i] = data.GetValueAtAngles(Math.Abs(AnglesCount / 2 - (angle % AnglesCount)),
            angle < AnglesCount / 2 ? plane1 : plane1 + AnglesCount / 2);
        }

        const double Scale = 1.1;
        // ImageSize/2 is 250, so this is the same ratio as in GenerateOnlyKcc.
        var ratio = (ImageSize / 2 / _maxAmplitude) / Scale;

        //промежуточное значение нормировки 
        var temp = _maxAmplitude / 3; 

        // The innermost ring is a third of the maximum. Above 100 it goes up to the next multiple
        // of 10, so 500/3 = 166.7 gives 170. Otherwise it is rounded, so 50/3 gives 17.
        if (_maxAmplitude > 100)
        {
            temp += 10 - temp % 10;
        }
        else
        {
            temp = Math.Round(temp, 0);
        }

        using var graphics = Graphics.FromImage(image);

        var points = new Point[AnglesCount];
        for (var i = 0; i < AnglesCount; i++)
        {
            var angle = AnglesCount * i / (double)AnglesCount - AnglesCount / 4;
            points[i] = new Point((int)(ImageSize / 2 + values[i] * Math.Cos(GetAngleInRad(angle)) * ratio),
                (int)(ImageSize / 2 + values[i] * Math.Sin(GetAngleInRad(angle)) * ratio));

            //если угол % 15 == 0  - рисуем серую линию
            if ((angle % 15).EqualsWithEpsilon(0))
            {
                // Draws one grid ray per 15° of drawing angle, 24 in all over -90…269. Each ray
                // runs from the inner ring out to a radius of 500 px, beyond the bitmap, so it
                // reaches the edge.
                graphics.DrawLine(Pens.LightGray,
                    (int)(ImageSize / 2 + temp * Math.Cos(GetAngleInRad(angle)) * ratio),
                    (int)(ImageSize / 2 + temp * Math.Sin(GetAngleInRad(angle)) * ratio),
                    (int)(ImageSize / 2 * (1 + 2 * Math.Cos(GetAngleInRad(angle)))),
                    (int)(ImageSize / 2 * (1 + 2 * Math.Sin(GetAngleInRad(angle)))));
            }
        }

        //Рисуем оси.
        DrawAxis(graphics);

        //Рисуем рамку.
        DrawSquare(graphics);

        using var headingFont = new Font(SystemFonts.DefaultFont.FontFamily.Name, 12);

        //Рисуем нормировочную кривую
        graphics.DrawEllipse(Pens.LightGray,
            (int)(ImageSize / 2 - _maxAmplitude * ratio),
            (int)(ImageSize / 2 - _maxAmplitude * ratio),
            (int)(_maxAmplitude * ratio * 2), (int)(_maxAmplitude * ratio * 2));
        //Подпись к ней - максимальное значение: "вычисленное максимальное" значение 
        graphics.DrawString(
            DoubleParser.ToString(_maxAmplitude, null as string),
            headingFont, Brushes.Black, ImageSize / 2 + 3,
            (int)(ImageSize / 2 - _maxAmplitude * ratio) - 17);

        //Рисуем оставшиейся нормировочные кривые и цифровые подписи
        for (var i = 1; i < 3; i++)
        {
            // The second and third rings follow the same rounding. For a maximum of 500 they are
            // 170 and 340, drawn inside the outer ring labelled 500.
            temp = _maxAmplitude / 3 * i; //промежуточное значение нормировки 
            if (_maxAmplitude > 100)
            {
                temp += 10 - temp % 10;
            }
            else
            {
                temp = Math.Round(temp, 0);
            }

            graphics.DrawEllipse(Pens.LightGray, (int)(ImageSize / 2 - temp * ratio),
                (int)(ImageSize / 2 - temp * ratio), (int)(temp * ratio * 2), (int)(temp * ratio * 2));
            graphics.DrawString(
                DoubleParser.ToString(temp, null as string),
                headingFont, Brushes.Black, ImageSize / 2 + 3,
                (int)(ImageSize / 2 - temp * ratio) - 17);
        }

        
        // The blue plane-1 curve is drawn after the grid, axes and rings so that it lies on top of
        // them.
        var pt = points[0];
        foreach (var p in points)
        {
            if (pt != p)
                graphics.DrawLine(Pens.Blue, p, pt);

            pt = p;
        }

        //замыкание кривой
        if (values.Length > 0 && values[^1] > 0)
            graphics.DrawLine(Pens.Blue, pt, points[0]);


        // Plane 2 is sampled again and drawn in red on the same graphics, using the same
        // _maxAmplitude scale.
        GenerateOnlyKcc(graphics, data, plane2, Pens.Red);


        return image;
    }

    private Image GenerateKccInPlanes(double plane1, double plane2, IKccResult data)
    {
        // The canvas is 20 px wider and 33 px taller than the plot, to leave room for the
        // direction labels and the legend.
        var image = new Bitmap(ImageSize + 20, ImageSize + 33);

        using var graphics = Graphics.FromImage(image);

        // Null data returns a blank canvas, with no plot and no labels.
        if (data != null)
        {
            CalculateMaxInPlanes(plane1, plane2, data);
            // The plot is offset by (10, 16), so the "0°" label at y = ImageSize + 16 sits just
            // below its bottom edge.
            graphics.DrawImage(GenerateKcc(data, plane1, plane2), 10, 16);
        }
        else
        {
            return image;
        }

        using var headingFont = new Font(SystemFonts.DefaultFont.FontFamily.Name, 12);
        //Рисуем "главные" направления
        graphics.DrawString("0°", headingFont, Brushes.Black, ImageSize / 2 + 2, ImageSize + 16);
        graphics.DrawString("90°", headingFont, Brushes.Black, ImageSize - 20, ImageSize / 2 + 16);

        var n = 16;
        graphics.DrawString(LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.RedAxe), headingFont, Brushes.Black, n, 
            ImageSize - 2 * n);
        graphics.DrawString(LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.BlueAxe), headingFont, Brushes.Black, n, 
            ImageSize - 1 * n);

        return image;
    }

    /// <summary>
    /// Метод, принимающий данные кривой через интерфейс <see cref="IKccResult"/>
    /// и возвращающий изображение кривой светораспределения.
    /// </summary>
    public Image GenerateKcc(IKccResult data)
    {
        // Always draws the 0° and 90° planes.
        return GenerateKccInPlanes(0, 90, data);
    }
}
