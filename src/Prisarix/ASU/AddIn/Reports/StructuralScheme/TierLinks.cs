using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Acad;

namespace Prisarix.ASU.AddIn.Reports.StructuralScheme
{
    /// <summary>
    /// The signal arcs of a structural tier, each drawn over the boxes <b>at the well</b> of the
    /// device it feeds.
    /// <para>
    /// Each level is one horizontal line with a drop to every box it joins; the lowest level comes first.
    /// </para>
    /// <para>
    /// Per-box counters place every arc at its own well of the device it joins, so several arcs never
    /// share a corner: a module also keeps one well per exit it takes part in.
    /// </para>
    /// </summary>
    sealed class TierLinks
    {
        private readonly ImmutableArray<Arc> _arcs;
        private readonly ImmutableArray<(StructuralColumn Column, double Left)> _columns;
        private readonly double _right;

        public TierLinks(ImmutableArray<LinkLevel> links,
                         ImmutableArray<(StructuralColumn Column, double Left)> columns,
                         double right)
        {
            // Continuation columns repeat a part, so only the first column of each part becomes a
            // box. ToDictionary throws if two non-continuation columns share a part.
            Dictionary<StructuralPart, Box> boxes = columns.Where(static placed => !placed.Column.IsContinuation)
                                                           .ToDictionary(static placed => placed.Column.Part,
                                                                         static placed => new Box(placed.Column, placed.Left));
            ImmutableArray<Arc>.Builder resolved = ImmutableArray.CreateBuilder<Arc>();
            foreach (LinkLevel linkLevel in links)
            {
                // A link with neither end in this tier yields no arc and is dropped here.
                if (ArcOf(linkLevel, boxes) is { } arc)
                    resolved.Add(arc);
            }

            // Lowest level first, and within a level the shorter span first.
            _arcs = resolved.OrderBy(static arc => arc.Level).ThenBy(arc => (arc.To?.Middle ?? right) - (arc.From?.Middle ?? 25))
                            .ToImmutableArray();
            _columns = columns;
            _right = right;
        }

        /// <summary>The number of arcs with one of their ends on <paramref name="part"/>.</summary>
        public int EndsAt(StructuralPart part)
        {
            Guard.ThrowIf.Argument.IsNull(part);
            // Counts arcs, not links. A link whose ends both sit in this tier is one arc and adds
            // one to each of its two boxes.
            return _arcs.Count(arc => arc.Touches(part));
        }

        public void Draw(SheetCanvas canvas, TierGeometry geometry, SheetText text)
        {
            Guard.ThrowIf.Argument.IsNull(canvas);
            Guard.ThrowIf.Argument.IsNull(geometry);

            // Per box, arcs taken so far on its receiving and on its sending side.
            Dictionary<StructuralPart, int> entered = new Dictionary<StructuralPart, int>();
            // Both counters start empty on every call, so Draw can be repeated and assigns the
            // same wells each time.
            Dictionary<StructuralPart, int> left = new Dictionary<StructuralPart, int>();

            foreach (var arc in _arcs)
            {
                double y = geometry.LinkY(arc.Level);
                // Sending wells are counted leftwards from the right edge, past the wells kept for
                // host exits. For example, with width 40, one exit, pitch 5 and the first sending
                // arc: Left + 40 - (1 + 1) * 5 = Left + 30. A free sending end sits at x = 25.
                double fromX = arc.From is { } from ? from.Left + from.Column.BoxWidth - (ModuleExits(from.Part) + Next(left, from.Part)) * Pitch(from) : 25;
                // Receiving wells are counted rightwards from the left edge. Next starts at 1, so
                // the first well is one pitch in, never on the edge itself. A free receiving end
                // sits at the tier's right bound.
                double toX = arc.To is { } to ? to.Left + Next(entered, to.Part) * Pitch(to) : _right;

                // The drops run from the box top to this level only.
                if (arc.From != null)
                    canvas.Line(fromX, geometry.BoxTop, fromX, y);

                if (arc.To != null)
                    canvas.Line(toX, geometry.BoxTop, toX, y);

                canvas.Line(fromX, y, toX, y);

                // The free end carries the remote device's title and slot, the boxed end its own slot.
                if (arc.To == null)
                {
                    // The remote title goes above the line, ending at the free end. The slot of
                    // the boxed end goes below the line.
                    canvas.Label(toX - 1, y + 1, arc.ToText, text.Height, RpAlign.acBottomRight);
                    DrawSlot(canvas, fromX, toX, y, arc.FromText, text);
                }
                else
                {
                    // Mirror of the branch above: the sending end's text goes above the line,
                    // starting at the left end, and the receiving slot goes below.
                    canvas.Label(fromX + 1, y + 1, arc.FromText, text.Height, RpAlign.acBottomLeft);
                    DrawSlot(canvas, toX, fromX, y, arc.ToText, text);
                }
            }
        }

