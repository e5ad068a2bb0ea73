using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Перечень элементов <i>ГОСТ 2.106-2019, раздел 12.20</i>.
/// </summary>
public static class ElementList
{
    /// <summary>
    /// Распределяет устройства по группам и столбцам перечня.
    /// </summary>
    public static ImmutableArray<ElementListGroup> Of(ImmutableArray<SchemeSection> sections) =>
        sections
            .SelectMany(section => section.Groups.Select(group => new ElementListGroup(
                group.Title.Length > 0 ? group.Title : section.Title,
                group.Note,
                EntriesOf(group.Devices))))
            .ToImmutableArray();

    /// <summary>
    /// Devices and their signal actions are merged into one list sorted by position, then runs of
    /// equal names with following positions collapse into one entry.
    /// </summary>
    private static ImmutableArray<ElementListEntry> EntriesOf(ImmutableArray<SchemeDevice> devices)
    {
        // Actions placed as Другое are left out of the list.
        var actions = devices
            .SelectMany(device => device.Signals)
            .SelectMany(signal => signal.Actions)
            .Where(action => action.Place != SignalActionPlace.Другое);
        var elements = devices
            .Select(device => (device.Position, device.Name))
            .Concat(actions.Select(action => (Position: action.Designation, action.Name)))
            .OrderBy(element => element.Position, PositionOrder.Instance)
            .ToImmutableArray();
        var entries = ImmutableArray.CreateBuilder<ElementListEntry>();
        var begin = 0;
        // The loop runs one past the end so the last run is flushed when at equals the length.
        for (int at = 1; at <= elements.Length; at++)
            if (at >= elements.Length || elements[at].Name != elements[at - 1].Name
                || !NameRanges.Follows(elements[at - 1].Position, elements[at].Position))
            {
                // The run is elements begin through at - 1; for positions A1, A2, A3 with one name
                // it yields one entry with quantity 3.
                var positions = elements.Skip(begin).Take(at - begin)
                    .Select(element => element.Position)
                    .ToImmutableArray();
                entries.Add(new ElementListEntry(NameRanges.Of(positions), elements[begin].Name, positions.Length));
                begin = at;
            }
        return entries.ToImmutable();
    }
}

/// <summary>
/// Устройства одного перечня: заголовок, примечание и перечень элементов <i>ГОСТ 2.106-2019, раздел 12.20</i>.
/// </summary>
/// <param name="Title">Заголовок перечня.</param>
/// <param name="Note">Примечание.</param>
public sealed record ElementListGroup(string Title, string Note, ImmutableArray<ElementListEntry> Entries);

/// <summary>
/// Строка перечня элементов: позиционное обозначение <i>ГОСТ 2.106-2019, пункт 12.20.4.1.10</i>,
/// наименование <i>ГОСТ 2.106-2019, пункт 12.20.4.1.11</i> и количество <i>ГОСТ 2.106-2019, пункт 12.20.4.1.12</i>.
/// </summary>
/// <param name="Position">Позиционное обозначение устройства и действия исполнительного сигнала.</param>
/// <param name="Name">Наименование устройства.</param>
/// <param name="Quantity">Количество одинаковых устройств.</param>
public sealed record ElementListEntry(string Position, string Name, int Quantity);
