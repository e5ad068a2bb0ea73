/*
 * Brings the base hatch brush into this namespace for AcadDrawContext. It passes style and colours
 * through unchanged and adds no members.
 */
using System.Drawing.Drawing2D;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Studio.Drawing;
using Prisarix.Utils;
using Point3d = Prisarix.Utils.Point3d.Point3d;

namespace Prisarix.Electrica
{
  internal class AcadDrawHatchBrush : DrawHatchBrush
  {
    public AcadDrawHatchBrush(HatchStyle hatchstyle, CwColor foreColor, CwColor backColor)
      : base(hatchstyle, foreColor, backColor)
    { }
  }
}
