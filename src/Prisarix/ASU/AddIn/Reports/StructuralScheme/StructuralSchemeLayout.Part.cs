using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Platform.Localization;


namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;


/// <summary>
/// Part of the column flow that fits one sheet level — the sheet is divided into parts, each part is
/// placed under the preceding one.
/// </summary>
internal sealed class StructuralTier
{
   private readonly StructuralSection _section;

   private readonly ImmutableArray<LinkLevel> _links;

   private readonly double _top;

   private readonly SheetText _text;

   /// <summary>
   /// X is the left edge of each column, in sheet units, in placement order.
   /// </summary>
   private readonly List<(StructuralColumn Column, double X)> _columns = [];

   /// <summary>
   /// The first column starts at 28, three units inside the cabinet frame drawn from 25.
   /// </summary>
   private double _next = 28d;


   public StructuralTier(StructuralSection section, ImmutableArray<LinkLevel> links, double top, SheetText text)
   {
      Guard.ThrowIf.Argument.IsNull(section);
      _section = section;
      _links = links;
      _top = top;
      _text = text;
   }


   // The columns placed on the part so far, in the order of the flow.
   private ImmutableArray<StructuralColumn> Placed =>
      _columns.Select(placed => placed.Column).ToImmutableArray();


   /// <summary>Whether the columns fit the part as it is now.</summary>
   public bool Fits(ImmutableArray<StructuralColumn> columns)
   {
      // Columns are spaced 6 apart; three columns of width 20 need 20*3 + 6*2 = 72.
      double width = columns.Sum(column => column.Width) + 6d * (columns.Length - 1);
      // An empty part always accepts, so a column wider than 407 still gets placed instead of
      // looping onto new sheets forever.
      return _columns.Count == 0 ||
             _next + RoomBefore(columns[0]) + width <= 407d && Holds(columns);
   }


   /// <summary>Whether the columns, added to the part, fit the height of its field.</summary>
   public bool Holds(ImmutableArray<StructuralColumn> columns)
   {
      // Adding columns can add arc and link levels, which push the boxes down and shorten the
      // field, so the check uses the combined set.
      ImmutableArray<StructuralColumn> all = Placed.AddRange(columns);
      return all.Max(column => column.Depth) <= GeometryOf(all).FieldHeight;
   }


   /// <summary>Places the column on the part.</summary>
   public void Place(StructuralColumn column)
   {
      Guard.ThrowIf.Argument.IsNull(column);
      _next += RoomBefore(column);
      _columns.Add((column, _next));
      _next += column.Width + 6d;
   }


   /// <summary>The next part, placed under this one.</summary>
   public StructuralTier Below()
   {
      // The next part starts under the deepest column of this one, with a 6 gap.
      double top = GeometryOf(Placed).FieldTop -
                   Placed.Select(column => column.Depth).DefaultIfEmpty().Max();
      return new StructuralTier(_section, _links, top - 6d, _text);
   }


   /// <summary>Draws the part: the cabinet, the modules and the links, the arcs to the hosts.</summary>
   public void Draw(SheetCanvas canvas)
   {
      Guard.ThrowIf.Argument.IsNull(canvas);
      TierGeometry geometry = GeometryOf(Placed);
      // The trailing 6 gap added after the last column is taken back, and the frame ends 3 past
      // the last column.
      double cabinetRight = _next - 6d + 3d;
      canvas.Rectangle(25d, geometry.CabinetBottom, cabinetRight, geometry.CabinetTop);
      if (_section.Cabinet.Length > 0)
      {
         canvas.Label(26d, geometry.CabinetTop - 1d, _section.Cabinet, _text.Height,
                      Prisarix.Acad.RpAlign.TopLeftAligned);
      }

      foreach ((StructuralColumn column, double x) in _columns)
      {
         column.Draw(canvas, x, geometry, _text.Height);
      }

      TierLinks linksOnPart = new(_links, _columns.ToImmutableArray(), cabinetRight);
      DrawArcs(canvas, geometry, linksOnPart);
      linksOnPart.Draw(canvas, geometry, _text);
   }


   private TierGeometry GeometryOf(ImmutableArray<StructuralColumn> columns)
   {
      // Every arc to a host takes a hanger of its own; the part needs as many levels as its busiest host.
      int moduleLevels =
         columns.Where(column => column.JoinsHost)
                .GroupBy(column => column.Host)
                .Select(arcs => arcs.Count())
                .DefaultIfEmpty().Max();
      // Continuation columns repeat a part already shown, so only their originals count when
      // selecting which links fall on this part.
      ImmutableHashSet<StructuralPart> parts =
         columns.Where(column => !column.IsContinuation).Select(column => column.Part).ToImmutableHashSet();
      int linkLevels = _links.Where(linkLevel => parts.Contains(linkLevel.Link.First) ||
                                                  parts.Contains(linkLevel.Link.Second)).Select(linkLevel =>
                                                     linkLevel.Level).DefaultIfEmpty().Max();
      return new TierGeometry(_top, moduleLevels, linkLevels);
   }


