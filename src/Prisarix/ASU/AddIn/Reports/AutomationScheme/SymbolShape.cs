namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

using System;
using System.Collections.Immutable;
using System.Linq;

using Acad;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Utils.Point3d;

/// <summary>
/// Графика изделия на схеме автоматизации – подписи внутри контура и, для
/// изделия на щите, шинка между ними. Размер контура выводится из измеренной
/// ширины подписей.
/// </summary>
internal sealed class SymbolShape {
    /// <summary>
    /// Отношение высоты подписи изделия к высоте текста листа.
    /// </summary>
    private const double CircleTextRatio = 5 / 7.0;

    /// <summary>
    /// Зазор подписей от шинки.
    /// </summary>
    private const double SplitGap = 0.5;

    /// <summary>
    /// Label above the bar, or the only label when there is no bar.
    /// </summary>
    private readonly string _text;

    /// <summary>
    /// Label below the bar; empty for ordinary and action devices.
    /// </summary>
    private readonly string _underLine;

    /// <summary>
    /// Имеет ли изделие шинку между подписями – только изделие на щите.
    /// </summary>
    private readonly bool _overLine;

    private SymbolShape(string text, string underLine, bool overLine) {
        _text = text;
        _underLine = underLine;
        _overLine = overLine;
    }

    /// <summary>
    /// Изделие по его позиции. На щите буквенная часть позиции выводится над
    /// шинкой, остальная часть – под ней.
    /// </summary>
    public static SymbolShape OfDevice(string position, bool onPanel) {
        Guard.ThrowIf.Argument.IsNull(position, nameof(position));

        if (!onPanel) {
            return new SymbolShape(position, string.Empty, false);
        }

        var letters = 0;
        // Only the leading run of letters goes above the bar; a position of all letters leaves
        // nothing below it, and one starting with a digit leaves nothing above it.
        while (letters < position.Length && char.IsLetter(position[letters])) {
            letters++;
        }

        return new SymbolShape(position[..letters], position[letters..], true);
    }

    /// <summary>
    /// Изделие действия подписано его обозначением; на щите под шинкой
    /// подписи нет.
    /// </summary>
    public static SymbolShape OfAction(string designation, bool onPanel) {
        Guard.ThrowIf.Argument.IsNull(designation, nameof(designation));
        return new SymbolShape(designation, string.Empty, onPanel);
    }

    /// <summary>
    /// Контур изделия: окружность, если подписи и строки подключений в неё
    /// помещаются, иначе прямоугольник по размеру подписей.
    /// </summary>
    public IDeviceOutline OutlineOf(int lines, double pitch, SheetText text) {
        var height = TextHeightOf(text.Height);

        // Each label gives its scaled half-width plus a margin of 1 and the distance from the
        // centre to its far edge, which together bound the label's corner.
        var ends = this.TextsOf(height).Select(item => (
            Half: text.WidthOf(item.Value) * CircleTextRatio / 2 + 1,
            Far: Math.Abs(item.Position) + height / 2)).ToImmutableArray();

        // Half the span of the connection rows plus a margin: for 3 lines at pitch 2 this is 2 * 2
        // / 2 + 1.5 = 3.5.
        var stack = (lines - 1) * pitch / 2 + 1.5;

        // The outline is a circle only when every label corner and the connection stack lie within
        // 5 of the centre; otherwise a rectangle whose half-width is at least the widest label,
        // half the connection span and 5, and whose half-height is at least each label's far edge
        // plus 1 and 5.
        return ends.Select(static item => Hypotenuse(item.Half, item.Far)).Append(stack).Max() <= 5
            ? new CircleOutline()
            : new RectangleOutline(
                ends.Select(static item => item.Half).Append(lines * pitch / 2).Append(5).Max(),
                ends.Select(static item => item.Far + 1).Append(5).Max());
    }

    /// <summary>
    /// Графика изделия с центром в <paramref name="center" />: шинка щита,
    /// подписи и контур.
    /// </summary>
    public SheetPicture PictureAt(Point3d center, IDeviceOutline outline, double textHeight) {
        Guard.ThrowIf.Argument.IsNull(outline, nameof(outline));

        var height = TextHeightOf(textHeight);

        // The bar spans the full outline width through the centre and is drawn only for panel
        // devices.
        var overLine = this._overLine
            ? ImmutableArray.Create(new SchemeSegment(
                new Point3d(center.X - outline.HalfWidth, center.Y, 0),
                new Point3d(center.X + outline.HalfWidth, center.Y, 0)))
            : ImmutableArray<SchemeSegment>.Empty;

        var texts = this.TextsOf(height)
            .Select(text => new SchemeLabel(
                new Point3d(center.X, center.Y + text.Position, 0),
                text.Value, height, RpAlign.MiddleCenter, false))
            .ToImmutableArray();

        // The outline is added after the bar and the labels, placed at the same centre.
        return new SheetPicture(overLine, ImmutableArray<SchemeCircle>.Empty, texts).With(outline.At(center));
    }

    /// <summary>
    /// Высота подписи изделия по высоте текста листа.
    /// </summary>
    private static double TextHeightOf(double textHeight) {
        return textHeight * CircleTextRatio;
    }

    /// <summary>
    /// Подписи изделия со смещением по высоте от его центра – только не пустые.
    /// Обычное изделие – одна подпись в центре; на щите – над шинкой и под ней.
    /// </summary>
    private System.Collections.Immutable.ImmutableArray<(string Value, double Position)>
        TextsOf(double height) {
        if (!this._overLine) {
            // An ordinary device keeps its single label even when it is empty.
            return System.Collections.Immutable.ImmutableArray.Create<(string Value, double Position)>((this._text, 0));
        }

        // Each label's centre sits half its height plus the gap away from the bar, so its near
        // edge stays SplitGap clear of the bar.
        var offset = SplitGap + height / 2;

        // Empty labels are dropped, so a panel device with an empty part yields a single label and
        // the outline is sized without it.
        return ImmutableArray.Create<(string Value, double Position)>(
            (this._text, offset), (this._underLine, -offset))
            .RemoveAll(static text => text.Value.Length == 0);
    }

    /// <summary>
    /// Расстояние от центра до точки со смещениями <paramref name="x" /> и <paramref name="y" />.
    /// </summary>
    private static double Hypotenuse(double x, double y) {
        return Math.Sqrt(x * x + y * y);
    }
}
