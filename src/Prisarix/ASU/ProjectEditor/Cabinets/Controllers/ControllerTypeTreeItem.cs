/*
 * Shows one signal type of a controller's fill as a tree row. The base signal row gets the fill's
 * signals and target. This class adds the load to the title, turns the text dark red when the fill
 * is overloaded, and hands the fill to a new properties object on request.
 */
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Utils;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>One signal type under a controller: its title and load,
/// tinted when the type is overloaded.</summary>
public sealed class ControllerTypeTreeItem : SignalTypeTreeItem
{
    private readonly TypeFill _fill;

    public ControllerTypeTreeItem(
        SignalRowPlace place,
        TypeFill fill,
        ISignalTarget signalTarget) :
            base(place, fill.Signals, signalTarget)
    {
        Guard.ThrowIf.Argument.IsNull(place);
        Guard.ThrowIf.Argument.IsNull(fill);
        _fill = fill;
    }

    public override string Text =>
        Need.DisplayTitle() + ": " + _fill.Load();

    /// <summary>
    /// The overload colour replaces whatever colour the base row would otherwise give.
    /// </summary>
    public override CwColor TextColor =>
        _fill.IsOverloaded ? CwColors.DarkRed : base.TextColor;

    public override object CreateProperties() =>
        new ControllerTypeProperties(_fill);
}
