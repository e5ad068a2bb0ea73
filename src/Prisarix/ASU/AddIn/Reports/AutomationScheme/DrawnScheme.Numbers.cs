using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

public sealed partial class DrawnScheme
{
    /// <summary>
    /// Номера линий сигналов каждого прибора разделов <paramref name="sections"/>, по порядку сигналов прибора.
    /// Сигнал, уже нарисованный на схеме, сохраняет свой номер; новые сигналы получают номера после наибольшего
    /// занятого, в порядке разделов, групп и приборов.
    /// </summary>
    public ConstantDictionary<SchemeDeviceKey, ImmutableArray<int>> NumbersOf(ImmutableArray<SchemeSection> sections)
    {
        var devices = sections.SelectMany(section => section.Groups).SelectMany(group => group.Devices).ToList();

        // Numbers already drawn are kept only while they stay unique, so a number never names two lines.
        var taken = new HashSet<int>();
        var kept = new Dictionary<(string Device, string Signal), int>();
        foreach (var device in devices)
        {
            if (!_symbols.TryGetValue(device.Key.Text, out var symbol))
                continue;
            foreach (var signal in device.Signals)
            {
                if (symbol.Tag.Numbers.TryGetValue(signal.Key.Text, out var number) && number > 0 && taken.Add(number))
                    kept[(device.Key.Text, signal.Key.Text)] = number;
            }
        }

        var next = taken.DefaultIfEmpty(0).Max();
        var numbers = ConstantDictionary.CreateBuilder<SchemeDeviceKey, ImmutableArray<int>>();
        foreach (var device in devices)
        {
            var own = device.Signals
                .Select(signal => kept.TryGetValue((device.Key.Text, signal.Key.Text), out var number) ? number : ++next)
                .ToImmutableArray();
            // A device met twice keeps the numbers of its first place.
            numbers.TryAdd(device.Key, own);
        }

        return numbers.MoveToConstant();
    }
}
