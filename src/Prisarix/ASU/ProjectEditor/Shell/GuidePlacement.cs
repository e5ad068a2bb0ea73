using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Shell;

///<summary>
/// Где подсказка ставит плашку относительно своей части и окон под ней.
///</summary>
public abstract class GuidePlacement
{
    ///<summary>Расстояние между частью и плашкой.</summary>
    private const double Gap = 12;

    ///<summary>Зазор между плашками, чтобы не толкать вплотную.</summary>
    private const double Spacing = 8;

    ///<summary>На сколько левый край плашки левее точки указки.</summary>
    private const double LeaderInset = 20;

    ///<summary>Дальше этого от левого края части точку указки не ставят.</summary>
    private const double AnchorReach = 40;

    ///<summary>Плашка во всю ширину встаёт под частью.</summary>
    public static GuidePlacement Below { get; } = new BelowPart();

    ///<summary>Плашка встаёт справа от части, в её полосу, так длинная полоса не застит своё содержимое.</summary>
    public static GuidePlacement Beside { get; } = new BesidePart();

    ///<summary>Плашка встаёт в нижней части самой части, поверх неё.</summary>
    public static GuidePlacement Inside { get; } = new InsidePart();

    ///<summary>Гасит ли подсказка остальное окно, кроме самой этой части.</summary>
    public abstract bool LightsPart { get; }

    /// <summary>Плашка ложится в одну строку: заголовок и текст рядом.</summary>
    public abstract bool KeepsToOneLine { get; }

    /// <summary>Код направления указки у плашки.</summary>
    internal abstract int Turn { get; }

    ///<summary>Ставит плашку <paramref name="card"/> так, чтобы она не легла на <paramref name="taken"/> и не вышла за <paramref name="area"/>.</summary>
    internal abstract GuideCard Fit(Rect part, Size card, Rect area, IReadOnlyList<Rect> taken);

    ///<summary>Число <paramref name="value"/>, зажатое в отрезке; если отрезок вырожден, — меньшая из границ.</summary>
    private static double Clamp(double value, double min, double max) => max < min ? min : Math.Min(Math.Max(value, min), max);

    ///<summary>Первый прямоугольник из <paramref name="taken"/>, с которым пересекается плашка <paramref name="card"/> с зазором.</summary>
    private static Rect? Overlapped(Rect card, IReadOnlyList<Rect> taken)
    {
        Rect padded = card;
        // Padding each side by half of Spacing keeps at least Spacing between this card and any
        // taken rectangle.
        padded.Inflate(Spacing / 2, Spacing / 2);
        foreach (Rect other in taken)
        {
            if (padded.IntersectsWith(other))
            {
                return other;
            }
        }

        return null;
    }

    /// <summary>Плашка ниже части, строка за строкой, ближняя к части и просвету — первой.</summary>
    private sealed class BelowPart : GuidePlacement
    {
        public override bool KeepsToOneLine => false;

        public override bool LightsPart => true;

        internal override int Turn => 1;

        internal override GuideCard Fit(Rect part, Size card, Rect area, IReadOnlyList<Rect> taken)
        {
            ArgumentNullException.ThrowIfNull(taken, nameof(taken));

            // Candidates run row by row, nearest first; the first free place with a clear vertical
            // leader column wins.
            foreach (Rect place in Places(part, card, area, taken).Where(bounds => Overlapped(bounds, taken) is null))
            {
                if (Column(part, place, taken) is double x)
                {
                    return new GuideCard(place, new GuideLeader(new Point(x, part.Bottom), new Point(x, place.Y)));
                }
            }

            // Reached when no row fits inside the area or no free place has a clear leader path.
            return Stepped(part, card, area, taken);
        }

        ///<summary>Абсцисса точки на нижней кромке <paramref name="part"/>, откуда тянут указку: середина, но не дальше <see cref="AnchorReach"/> от левого края части.</summary>
        private static double Anchor(Rect part) => part.X + Math.Min(part.Width / 2, AnchorReach);

        /// <summary>Места для плашки ниже <paramref name="part"/>: строки сверху вниз, в каждой — сначала ближние к указке.</summary>
        private static IEnumerable<Rect> Places(Rect part, Size card, Rect area, IReadOnlyList<Rect> taken)
        {
            double natural = Anchor(part) - LeaderInset;
            double first = part.Bottom + Gap;
            // Rows are the first row under the part plus the row just under each taken rectangle,
            // dropping any whose card would pass the bottom margin.
            IOrderedEnumerable<double> rows = new[] { first }
                .Concat(taken.Select(other => other.Bottom + Spacing).Where(row => row > first))
                .Where(row => row + card.Height <= area.Bottom - Spacing)
                .Distinct()
                .OrderBy(row => row);

            // Left edges try the natural spot and the positions flush beside each taken rectangle,
            // clamped into the area and sorted by distance from the natural spot.
            List<double> lefts = new[] { natural }
                .Concat(taken.SelectMany(other => new[] { other.Right + Spacing, other.Left - Spacing - card.Width }))
                .Select(left => Clamp(left, area.X + Spacing, area.Right - Spacing - card.Width))
                .Distinct()
                .OrderBy(left => Math.Abs(left - natural))
                .ToList();

            return rows.SelectMany(row => lefts.Select(left => new Rect(new Point(left, row), card)));
        }

