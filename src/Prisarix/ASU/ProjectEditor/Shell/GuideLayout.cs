using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Размещает карточки выносок в области так, чтобы каждая обходила уже занятые места.
/// </summary>
public static class GuideLayout
{
    /// <summary>
    /// Размещает карточки по очереди их правил; каждая размещённая карточка занимает место для следующих.
    /// </summary>
    /// <param name="area">Область размещения.</param>
    /// <param name="reserved">Заранее занятые места.</param>
    /// <returns>Карточки в порядке выносок.</returns>
    public static ImmutableArray<GuideCard> Place(ImmutableArray<GuideCallout> callouts, Rect area, ImmutableArray<Rect> reserved)
    {
        var cards = new GuideCard[callouts.Length];
        var pinned = new List<Rect>(reserved);
        // Cards are placed in ascending Turn order; OrderBy is stable, so equal turns keep the
        // callout order. Earlier cards claim space first.
        foreach (var index in Enumerable.Range(0, callouts.Length).OrderBy(index => callouts[index].Placement.Turn))
        {
            var callout = callouts[index];
            cards[index] = callout.Placement.Fit(callout.Part, callout.Card, area, pinned);
            // Each placed card joins the taken areas, so later cards avoid it; reserved areas stay
            // untouched because they are copied into the list.
            pinned.Add(cards[index].Bounds);
        }
        // Results are indexed by callout, not placement order; an empty input gives an empty
        // array.
        return [.. cards];
    }
}
