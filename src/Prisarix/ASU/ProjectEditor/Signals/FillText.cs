using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Тексты заполнения портов: сводки по видам подключений, занятость и предупреждения о переносе сигналов.
/// </summary>
public static class FillText
{
    /// <summary>Разделитель частей сводки, как в «ДПЛС: 4/24 · ШС: 3/12».</summary>
    private const string PartSeparator = " · ";

    /// <summary>Разделитель того, что стоит в порту.</summary>
    private const string ListSeparator = ", ";

    /// <summary>
    /// Элементы в общем порядке видов: по названию вида; элементы одного вида, как и виды с одним
    /// названием, остаются в исходном порядке.
    /// </summary>
    /// <param name="items">Элементы.</param>
    /// <param name="kindOf">Вид элемента.</param>
    public static ImmutableArray<T> InDisplayOrder<T>(ImmutableArray<T> items, Func<T, PortKind> kindOf)
    {
        Guard.ThrowIf.Argument.IsNull(kindOf);

        // OrderBy is stable, so the original order breaks ties.
        return items.IsDefaultOrEmpty
            ? ImmutableArray<T>.Empty
            : items.OrderBy(item => kindOf(item).Title, StringComparer.CurrentCultureIgnoreCase).ToImmutableArray();
    }

    /// <summary>
    /// Сводка по видам: «ДПЛС: 4 · ШС: 3» — число подключений каждого вида в общем порядке видов;
    /// пустая строка, когда подключений нет.
    /// </summary>
    /// <param name="kinds">Вид каждого подключения, по одному на подключение.</param>
    public static string Summary(ImmutableArray<PortKind> kinds)
    {
        if (kinds.IsDefaultOrEmpty)
            return string.Empty;

        // Kinds are equal by their connection type, so the connections of one type are counted together.
        var counts = kinds.GroupBy(kind => kind)
                          .Select(group => (Kind: group.Key, Count: group.Count()))
                          .ToImmutableArray();

        return string.Join(PartSeparator,
            InDisplayOrder(counts, count => count.Kind).Select(count => count.Kind.Title + ": " + count.Count));
    }

    /// <summary>Занятость: «3/12» — занято из возможного.</summary>
    public static string Load(int used, int capacity) => used + "/" + capacity;

    /// <summary>
    /// Подпись порта: его имя, то, что в нём стоит, а у порта на несколько адресов — занятость адресов:
    /// «ШС1: Д1, Д2 (2/32)»; у пустого порта — «Свободно».
    /// </summary>
    /// <param name="label">Имя порта.</param>
    /// <param name="standing">Что стоит в порту: модули, линии связи и сигналы.</param>
    /// <param name="addressCapacity">Число адресов порта; null у порта на один сигнал.</param>
    /// <param name="addressesTaken">Занято адресов.</param>
    /// <param name="isFree">Порт без сигналов.</param>
    public static string PortCaption(string label, ImmutableArray<string> standing, int? addressCapacity,
        int addressesTaken, bool isFree)
    {
        Guard.ThrowIf.Argument.IsNull(label);

        IEnumerable<string> parts = standing.IsDefault ? Enumerable.Empty<string>() : standing;
        var held = string.Join(ListSeparator, parts.Where(part => !string.IsNullOrWhiteSpace(part)));
        // A port without signals reads as free only when nothing else (a module or a link) stands in it either.
        if (held.Length == 0 && isFree)
            held = AsuProjectEditorLocalizationDictionary.Свободно.GetLocalizedString();

        var caption = held.Length == 0 ? label : label + ": " + held;

        return addressCapacity is { } capacity
            ? caption + " (" + Load(addressesTaken, capacity) + ")"
            : caption;
    }

    /// <summary>
    /// Предупреждение о переносе сигналов на <paramref name="target"/>: что не подошло по виду и что не
    /// поместилось, каждое своей строкой; пустая строка, когда перенос прошёл полностью.
    /// </summary>
    /// <param name="target">Цель переноса.</param>
    /// <param name="unfit">Сводка сигналов, для которых у цели нет портов их вида.</param>
    /// <param name="overflow">Сводка сигналов, которым не хватило свободных портов.</param>
    public static string DropWarning(string target, string unfit, string overflow)
    {
        Guard.ThrowIf.Argument.IsNull(target);

        var lines = new List<string>(2);
        if (!string.IsNullOrEmpty(unfit))
            lines.Add(string.Format(AsuProjectEditorLocalizationDictionary._0_НетПортовДляСигналов_1_.GetLocalizedString(), target, unfit));
        if (!string.IsNullOrEmpty(overflow))
            lines.Add(string.Format(AsuProjectEditorLocalizationDictionary._0_НеХватилоПортов_1_.GetLocalizedString(), target, overflow));

        return string.Join(Environment.NewLine, lines);
    }
}