   // The room needed before the column so that the slot names of the links between it and the previous
   // column fit between their boxes.
   private double RoomBefore(StructuralColumn column)
   {
      // The previous column is the last non-continuation one, since links join parts, not their
      // continuations.
      int index = _columns.FindLastIndex(placed => !placed.Column.IsContinuation);
      if (column.IsContinuation || index < 0)
      {
         return 0d;
      }

      (StructuralColumn previous, double x) = _columns[index];
      double linkWidth =
         _links.Select(linkLevel => linkLevel.Link)
               .Where(link => link.Joins(column.Part) && link.Joins(previous.Part))
               .Select(link => Math.Max(_text.WidthOf(link.FirstSlot), _text.WidthOf(link.SecondSlot)) + 2d)
               .DefaultIfEmpty().Max();
      // Only the shortfall is added: the gap already present from the previous box's right edge to
      // the next slot is subtracted, and never below zero.
      return Math.Max(0d, linkWidth - (_next - x - previous.BoxWidth));
   }


   // Every further arc to the same host hangs one level further, so that the arcs do not overlap.
   private void DrawArcs(SheetCanvas canvas, TierGeometry geometry, TierLinks links)
   {
      Dictionary<StructuralPart, (StructuralColumn Column, double X)> hosts = _columns
        .Where(placed => !placed.Column.IsContinuation).ToDictionary(placed => placed.Column.Part, placed =>
                                                                       placed);
      ILookup<StructuralPart, (StructuralColumn Column, double X)> arcs =
         _columns.Where(placed => placed.Column.JoinsHost)
                 .ToLookup(placed => placed.Column.Host!);
      Dictionary<StructuralPart, int> taken = [];
      // Levels are counted per host in placement order, so the first arc to a host hangs lowest at
      // one step of 6 above the boxes.
      foreach ((StructuralColumn column, double x) in _columns.Where(placed => placed.Column.JoinsHost))
      {
         StructuralPart? host = column.Host;
         if (host is null)
         {
            continue;
         }

         int level = taken.TryGetValue(host, out int done) ? done + 1 : 1;
         taken[host] = level;
         double hanger = geometry.BoxTop + level * 6d;
         double hostX = x + column.BoxWidth / 2d;
         canvas.Line(hostX, geometry.BoxTop, hostX, hanger);
         // A host on this part gets an arc to its own box; a host elsewhere gets a line to the
         // frame edge labelled with its title.
         if (hosts.TryGetValue(host, out (StructuralColumn Column, double X) hostColumn))
         {
            double middle = hostColumn.X + hostColumn.Column.BoxWidth -
                            level * hostColumn.Column.ExitPitch(arcs[host].Count() + links.EndsAt(host));
            canvas.Line(middle, geometry.BoxTop, middle, hanger);
            canvas.Line(middle, hanger, hostX, hanger);
            canvas.Label(hostX - 1d, hanger + 1d, column.Part.HostPort, _text.Height,
                         Prisarix.Acad.RpAlign.BottomRightAligned);
         }
         else
         {
            canvas.Line(25d, hanger, hostX, hanger);
            canvas.Label(26d, hanger + 1d,
                         host.Title + ": " + column.Part.HostPort, _text.Height,
                         Prisarix.Acad.RpAlign.BottomLeftAligned);
         }
      }
   }
}


// The vertical metrics of a part: the cabinet, the row of boxes and the field under them.
internal sealed class TierGeometry
{
   private readonly int _moduleLevels;


   public TierGeometry(double top, int moduleLevels, int linkLevels)
   {
      _moduleLevels = moduleLevels;
      CabinetTop = top;
      // With no arcs and no links the boxes sit 6 under the cabinet top; otherwise each module
      // level takes 6, plus one spare, and each link level 10.
      BoxTop = top - 6d - (moduleLevels + linkLevels > 0
                           ? (moduleLevels + 1) * 6d +
                             linkLevels * 10d
                           : 0d);
   }


   public double CabinetTop { get; }


   public double BoxTop { get; }


   public double BoxBottom => BoxTop - 8d;


   public double CabinetBottom => BoxBottom - 3d;


   public double FieldTop => CabinetBottom - 6d;


   /// <summary>
   /// The field ends 65 above the sheet bottom, leaving that band free.
   /// </summary>
   public double FieldHeight => FieldTop - 65d;


   /// <summary>
   /// Link lines lie above the module hangers, so arcs and links do not cross.
   /// </summary>
   public double LinkY(int level) => BoxTop + _moduleLevels * 6d + level * 10d;
}
