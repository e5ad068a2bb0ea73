/*
 * A brush that holds only a colour; Dispose has nothing to release.
 */
using Prisarix.Studio.Drawing;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
  internal class DrawBrush : IDrawBrush
  {
    public CwColor Color { get; }

    public DrawBrush(CwColor color)
    {
      Color = color;
    }

    public void Dispose()
    { }
  }
}