        /// <summary>Столбец, на котором указка уходит прямо вниз в просвет между слоями, — ближайший к <see cref="Anchor"/>.</summary>
        private static double? Column(Rect part, Rect card, IReadOnlyList<Rect> taken)
        {
            const double Inset = 10; // отступ столбца от бока: чтобы указка не вошла ни в плашку, ни в край части
            double low = Math.Max(part.Left, card.Left) + Inset;
            double high = Math.Min(part.Right, card.Right) - Inset;
            // The part and card do not overlap horizontally by enough room, so no straight
            // vertical leader is possible.
            if (low > high)
            {
                return null;
            }

            List<Rect> between = taken
                .Where(other => other.Top < card.Top && other.Bottom > part.Bottom && other.Right + Spacing > low && other.Left - Spacing < high)
                .ToList();

            double anchor = Anchor(part);
            return new[] { anchor }
                .Concat(between.SelectMany(other => new[] { other.Left - Spacing, other.Right + Spacing }))
                .Select(column => Clamp(column, low, high))
                .Where(column => !between.Any(other => column > other.Left - Spacing && column < other.Right + Spacing))
                .OrderBy(column => Math.Abs(column - anchor))
                .Select(column => (double?)column)
                .FirstOrDefault();
        }

        /// <summary>Нет просвета: плашка встаёт ступенкой под плотняком, указка — к его нижней кромке.</summary>
        private static GuideCard Stepped(Rect part, Size card, Rect area, IReadOnlyList<Rect> taken)
        {
            Point anchor = new(Anchor(part), part.Bottom);
            Rect bounds = new(new Point(Clamp(anchor.X - LeaderInset, area.X + Spacing, area.Right - Spacing - card.Width),
                part.Bottom + Gap), card);
            // Pushes the card below each rectangle it hits until none overlap; it may end past the
            // area's bottom edge.
            for (Rect? other = Overlapped(bounds, taken); other is not null; other = Overlapped(bounds, taken))
            {
                bounds.Y = other.Value.Bottom + Spacing;
            }

            // The leader end is kept at least 10 inside the card's sides, so it may slant when the
            // card was clamped aside.
            Point tip = new(Clamp(anchor.X, bounds.X + 10, bounds.Right - 10), bounds.Y);
            return new GuideCard(bounds, new GuideLeader(anchor, tip));
        }
    }

    /// <summary>Плашка справа от части, по её середине; если места нет — как под частью.</summary>
    private sealed class BesidePart : GuidePlacement
    {
        public override bool KeepsToOneLine => true;

        public override bool LightsPart => true;

        internal override int Turn => 1;

        internal override GuideCard Fit(Rect part, Size card, Rect area, IReadOnlyList<Rect> taken)
        {
            ArgumentNullException.ThrowIfNull(taken, nameof(taken));

            Rect place = new(new Point(part.Right + Gap, part.Y + (part.Height - card.Height) / 2), card);
            // Falls back to the below placement if the card would cross the right margin or hit
            // another card.
            if (place.Right > area.Right - Spacing || Overlapped(place, taken) is not null)
            {
                return Below.Fit(part, card, area, taken);
            }

            Point from = new(part.Right, part.Y + part.Height / 2);
            return new GuideCard(place, new GuideLeader(from, new Point(place.X, from.Y)));
        }
    }

    /// <summary>Плашка внутри части, у её нижнего края, без указки.</summary>
    private sealed class InsidePart : GuidePlacement
    {
        public override bool KeepsToOneLine => false;

        public override bool LightsPart => false;

        internal override int Turn => 0;

        internal override GuideCard Fit(Rect part, Size card, Rect area, IReadOnlyList<Rect> taken)
        {
            ArgumentNullException.ThrowIfNull(taken, nameof(taken));

            // Starts centred at the part's bottom and steps upward above each card it hits.
            Rect next = new(new Point(Clamp(part.X + (part.Width - card.Width) / 2, area.X + Spacing, area.Right - Spacing - card.Width), part.Bottom - Gap - card.Height), card);
            for (Rect? other = Overlapped(next, taken); other is not null; other = Overlapped(next, taken))
            {
                next.Y = other.Value.Top - Spacing - card.Height;
            }

            // If stepping up would pass within Gap of the part's top, the card returns to its
            // first bottom spot even if that overlaps.
            return new GuideCard(next.Y >= part.Y + Gap ? next : new Rect(new Point(next.X, part.Bottom - Gap - card.Height), card), null);
        }
    }
}
