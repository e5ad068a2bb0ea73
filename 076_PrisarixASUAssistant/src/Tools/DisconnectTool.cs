using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Takes a signal off the wire it is on.
/// </summary>
public static class DisconnectTool
{
    public static DisconnectResult Run(AssistantContext context, DisconnectArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var model = context.Model;
        var nodes = NodesOf(model, args);

        // Without nodes or element there is nothing to look at, and the empty list leads to the
        // refusal below.
        var nodeSignals = nodes is null
            ? ImmutableArray<DeviceConnection>.Empty
            : nodes.Value.SelectMany(node => (IEnumerable<DeviceConnection>)NodeConnections.Connections(node))
                .ToImmutableArray();

        // Main connections are read for all signals of the nodes at once; a signal missing from
        // the result never counts as placed.
        var places = model.Connections.MainConnections(
            nodeSignals.Select(signal => signal.Key).ToImmutableArray());

        var address = string.IsNullOrWhiteSpace(args.Address) ? null : args.Address.Trim();

        var signals = nodes is null
            ? ImmutableArray<DeviceConnection>.Empty
            : nodeSignals.Where(signal =>
                    places.TryGetValue(signal.Key, out var place) && (address is null || place == address))
                .ToImmutableArray();

        // Without an address, more than one matching signal is ambiguous, so nothing is
        // disconnected rather than all of them.
        if (address is null && signals.Length > 1)
        {
            throw new ToolFailure("invalid_argument",
                nodes is { Length: 1 }
                    ? nodes.Value[0].InstanceName + " has more than one signal on its bus: give " +
                      "address to say which one"
                    : "Those nodes have more than one signal among them: ask about their " +
                      "signals, and disconnect the wanted one of them by its " +
                      "address");
        }

        // A signal with a key but no wire has nothing to take off and is left out.
        var standing = signals
            .Select(signal => new { Signal = signal, Place = places.Single(place => place.Key == signal.Key) })
            .Where(item => item.Place.Value is not null)
            .ToArray();

        if (standing.Length == 0)
        {
            throw new ToolFailure("refused",
                (nodes is { Length: 1 } ? nodes.Value[0].InstanceName + " is" : "none of them is") +
                " on a wire");
        }

        // Each disconnect comes after all lookups, so a refusal above leaves every wire as it was.
        foreach (var item in standing)
        {
            model.Connections.Disconnect(Tuple.Create(item.Place.Key, item.Place.Value));
        }

        return new DisconnectResult(standing.Select(item => item.Place.Key.ConnectionPlace).ToArray());
    }

    private static ImmutableArray<DbAsuNodeInstance>? NodesOf(AsuProjectModel model, DisconnectArgs args)
    {
        var element = string.IsNullOrWhiteSpace(args.Element) ? null : args.Element;

        // An empty or default nodes list counts as not given, so element may be used instead.
        if (args.Nodes is { IsDefaultOrEmpty: false } names)
        {
            if (element is not null)
            {
                throw new ToolFailure("invalid_argument",
                    "Give at most one of nodes, element");
            }

            return names.Select(name => NodeNames.Find(model, name)).ToImmutableArray();
        }

        // Null means no target at all; an element yields all nodes under it, possibly several.
        return element is null
            ? null
            : model.Nodes.NodesUnder(ElementNumbers.Find(model, element));
    }
}
