using System;

namespace Prisarix.ASU.Arrangement;

/// <summary>Размеры шкафа в миллиметрах.</summary>
public static class RackUnits
{
    /// <summary>Расстояние между осями двух соседних монтажных мест (1U).</summary>
    public const double Step = 44.45;

    /// <summary>Ширина 19-дюймового шкафа.</summary>
    public const double FieldWidth = 482.6;

    /// <summary>Ширина прорези в стойке.</summary>
    public const double Opening = 450;

    /// <summary>На сколько юнитов высотой шкаф в модели, когда высота не задана.</summary>
    public const int Default = 42;

    /// <summary>Сколько юнитов занимает толщина.</summary>
    public static int Of(double thickness) => Math.Max(1, (int)Math.Round(thickness / Step));
}