        /// <summary>
        /// The arc between the two boxes of a link level, or <c>null</c> where neither sits in
        /// this tier. An end outside the tier carries the remote device's title with its slot.
        /// </summary>
        private static Arc? ArcOf(LinkLevel linkLevel, IReadOnlyDictionary<StructuralPart, Box> boxes)
        {
            (CabinetLink link, int level) = linkLevel;
            // An end is boxed only if its part has a box in this tier. Continuation columns never
            // count.
            bool firstIsBoxed = boxes.TryGetValue(link.First, out Box firstBox);
            bool secondIsBoxed = boxes.TryGetValue(link.Second, out Box secondBox);

            return (firstIsBoxed, secondIsBoxed) switch
            {
                (true, true) => new Arc(level, firstBox, link.FirstSlot, secondBox, link.SecondSlot),
                (true, false) => new Arc(level, firstBox, link.FirstSlot, null, link.Second.Title + ": " + link.SecondSlot),
                (false, true) => new Arc(level, null, link.First.Title + ": " + link.FirstSlot, secondBox, link.SecondSlot),
                _ => null,
            };
        }

        /// <summary>
        /// Labels the terminal slot of <paramref name="slot"/>'s end of the arc at
        /// (<paramref name="x"/>, <paramref name="y"/>), where <paramref name="other"/> is the remote end.
        /// Placed along the line where it fits, on the far side of the corner otherwise.
        /// </summary>
        private static void DrawSlot(SheetCanvas canvas, double x, double other, double y, string slot, SheetText text)
        {
            // The label fits along the line when the span is at least its width plus a margin of
            // 2.
            bool fits = Math.Abs(other - x) >= text.WidthOf(slot) + 2;
            // If it fits, the label extends toward the other end; if not, it flips outward past
            // the corner. For example, with other < x and fits, it is right-aligned at x - 1.
            bool leftOfCorner = other < x == fits;
            canvas.Label(leftOfCorner ? x - 1 : x + 1, y - 1, slot, text.Height, leftOfCorner ? RpAlign.acTopRight : RpAlign.acTopLeft);
        }

        /// <summary>
        /// The next free well of <paramref name="part"/> on one side, advancing <paramref name="below"/>.
        /// One well per exit, so several arcs never share a corner.
        /// </summary>
        private static int Next(IDictionary<StructuralPart, int> below, StructuralPart part)
        {
            // A part not seen yet starts at 0, so its first well is 1.
            int taken = below.TryGetValue(part, out int count) ? count : 0;
            below[part] = ++taken;
            return taken;
        }

        /// <summary>The wells one module spends on the host links: one per exit it takes part in.</summary>
        private int ModuleExits(StructuralPart part)
            => _columns.Count(placed => placed.Column.JoinsHost && placed.Column.Host == part);

        /// <summary>One module's step between wells.</summary>
        private double Pitch(Box box) => box.Column.ExitPitch(ModuleExits(box.Part) + EndsAt(box.Part));

        /// <summary>One arc: a level's horizontal run and its terminal ends.</summary>
        /// <remarks>
        /// <see cref="From"/> is the sending box, <see cref="To"/> the receiving one. <c>null</c> on an end
        /// that leaves this tier; that end carries the remote device's title instead.
        /// </remarks>
        private readonly record struct Arc(int Level, Box? From, string FromText, Box? To, string ToText)
        {
            /// <summary>Whether the arc has an end on <paramref name="part"/>.</summary>
            public bool Touches(StructuralPart part) => From?.Part == part || To?.Part == part;
        }

        /// <summary>
        /// One device box: its column and the left edge the run around it set.
        /// </summary>
        private readonly record struct Box(StructuralColumn Column, double Left)
        {
            public StructuralPart Part => Column.Part;

            /// <summary>
            /// Used only to order arcs by span length.
            /// </summary>
            public double Middle => Left + Column.BoxWidth / 2;
        }
    }
}
