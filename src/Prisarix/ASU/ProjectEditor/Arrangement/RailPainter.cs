using System;
using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>
    /// Draws the mounting rail: the flat metal sheet with its rows of rounded keyhole slots.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    internal sealed class RailPainter : PartPainter
    {
        #region Members

        /// <summary>
        /// The distances, in millimeters, of the mounting slots: the length and the width of
        /// one opening, and the pitch between two of them.
        /// </summary>
        private const double SlotLength = 15.0;
        private const double SlotWidth = 5.2;
        private const double SlotPitch = 25.0;

        /// <summary>
        /// The center of the first slot, in from the end of the rail, in millimeters.
        /// </summary>
        private const double FirstSlot = 12.5;

        /// <summary>
        /// The slots are skipped when they would be drawn smaller than this, in pixels.
        /// </summary>
        private const double SmallestSlot = 2.0;
        #endregion

        /// <inheritdoc />
        public override void Paint(PlatePaint paint, Rect bounds, ArrangedPartView part)
        {
            if (paint == null)
                throw new ArgumentNullException(nameof(paint));

            // The sheet is drawn even when the slots are too small to show.
            paint.Context.DrawRectangle(paint.Brush("RailBrush"), paint.Pen("RailEdgeBrush", 1), bounds);

            // The slot width is scaled to pixels; once it falls under SmallestSlot, no slots are
            // drawn at all.
            var slot = SlotWidth * paint.Scale;

            if (slot < SmallestSlot)
                return;

            var length = SlotLength * paint.Scale;

            var vertical = IsVertical(bounds);

            // The slots run from one end of the rail, as many as fit whole on the length it
            // was cut to.
            var extent = (vertical ? bounds.Height : bounds.Width) / paint.Scale;

            // A slot is drawn only when all of it fits on the rail, so a cut end never shows half
            // a slot.
            for (var centerLine = FirstSlot; centerLine + SlotLength / 2 <= extent; centerLine += SlotPitch)
            {
                var opening = vertical
                    ? new Rect(
                        bounds.Left + bounds.Width / 2 - slot / 2,
                        bounds.Bottom - centerLine * paint.Scale - length / 2,
                        slot,
                        length)
                    : new Rect(
                        bounds.Left + centerLine * paint.Scale - length / 2,
                        bounds.Top + bounds.Height / 2 - slot / 2,
                        length,
                        slot);

                // The corner radius is half the width, which makes the ends of each slot fully
                // round.
                paint.Context.DrawRoundedRectangle(paint.Brush("RailSlotBrush"), null, opening, slot / 2, slot / 2);
            }
        }
    }
}
