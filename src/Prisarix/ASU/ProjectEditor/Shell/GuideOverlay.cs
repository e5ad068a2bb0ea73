using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Слой вдоводчика: затеняет всё, кроме попавших под подсказку частей, обводит их
/// рамкой, ставит у каждой плашку и внизу показывает общий совет.
/// </summary>
public sealed class GuideOverlay : Canvas
{
    ///<summary>Сдвиг рамки наружу от части.</summary>
    private const double FrameOffset = 3;

    ///<summary>Диаметр точки у указки.</summary>
    private const double DotSize = 7;

    ///<summary>Зазор между советом и нижним краем окна.</summary>
    private const double HintGap = 16;

    ///<summary>Свойство зависимости <see cref="Hint"/>.</summary>
    public static readonly DependencyProperty HintProperty =
        DependencyProperty.Register(nameof(Hint), typeof(string), typeof(GuideOverlay), new PropertyMetadata(string.Empty));

    ///<summary>Совет, общий на весь экран.</summary>
    public string Hint
    {
        // A null local value reads as an empty hint rather than null.
        get => GetValue(HintProperty) as string ?? string.Empty;
        set
        {
            // Null is rejected so the getter's fallback only covers values never set through this
            // property.
            ArgumentNullException.ThrowIfNull(value, nameof(value));
            SetValue(HintProperty, value);
        }
    }

    /// <summary>
    /// Показывает подсказки окна <paramref name="window"/>.
    /// </summary>
    public void Show(Visual window)
    {
        ArgumentNullException.ThrowIfNull(window, nameof(window));

        // Every call rebuilds the layer from scratch, so repeated calls never stack old frames or
        // cards.
        Children.Clear();
        // Placement works in this layer's own coordinates; with a zero render size nothing
        // intersects the area and no spot is kept.
        Rect area = new(RenderSize);

        List<Spot> spots = new();
        Collect(window, area, spots);

        // Cards are measured before layout because placement needs their desired sizes; cards[i],
        // spots[i] and placed[i] must stay index-aligned.
        ImmutableArray<FrameworkElement> cards = spots.Select(spot => Card(spot.Tip, spot.Placement)).ToImmutableArray();
        FrameworkElement hintCard = HintCard();
        // Centred horizontally and lifted HintGap above the bottom edge, e.g. area 800x600 with a
        // 200x40 hint gives (300, 544).
        Point hintSpot = new((area.Width - hintCard.DesiredSize.Width) / 2,
            area.Height - HintGap - hintCard.DesiredSize.Height);

        // The hint rectangle is passed as already taken so no tip card is placed over it.
        ImmutableArray<GuideCard> placed = GuideLayout.Place(
            spots.Select((spot, index) => new GuideCallout(spot.Bounds, cards[index].DesiredSize, spot.Placement)).ToImmutableArray(),
            area,
            ImmutableArray.Create(new Rect(hintSpot, hintCard.DesiredSize)));

        // Children are added in z-order: shade first, then frames, leaders, dots, cards, and the
        // hint last on top.
        Children.Add(Shade(area, spots));
        foreach (Spot spot in spots)
        {
            Children.Add(Frame(spot.Bounds));
        }

        // Only cards that carry a leader get a line and dot; inside placements have none.
        foreach (GuideLeader leader in placed.Select(card => card.Leader).OfType<GuideLeader>())
        {
            Children.Add(new Line
            {
                Style = StyleOf("GuideLeaderLine"),
                X1 = leader.From.X,
                Y1 = leader.From.Y,
                X2 = leader.To.X,
                Y2 = leader.To.Y,
            });
            Children.Add(At(new Ellipse { Style = StyleOf("GuideDot"), Width = DotSize, Height = DotSize },
                leader.From - new Vector(DotSize / 2, DotSize / 2)));
        }

        for (int index = 0; index < cards.Length; index++)
        {
            Children.Add(At(cards[index], placed[index].Bounds.TopLeft));
        }

        Children.Add(At(hintCard, hintSpot));
    }

    ///<summary>Убирает со слоя все подсказки.</summary>
    public void Clear() => Children.Clear();

