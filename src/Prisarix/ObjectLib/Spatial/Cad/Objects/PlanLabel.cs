using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Spatial.Cad.Objects;

/// <summary>
/// Раскладка и отрисовка надписей на плане: размер строки берётся у менеджера шрифтов ядра.
/// </summary>
public sealed class PlanLabel
{
    /// <summary>
    /// Шрифт надписи.
    /// </summary>
    public const string Font = "Arial";

    /// <summary>
    /// Межстрочный интервал в долях высоты шрифта.
    /// </summary>
    private const double LineSpacing = 1.4;

    private readonly ICwCadFontManager _fonts;

    /// <summary>
    /// Создаёт отрисовщик надписей с доступом к шрифтам.
    /// </summary>
    /// <param name="fonts">Менеджер шрифтов ядра.</param>
    public PlanLabel(ICwCadFontManager fonts)
    {
        Guard.ThrowIf.Argument.IsNull(fonts, nameof(fonts));
        _fonts = fonts;
    }

    /// <summary>
    /// Отдаёт габарит строки через ядро, с откатом по длине символов, если ядро вернёт ноль.
    /// </summary>
    public (double Width, double Height) Size(string text, double height)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));
        _fonts.GetTextSize(out var h, out var w, text, Font, height);
        // Falls back per dimension: a zero width becomes one height per character, e.g. 5 chars at
        // 2.5 give 12.5; a zero height becomes the requested height.
        return (w > 0 ? w : text.Length * height, h > 0 ? h : height);
    }

    /// <summary>
    /// Расстилает строки по центру: левый низ первой — (-W/2, top, 0), каждая следующая на
    /// межстрочный интервал ниже.
    /// </summary>
    public LabelLayout Centred(ImmutableArray<string> lines, double height)
    {
        // An empty lines array makes sizes[0] below throw; at least one line is required.
        var sizes = lines.Select(line => Size(line, height)).ToImmutableArray();
        var pitch = height * LineSpacing;
        // Centres the block vertically: with 3 lines, height 2.5, pitch 3.5 and first height 2.5,
        // top is (7 - 2.5) / 2 = 2.25.
        var top = (pitch * (lines.Length - 1) - sizes[0].Height) / 2;
        var corners = sizes
            .Select((size, index) => new Point3d(-size.Width / 2, top - index * pitch, 0))
            .ToImmutableArray();
        return new LabelLayout(lines, corners, height);
    }

    /// <summary>
    /// Рисует строки надписи в узел.
    /// </summary>
    public static void Draw(PlanNode node, LabelLayout layout)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(layout, nameof(layout));
        // Corners must have at least as many entries as Lines; Centred builds them one per line.
        for (var index = 0; index < layout.Lines.Length; index++)
        {
            node.AddTextToComplex(layout.Corners[index], Point3d.AxeX, layout.Lines[index], Font, layout.Height);
        }
    }
}
