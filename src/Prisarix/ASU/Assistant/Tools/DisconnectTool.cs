/*
 * Takes signals off the wiring, choosing them by nodes, by a cabinet device, or by both. The nodes
 * come by name or as all nodes under an element; the candidates are the connections of those
 * nodes, or of every node in the cabinet layout when none are chosen. The places built from that
 * layout keep only candidates standing on some cabinet device, and, when a device is given, only
 * those on its address. Model.Wiring then previews or performs the disconnect and returns a count,
 * and a real run that disconnects nothing fails as "refused".
 */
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
        // Null here means neither nodes nor element was given, which is not the same as an empty
        // list of nodes.
        var nodes = NodesOf(model, args);
        var device = string.IsNullOrWhiteSpace(args.Device)
            ? null
            : CabinetDeviceAddresses.Find(model, args.Device!);

        if (nodes is null && device is null)
        {
            throw new ToolFailure("invalid_argument",
                "Give nodes or element for their signals, device for those on it, or both for theirs on it");
        }

        var layout = model.Cabinets.Layout();
        var places = SignalPlaces.Of(layout);
        // A null address means no device was given, and the filter below then accepts a signal on
        // any device.
        var address = device is null ? null : CabinetDeviceAddresses.Of(device);

        // Without nodes the signals are those standing on the device; with nodes, those of the
        // nodes, narrowed to the device when one is given.
        var candidates = nodes is null
            ? layout.Nodes.SelectMany(node => (IEnumerable<DeviceConnection>)NodeConnections.Connections(node))
            : nodes.Value.SelectMany(node => (IEnumerable<DeviceConnection>)NodeConnections.Connections(node));
        // A signal with no entry in places is dropped even without a device. For example, node N1
        // has signals a and b, and only a stands on device "K1": no device gives [a], device "K1"
        // gives [a], and any other device gives [].
        var signals = candidates
            .Where(signal => places.TryGetValue(signal.Key, out var place) && (address is null || place == address))
            .ToImmutableArray();

        // A preview only counts; a signal its complex gives its own controller stays, so it is not
        // counted either way.
        var returned = args.Preview
            ? model.Wiring.PreviewDisconnect(signals)
            : model.Wiring.Disconnect(signals);

        // A preview that counts 0 is returned as it is; only a real disconnect of nothing fails.
        if (returned == 0 && !args.Preview)
        {
            throw new ToolFailure("refused",
                (address is null ? "None of their signals" : "No signal of them on " + address) +
                " stands on a cabinet device that sends it back: signals a complex gives its own controller stay there");
        }

        return new DisconnectResult(returned, args.Preview);
    }

    /// <summary>
    /// Gives the nodes by name, or all nodes under the element, or null when neither is given.
    /// Giving both is refused.
    /// </summary>
    private static ImmutableArray<DbAsuNodeInstance>? NodesOf(AsuProjectModel model, DisconnectArgs args)
    {
        var element = string.IsNullOrWhiteSpace(args.Element) ? null : args.Element;

        // An empty or default array counts as not given, so an empty nodes list together with an
        // element falls through to the element.
        if (args.Nodes is { IsDefaultOrEmpty: false } names)
        {
            if (element is not null)
            {
                throw new ToolFailure("invalid_argument",
                    "Give at most one of nodes, element");
            }

            return names.Select(name => NodeNames.Find(model, name)).ToImmutableArray();
        }

        return element is null
            ? null
            : model.Nodes.NodesUnder(ElementNumbers.Find(model, element));
    }
}
