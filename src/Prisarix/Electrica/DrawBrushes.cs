/*
 * The fixed black, window and white brushes; each DrawBrushes instance creates its own three.
 */
using Prisarix.Studio.Drawing;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
  internal class DrawBrushes : IDrawBrushes
  {
    public IDrawBrush Black { get; } = new DrawBrush(CwColors.Black);
    public IDrawBrush Window { get; } = new DrawBrush(CwSystemColors.WindowColor);
    public IDrawBrush White { get; } = new DrawBrush(CwColors.White);
  }
}