    /// <summary>
    /// Обходит видимую часть дерева, собирая подсказки внутри <paramref name="area"/>.
    /// </summary>
    private void Collect(DependencyObject element, Rect area, ICollection<Spot> spots)
    {
        // A hidden or collapsed element also hides its whole subtree, so its children are not
        // walked.
        if (element is UIElement visual && visual.Visibility != Visibility.Visible)
        {
            return;
        }

        GuideTip? tip = GuideSpot.GetTip(element);
        // Zero-sized parts are skipped because they have no area to frame.
        if (tip is not null
            && element is FrameworkElement part
            && part.ActualWidth > 0
            && part.ActualHeight > 0)
        {
            // Bounds are mapped into this layer so frames and cards line up with the parts under
            // any transforms.
            Rect bounds = part.TransformToVisual(this).TransformBounds(new Rect(part.RenderSize));
            if (bounds.IntersectsWith(area))
            {
                spots.Add(new Spot(tip, GuideSpot.GetPlacement(part), bounds));
            }
        }

        // Children are visited after their parent, so spots come in depth-first pre-order; that
        // order decides which card is placed first.
        int children = VisualTreeHelper.GetChildrenCount(element);
        for (int index = 0; index < children; index++)
        {
            Collect(VisualTreeHelper.GetChild(element, index), area, spots);
        }
    }

    /// <summary>Затемнение всего слоя с вырезами вокруг подсвечиваемых частей.</summary>
    private Path Shade(Rect area, IEnumerable<Spot> spots)
    {
        // Only placements that light their part cut a hole in the shade; inside cards leave their
        // part dimmed.
        GeometryGroup lit = new()
        {
            Children = new GeometryCollection(spots
                .Where(spot => spot.Placement.LightsPart)
                .Select(spot => new RectangleGeometry(Framed(spot.Bounds), 5, 5))),
        };

        return new Path
        {
            Style = StyleOf("GuideShade"),
            Data = new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(area), lit),
        };
    }

    /// <summary>Рамка вокруг попавшей под подсказку части.</summary>
    private UIElement Frame(Rect part)
    {
        Rect bounds = Framed(part);
        return At(new Rectangle { Style = StyleOf("GuideFrame"), Width = bounds.Width, Height = bounds.Height }, bounds.TopLeft);
    }

    /// <summary>Плашка с заголовком и текстом подсказки.</summary>
    private FrameworkElement Card(GuideTip tip, GuidePlacement placement)
    {
        TextBlock title = new() { Style = StyleOf("GuideCardTitle"), Text = tip.Title };
        TextBlock text = new() { Style = StyleOf(placement.KeepsToOneLine ? "GuideCardLineText" : "GuideCardText"), Text = tip.Text };
        Border card = new() { Style = StyleOf(placement.KeepsToOneLine ? "GuideLineCard" : "GuideCard") };
        card.Child = new StackPanel
        {
            Orientation = placement.KeepsToOneLine ? Orientation.Horizontal : Orientation.Vertical,
            Children = { title, text },
        };
        // Measuring with unlimited space makes DesiredSize the card's natural size, which layout
        // uses as is.
        card.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        return card;
    }

    /// <summary>Плашка с общим для всего экрана советом, внизу по центру.</summary>
    private FrameworkElement HintCard()
    {
        Border card = new() { Style = StyleOf("GuideHint") };
        card.Child = new TextBlock { Style = StyleOf("GuideHintText"), Text = Hint };
        card.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        return card;
    }

    /// <summary>Стиль отрисовки по ключу из ресурсов слоя.</summary>
    private Style StyleOf(string key) => (Style)FindResource(key);

    /// <summary>Сдвигает границу наружу, чтобы рамка не перекрывала часть.</summary>
    private static Rect Framed(Rect part)
    {
        // Rect is a value type, so this widens a copy and leaves the caller's rectangle unchanged.
        part.Inflate(FrameOffset, FrameOffset);
        return part;
    }

    /// <summary>Ставит элемент слоя в указанное место.</summary>
    private static T At<T>(T element, Point place) where T : UIElement
    {
        SetLeft(element, place.X);
        SetTop(element, place.Y);
        return element;
    }

    /// <summary>Часть дерева с подсказкой, её положение и прямоугольник на экране.</summary>
    private readonly record struct Spot(GuideTip Tip, GuidePlacement Placement, Rect Bounds);
}
