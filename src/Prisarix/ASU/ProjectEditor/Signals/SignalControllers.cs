using System.Collections.Generic;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Where the signals of the project sit on the controllers: for each signal the part that holds it, the port, the
/// marking and the cable line of the port; and the tags of the signals by the marking masks.
/// </summary>
public sealed class SignalControllers
{
    private readonly ConstantDictionary<SignalKey, Place> _seats;
    private readonly MarkingMasks _masks;

    /// <summary>The seats <paramref name="seats"/> of the signals, tagged by the masks <paramref name="masks"/>.</summary>
    public SignalControllers(ConstantDictionary<SignalKey, Place> seats, MarkingMasks masks)
    {
        Guard.ThrowIf.Argument.IsNull(seats);
        Guard.ThrowIf.Argument.IsNull(masks);
        _seats = seats;
        _masks = masks;
    }

    /// <summary>No signal sits anywhere; tags follow the default masks.</summary>
    public static SignalControllers None { get; } =
        new(ConstantDictionary.CreateBuilder<SignalKey, Place>().MoveToConstant(), MarkingMasks.Default);

    /// <summary>The tag of the signal by the marking masks.</summary>
    public string TagOf(DeviceConnection signal) => signal.TagBy(_masks);

    /// <summary>The title of the controller or module that holds the signal; empty when none does.</summary>
    public string TitleOf(DeviceConnection signal) => SeatOf(signal)?.Title ?? string.Empty;

    /// <summary>The label of the port that holds the signal; empty when it sits on no port.</summary>
    public string PortOf(DeviceConnection signal) => SeatOf(signal)?.Port ?? string.Empty;

    /// <summary>The marking of the signal on its port; empty when it sits on no port.</summary>
    public string MarkingOf(DeviceConnection signal) => SeatOf(signal)?.Marking ?? string.Empty;

    /// <summary>The cable line of the port that holds the signal; null when it sits on no port.</summary>
    public CableLineKey? LineOf(DeviceConnection signal) => SeatOf(signal)?.Line?.Line;

    /// <summary>
    /// The cable line that is the signal's own: the line of a port that holds this one signal only; null when the
    /// signal shares its port, or sits on none.
    /// </summary>
    public CableLineKey? OwnLineOf(DeviceConnection signal) =>
        SeatOf(signal)?.Line is { IsSingle: true } line ? line.Line : null;

    /// <summary>The titles of the controllers that hold the signals, each once, joined by commas.</summary>
    public string TitlesOf(IEnumerable<DeviceConnection> signals) => Joined(signals, TitleOf);

    /// <summary>The markings of the signals, each once, joined by commas.</summary>
    public string MarkingsOf(IEnumerable<DeviceConnection> signals) => Joined(signals, MarkingOf);

    private Place? SeatOf(DeviceConnection signal) => _seats.TryGetValue(signal.Key, out var seat) ? seat : null;

    private static string Joined(IEnumerable<DeviceConnection> signals, System.Func<DeviceConnection, string> textOf)
    {
        Guard.ThrowIf.Argument.IsNull(signals);
        return string.Join(", ", signals.Select(textOf).Where(text => text.Length > 0).Distinct());
    }

    /// <summary>Where a signal sits: the part's title, the port's label, the signal's marking and the port's line.</summary>
    /// <param name="Title">The title of the controller or module.</param>
    /// <param name="Port">The label of the port; empty for a part without one.</param>
    /// <param name="Marking">The marking of the signal; empty for a part without a port.</param>
    /// <param name="Line">The cable line of the port; null for a part without one.</param>
    public sealed record Place(string Title, string Port, string Marking, PortLine? Line);

    /// <summary>The cable line of a port, and whether the port holds one signal only.</summary>
    /// <param name="Line">The cable line.</param>
    /// <param name="IsSingle">Whether the port holds one signal only.</param>
    public sealed record PortLine(CableLineKey Line, bool IsSingle);
}
