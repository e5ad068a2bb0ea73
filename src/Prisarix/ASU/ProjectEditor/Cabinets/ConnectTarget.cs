/*
 * Wraps a tree row that the selected rows can be connected to, along with the menu captions taken
 * from the row and from its cabinet. The cabinet title and image let the menu group targets by
 * cabinet. Pairs starts empty and is only filled through WithPairs, which returns a copy. Takes
 * previews a signal move and does not perform it.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Строка, к которой можно выполнить подключение, и подпись в меню.
/// </summary>
public sealed class ConnectTarget
{
    private readonly ControllerPlace _cabinet;

    internal ConnectTarget(ControllerPlace cabinet, IItem row, bool isHung)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);
        Guard.ThrowIf.Argument.IsNull(row);

        _cabinet = cabinet;
        Row = row;
        IsHung = isHung;
    }

    public string Cabinet => _cabinet.Title;

    public Enum CabinetImage => _cabinet.Image;

    public string Text => Row.Text;

    /// <summary>
    /// Only the row's first image is shown; this is null when the row has no images.
    /// </summary>
    public Enum? Image => Row.Images.FirstOrDefault();

    /// <summary>Пары слотов, из которых выбирают в подменю строки.</summary>
    public ImmutableArray<ConnectPair> Pairs { get; private init; } = [];

    public bool IsHung { get; }

    public IItem Row { get; }

    /// <summary>
    /// Null when the row is not a link-end row or has no link end.
    /// </summary>
    internal LinkEnd? End => (Row as ILinkEndRow)?.LinkEnd;

    internal ConnectTarget WithPairs(ImmutableArray<ConnectPair> pairs)
    {
        // Builds a new target rather than changing this one, so the original keeps its empty
        // Pairs.
        return new(_cabinet, Row, IsHung) {Pairs = pairs};
    }

    internal bool Takes(ImmutableArray<DeviceConnection> signals)
    {
        // True only when the signal list is non-empty, the row has a signal target, and the
        // dry-run preview reports at least one moved signal.
        return signals.IsEmpty is false
            && Row is ISignalTargetRow {SignalTarget: {} target} && target.Preview(signals).Moved > 0;
    }
}
