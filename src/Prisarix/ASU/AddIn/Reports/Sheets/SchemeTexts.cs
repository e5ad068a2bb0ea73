/*
 * Measures and writes the labels of the sheet picture. TextOf reads the text height for a report
 * style and pairs it with a width function, and Write measures a label, finds its corner from the
 * alignment and adds Arial text relative to the origin.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

/// <summary>Надписи метафайла — те же примитивы, что и в плане сети.</summary>
[Component]
public sealed class SchemeTexts : ISchemeTexts
{
    private readonly IAcadReportService _reports;
    private readonly PlanLabel _label;

    /// <summary>Создаёт надписи метафайла.</summary>
    /// <param name="reports">Высоты текста по стилю отчётов.</param>
    /// <param name="fonts">Менеджер шрифтов CAD.</param>
    public SchemeTexts(IAcadReportService reports, ICwCadFontManager fonts)
    {
        Guard.ThrowIf.Argument.IsNull(reports);
        Guard.ThrowIf.Argument.IsNull(fonts);
        _reports = reports;
        // A single label measurer built from the font manager serves both width queries and
        // writing.
        _label = new PlanLabel(fonts);
    }

    /// <inheritdoc />
    public SheetText TextOf(string styleName)
    {
        Guard.ThrowIf.Argument.IsNull(styleName);
        var height = _reports.GetTextHeight(styleName);
        // The width function measures with the style height and keeps only the width of the
        // measured size.
        return new SheetText(height, text => _label.Size(text, height).Item1);
    }

    /// <inheritdoc />
    public void Write(AcadComplex node, SchemeLabel label, Point3d origin)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // The measured size determines the corner of an aligned label, and the origin is
        // subtracted so the text is stored relative to the node.
        var (width, height) = _label.Size(label.Text, label.Height);
        node.AddTextToComplex(
            LabelCorners.CornerOf(label, width, height) - origin,
            LabelCorners.DirectionOf(label),
            label.Text,
            "Arial",
            label.Height);
    }
}
