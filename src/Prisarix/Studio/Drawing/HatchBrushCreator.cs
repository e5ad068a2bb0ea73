/*
 * Builds WPF tiling brushes that draw a hatch pattern from a System.Drawing hatch style and two
 * colors. CreateHatchBrush picks a builder for the style. Each builder draws a line into a 12 by
 * 12 tile and wraps it in a DrawingBrush with an absolute viewport and TileMode.Tile, so the tile
 * repeats across the painted area.
 */
using System;
using System.Windows.Media;
using DrawingHatchStyle = System.Drawing.Drawing2D.HatchStyle;
using Prisarix.Utils;

namespace Prisarix.Studio.Drawing
{
  public static class HatchBrushCreator
  {
    /// <summary>
    /// Only Horizontal and WideUpwardDiagonal are handled; any other style throws
    /// NotImplementedException. The builders take background first, the reverse of this method's
    /// argument order.
    /// </summary>
    public static Brush CreateHatchBrush(DrawingHatchStyle hatchStyle, CwColor foreground, CwColor background)
    {
      switch (hatchStyle)
      {
        case DrawingHatchStyle.Horizontal:
          return GetHorizontalBrush(background, foreground);
        case DrawingHatchStyle.WideUpwardDiagonal:
          return GetWideUnwrapDiagonalBrush(background, foreground);
        default:
          throw new NotImplementedException();
      }
    }

    private static Brush GetHorizontalBrush(CwColor background, CwColor foreground)
    {
      const int tileWidth = 12;
      const int tileHeight = 12;

      var geoms = new GeometryGroup();
      // The background fills the tile; the foreground is a 1-unit line at y = 12/2 = 6. It runs from x = -5 to 17,
      // past both tile edges.
      geoms.Children.Add(CreateLine(-5, tileHeight/2, tileWidth + 5, tileHeight/2));
      // The background rectangle is added to the group before the line, and DrawingGroup renders
      // children in order, so the line is painted over the fill.
      var backRect = new GeometryDrawing(new SolidColorBrush(background.Convert()), null,
        new RectangleGeometry(new System.Windows.Rect(0, 0, tileWidth, tileHeight)));
      var GM1b = new GeometryDrawing(null, new Pen(new SolidColorBrush(foreground.Convert()), 1), geoms);
      var backRectG = new DrawingGroup();
      backRectG.Children.Add(backRect);
      backRectG.Children.Add(GM1b);

      // Viewbox and Viewport are both the absolute 0,0,12,12 rectangle, so the drawing maps onto
      // each tile at 1:1 scale.
      var paintBrush = new DrawingBrush(backRectG)
      {
        ViewboxUnits = BrushMappingMode.Absolute,
        Viewbox = new System.Windows.Rect(0, 0, tileWidth, tileHeight),
        ViewportUnits = BrushMappingMode.Absolute,
        Viewport = new System.Windows.Rect(0, 0, tileWidth, tileHeight),
        TileMode = TileMode.Tile
      };
      return paintBrush;
    }

    private static Brush GetWideUnwrapDiagonalBrush(CwColor background, CwColor foreground)
    {
      const int tileWidth = 12;
      const int tileHeight = 12;

      var geoms = new GeometryGroup();
      // The line runs from (-5, 17) to (17, -5), which lies on x + y = 12. It passes through the
      // tile corners (0, 12) and (12, 0), so adjacent tiles join into one continuous diagonal.
      geoms.Children.Add(CreateLine(-5, tileHeight + 5, tileWidth + 5, -5));
      // Only the foreground pen is used; no fill rectangle is drawn in this tile.
      var GM1b = new GeometryDrawing(null, new Pen(new SolidColorBrush(foreground.Convert()), 1), geoms);
      var backRectG = new DrawingGroup();
      backRectG.Children.Add(GM1b);
      
      var paintBrush = new DrawingBrush(backRectG)
      {
        ViewportUnits = BrushMappingMode.Absolute,
        Viewport = new System.Windows.Rect(0, 0, tileWidth, tileHeight),
        TileMode = TileMode.Tile
      };
      return paintBrush;
    }

    /// <summary>
    /// Turns integer endpoints into a LineGeometry, so builders can pass plain int coordinates.
    /// </summary>
    private static LineGeometry CreateLine(int x1, int y1, int x2, int y2)
    {
      return new LineGeometry(new System.Windows.Point(x1, y1), new System.Windows.Point(x2, y2));
    }
  }
}
