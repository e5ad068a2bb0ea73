/*
 * Keeps the last cable count made for a network and decides whether it still applies: it holds
 * only while the product version and the cable reserve from the settings match the values saved
 * with it. Lay counts the cables, writes the laid cables, saves the result and raises Changed.
 * Routes, ShowFault and ShowRoute read that saved result, so they give nothing until Lay has run
 * and nothing again once the model or the reserve changes. Showing objects is done in two steps:
 * Show keeps the ids and queues a command, and TakeShown hands those ids over once.
 */
using System;
using System.Collections.Immutable;
using Prisarix.Acad;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Product;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Cables;

[Component]
public sealed class AsuProjectCables : IProjectCables, IAsuProjectCables
{
    private readonly IProjectCableCount _count;
    private readonly IAcadCmdService _commands;
    private readonly ISpatialProduct _product;
    private readonly IAsuSettingService _settings;

    /// <summary>
    /// Last count with the version and reserve it was made for; null until Lay runs or after
    /// Forget.
    /// </summary>
    private Kept? _kept;
    /// <summary>
    /// Ids waiting to be handed over by TakeShown; empty when nothing is pending.
    /// </summary>
    private ImmutableArray<GlobalId> _shown = ImmutableArray<GlobalId>.Empty;

    public AsuProjectCables(IProjectCableCount count, IAcadCmdService commands, ISpatialProduct product, IAsuSettingService settings)
    {
        Guard.ThrowIf.Argument.IsNull(count);
        Guard.ThrowIf.Argument.IsNull(commands);
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(settings);

        _count = count;
        _commands = commands;
        _product = product;
        _settings = settings;
    }

    public event EventHandler? Changed;

    public CableRoutes? Routes => Current?.Counted.Routes;

    /// <summary>
    /// The saved count counts only while it is still current: if it was laid at product version 5
    /// and the product is now at 6, or the reserve setting has changed since, this gives null even
    /// though _kept is still set.
    /// </summary>
    private Kept? Current => _kept is { } kept && kept.Version == _product.Version && kept.Reserve.Equals(Reserve) ? kept : null;

    private double Reserve => CableReserve.Percent(_settings.Settings.Project.CableReserve);

    public void Recalculate()
    {
        // Only queues the command text, with a newline that submits it, so the recount runs later
        // through the command and not inside this call.
        _commands.SendStringToExecute("ASU_RECALCULATE_CABLES\n");
    }

    public void ShowFault(int id)
    {
        if (Current?.Counted.FaultObjects.TryGetValue(id, out var objects) is true)
        {
            Show(objects);
        }
    }

    public void ShowRoute(CableSpanKey span)
    {
        if (Current?.Counted.PathObjects.TryGetValue(span, out var objects) is true)
        {
            Show(objects);
        }
    }

    public CableRoutes Lay(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        // The laid cables are read before Count runs and written only after it returns, so if
        // Count throws nothing is written and _kept keeps its old value.
        var laid = LaidCables.Of(net);
        var counted = _count.Count(net);

        laid.Write();

        // Saves the version and reserve as they are now, which is what Current compares against.
        _kept = new Kept(counted, _product.Version, Reserve);

        Changed?.Invoke(this, EventArgs.Empty);

        return counted.Routes;
    }

    public ImmutableArray<GlobalId> TakeShown()
    {
        // The ids are handed over once: a second call right after this one returns an empty array.
        var shown = _shown;

        _shown = ImmutableArray<GlobalId>.Empty;

        return shown;
    }

    public void Forget()
    {
        _kept = null;
    }

    private void Show(ImmutableArray<GlobalId> objects)
    {
        // With an empty list the previous pending ids stay and no command is sent.
        if (objects.IsEmpty)
        {
            return;
        }

        _shown = objects;

        _commands.SendStringToExecute("ASU_SHOW_CABLE_OBJECTS\n");
    }

    private sealed record Kept(CountedCables Counted, int Version, double Reserve);
}
