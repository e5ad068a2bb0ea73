/*
 * Turns drawing calls into entities of a CAD complex instead of painting a surface. Each line,
 * text and ellipse call sets colour and line weight on the draw manager, converts its coordinates
 * through Transform, adds one entity to the complex, then resets the manager. The transform set in
 * the constructor negates Y, so y-down input coordinates come out y-up in the drawing. Text size
 * comes from the font manager, padded by a fraction of the size of a "0". Rectangle fill, Dispose
 * and the default font name do nothing or return empty values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.Extensions;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica
{
  public class AcadDrawContext : DrawAcadContextBase
  {
    /// <summary>
    /// One fixed set of brushes per context; each brush carries only a colour.
    /// </summary>
    public override IDrawBrushes Brushes { get; } = new DrawBrushes();
    private AcadComplex Complex { get; }

    private readonly ICwCadFontManager _cwCadFontManager;
    private readonly ICwCadDrawManager _cwCadDrawManager;

    public AcadDrawContext(AcadComplex acadComplex, ICwCadFontManager cwCadFontManager, ICwCadDrawManager cwCadDrawManager)
    {
      Complex = acadComplex;
      _cwCadFontManager = cwCadFontManager;
      _cwCadDrawManager = cwCadDrawManager;
      // Matrix(1, 0, 0, -1, 0, 0) maps (x, y) to (x, -y), so (10, 5) becomes (10, -5). Every draw
      // method passes its coordinates through this matrix before adding the entity.
      Transform = new Matrix(1, 0, 0, -1, 0, 0);
    }

    public override void Dispose()
    { }

    public override string DefaultFontName => string.Empty;

    public override void DrawLine(DrawPen pen, PointF start, PointF end)
    {
      // Pen state is set before the add call and reset after it, so each entity is added between
      // its own colour and weight settings.
      SetPen(pen);
  
      var pts = new[]{ start, end};
      Transform.TransformPoints(pts);
      Complex.AddLineToComplex(new Point3d(pts[0].X, pts[0].Y, 0), new Point3d(pts[1].X, pts[1].Y, 0));
      
      ResetPen();
    }

    public override void Clear(CwColor color)
    {
      // The colour argument is not used; the complex is only emptied.
      Complex.Clear();
    }

    public override void FillRectangle(IDrawBrush brush, RectangleF rect)
    { }

    public override void DrawString(string text, string fontName, int fontHeight, IDrawBrush brush, PointF pos, double angle, PointF addShift)
    {
      // Text takes the brush colour and the weight of a 1-unit pen, which ConvertWeigh scales to
      // 9.
      SetColor(brush.Color);
      SetLineWeight(1);
      
      var size = MeasureString(text, fontName, fontHeight);
      var rect = new RectangleF(pos, size);
      
      // Only the top edge is transformed. After the Y flip both corners share one Y, so the
      // minimum picks the left corner: pos (10, 20) with width 30 gives start (10, -20).
      var points = new PointF(rect.Left, rect.Top);
      var points2 = new PointF(rect.Right, rect.Top);
      var tmp = new[]{ points, points2 };
      Transform.TransformPoints(tmp);
      
      var start = new PointF
      {
        X = tmp[0].X < tmp[1].X ? tmp[0].X : tmp[1].X,
        Y = tmp[0].Y < tmp[1].Y ? tmp[0].Y : tmp[1].Y
      };
      
      var normal = new PointF(1, 0);
        
      // For a non-zero angle the unit vector is rotated in degrees (scaled by the transform's
      // first element, 1 here) and then flipped by the transform. For example, 90 turns (1, 0)
      // into (0, 1) and then into (0, -1).
      if (angle.EqualsWithEpsilon(0) == false)
      {
        var matrix = Transform.Clone();
        matrix.Rotate(Transform.Elements[0] * (float)angle);
        tmp = new[]{ normal };
        matrix.TransformVectors(tmp);
        normal = tmp[0];
      }
      // The shift is added after the transform, so it is measured in drawing units.
      start.X += addShift.X;
      start.Y += addShift.Y;

      Transform.TransformPoints(tmp);
      
      Complex.AddTextToComplex(new Point3d(start.X, start.Y, 0), new Point3d(normal.X, normal.Y, 0), text, fontName, fontHeight);
      
      ResetPen();
    }

    public override SizeF MeasureString(string text, string fontName, int fontHeight)
    {
      // The font manager returns height first, then width.
      _cwCadFontManager.GetTextSize(out var totalH, out var totalW, text, fontName, fontHeight);
      var totalSize = new SizeF(Convert.ToSingle(totalW), Convert.ToSingle(totalH));
      
      _cwCadFontManager.GetTextSize(out var cZeroH, out var cZeroW, "0", fontName, fontHeight);
      var cZeroSize = new SizeF(Convert.ToSingle(cZeroW), Convert.ToSingle(cZeroH));
      
      // Padding is 20% of the width of a "0" and 10% of its height. Text of 50x10 with a "0" of
      // 5x10 measures 51x11.
      totalSize.Width += cZeroSize.Width * 0.2F;
      totalSize.Height += cZeroSize.Height * 0.1F;
      
      return totalSize;
    }

    public override void DrawEllipse(DrawPen pen, double x, double y, double width, double height)
    {
      SetPen(pen);
      
      var center = new PointF((float)(x + width / 2), (float)(y + height / 2));
      // The major-axis vector is half the larger dimension along its axis before the transform,
      // and the last argument passes the ratio minor/major.
      var scale = width >= height ? new PointF((float)(width / 2), 0) : new PointF(0, (float)(height / 2));
      // The centre is transformed as a point and the axis as a vector, so no translation applies
      // to the axis. Width 40 and height 20 at (0, 0) give centre (20, -10), axis (20, 0) and
      // ratio 0.5.
      var center1 = new[] { center };
      Transform.TransformPoints(center1);
      var scale1 = new[] { scale };
      Transform.TransformVectors(scale1);
      
      Complex.AddEllipseToComplex(new Point3d(center1[0].X, center1[0].Y, 0), new Point3d(0, 0, 1), new Point3d(scale1[0].X, scale1[0].Y, 0), Math.Min(width, height) / Math.Max(width, height));
      ResetPen();
    }

    public override IDrawBrush CreateDrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor)
    {
      return new AcadDrawHatchBrush(hatchstyle, foreColor, backColor);
    }

    private void SetColor(CwColor color)
    {
      // Only RGB is passed on; any alpha in the colour is dropped.
      _cwCadDrawManager.ComplexSetColor(color.R, color.G, color.B);
    }

    private void SetPen(DrawPen pen)
    {
      SetColor(pen.Color);
      SetLineWeight(pen.Width);
    }

    private void SetLineWeight(double width)
    {
      var lineWeigh = ConvertWeigh(width);
      _cwCadDrawManager.ComplexSetLineWeight((int)lineWeigh);
    }

    private LineWeigh ConvertWeigh(double weighGdi)
    {
      // The width is scaled by 9 and truncated: 1.5 gives 13, 2 gives 18.
      var weightAcad = (int)(9 * weighGdi);
      
      if (weightAcad < 0)
        return LineWeigh.ByLayer;
      
      var values = Enum.GetValues(typeof(LineWeigh));
      
      // A weight below the first listed enum value gets that first value. Otherwise the first
      // value v[i] with v[i-1] < weight <= v[i] is returned, which rounds up to the next listed
      // weight, in the order Enum.GetValues lists them.
      if ((int)values.GetValue(0) > weightAcad)
        return (LineWeigh)values.GetValue(0);
      
      for (var i = 1; i < values.Length; i++)
      {
        if ((int)values.GetValue(i-1) < weightAcad && weightAcad <= (int)values.GetValue(i))
          return (LineWeigh)values.GetValue(i);
      }
      
      // A weight that falls in no interval gets ByLayer.
      return LineWeigh.ByLayer;
    }

    private void ResetPen()
    {
      _cwCadDrawManager.ComplexReset();
    }
  }
}
