using Guard;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Геометрия листов формата A3 альбомной ориентации единичного масштаба.</summary>
public static class A3Sheet
{
    /// <summary>Ширина листа, мм.</summary>
    public const double Width = 420.0;

    /// <summary>Высота листа, мм.</summary>
    public const double Height = 297.0;

    /// <summary>Левый край рамки.</summary>
    internal const double FrameLeft = 20.0;

    /// <summary>Отступ рамки.</summary>
    internal const double FrameMargin = 5.0;

    /// <summary>Ширина графы основной надписи.</summary>
    internal const double StampWidth = 185.0;

    /// <summary>Высота первого листа основной надписи.</summary>
    internal const double FirstStampHeight = 55.0;

    /// <summary>Высота продолжения основной надписи.</summary>
    internal const double NextStampHeight = 15.0;

    /// <summary>Левый край полезной области рамкой.</summary>
    public const double ContentLeft = 25.0;

    /// <summary>Правый край полезной области рамкой.</summary>
    public const double ContentRight = Width - 10.0;

    /// <summary>Нижний край полезной области рамкой.</summary>
    public const double ContentBottom = FirstStampHeight + 10.0;

    /// <summary>Верхний край полезной области заголовком.</summary>
    public const double ContentTop = Height - 10.0;

    /// <summary>Отступ полезной области от границы.</summary>
    private const double ContentInset = 5.0;

    /// <summary>Отступ под заголовком первого по счёту листа.</summary>
    private const double TitleZone = 6.0;

    /// <summary>Расстояние между листами ряда.</summary>
    private const double Gap = 30.0;

    /// <summary>Левый край места на ряду.</summary>
    /// <param name="number">Порядковый номер рядом.</param>
    public static double LeftOf(int number) => (number - 1) * (Width + Gap);

    /// <summary>Верх полезной области под заголовком.</summary>
    /// <param name="title">Заголовок листа.</param>
    public static double TopUnder(string title)
    {
        // A null title is rejected rather than being treated like an empty one.
        ThrowIf.Argument.IsNull(title, nameof(title));

        // An empty title gives back the full ContentTop of 287 mm; any non-empty title lowers it
        // by the title zone to 281 mm.
        return title.Length > 0 ? ContentTop - TitleZone : ContentTop;
    }
}
