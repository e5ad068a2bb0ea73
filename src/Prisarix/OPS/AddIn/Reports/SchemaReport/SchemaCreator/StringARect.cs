/*
 * Schema rect that draws as its base class does. If it has text, it then writes that text rotated
 * by -90 degrees and centred in the rect.
 */
using System.Drawing;
using Prisarix.Studio.Drawing;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal class StringARect : ARect
{
    public StringARect(ARect rect) : base(rect)
    {
    }

    public string Text { get; set; }

    public override void Draw(IDrawContext context, Point3d basePoint)
    {
        base.Draw(context, basePoint);
        if (string.IsNullOrEmpty(Text))
            return;
        basePoint = new Point3d(basePoint.X, basePoint.Y + H, basePoint.Z);
        var point = new PointF((float)(basePoint.X + Coord.X), (float)(basePoint.Y + Coord.Y));
        SizeF size = context.MeasureString(Text, IsUseDefaultStyle ? FONT_NAME : Config.StyleName,
            (int)Config.FontHeight);
        // Rotation swaps the measured sizes, so the text height is centred across W and its width
        // is centred down from the top edge. With W 10, H 40 and a measured size of 20 by 4, x
        // moves right 3 and y moves down 10.
        point.X += ((float)W - size.Height) / 2f;
        point.Y -= ((float)H - size.Width) / 2f;
        context.DrawString(Text, IsUseDefaultStyle ? FONT_NAME : Config.StyleName, (int)Config.FontHeight,
            context.Brushes.Black, point, -90, PointF.Empty);
    }
}
