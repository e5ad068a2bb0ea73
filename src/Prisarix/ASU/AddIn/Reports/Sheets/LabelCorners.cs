using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Углы площадки зоны обозначения позиции.</summary>
public static class LabelCorners
{
    /// <summary>Угол позиции надписи.</summary>
    /// <param name="label">Зона надписи.</param>
    /// <param name="width">Видимая ширина знаков.</param>
    /// <param name="height">Видимая высота знаков.</param>
    public static Point3d CornerOf(this SchemeLabel label, double width, double height)
    {
        Point3d direction = label.DirectionOf();
        // This is the direction turned 90° counter-clockwise: along X it gives (0,1), and along Y
        // it gives (-1,0).
        Point3d across = new(-direction.Y, direction.X, 0.0);

        // Alignments not listed map to (0,1), the same as a top-left anchor.
        var (fractionAlong, fractionAcross) = Fractions(label.Align);

        // For MiddleMiddle with width 10 and height 4 on a horizontal label, the corner sits at
        // Position + (-5, -2).
        return label.Position
               - direction * (fractionAlong * width)
               - across * (fractionAcross * height);
    }

    /// <summary>Направление строки знаков.</summary>
    /// <param name="label">Зона надписи.</param>
    public static Point3d DirectionOf(this SchemeLabel label) => label.IsVertical
        ? new(0.0, 1.0, 0.0) : new(1.0, 0.0, 0.0);

    /// <summary>Доли смещения угла вдоль и поперёк строки знаков.</summary>
    /// <param name="align">Способ привязки знаков.</param>
    private static (double Along, double Across) Fractions(RpAlign align) => align switch
    {
        RpAlign.BottomLeft => (0.0, 0.0),
        RpAlign.MiddleLeft => (0.0, 0.5),
        RpAlign.BottomMiddle => (0.5, 0.0),
        RpAlign.MiddleMiddle => (0.5, 0.5),
        RpAlign.TopMiddle => (0.5, 1.0),
        RpAlign.BottomRight => (1.0, 0.0),
        RpAlign.MiddleRight => (1.0, 0.5),
        RpAlign.TopRight => (1.0, 1.0),
        _ => (0.0, 1.0)
    };
}
