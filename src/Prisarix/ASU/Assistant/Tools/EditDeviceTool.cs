/*
 * Edits one standalone node: its installation, the texts of its signals and its mount in a
 * cabinet. Every argument is checked and resolved first, so a refused call changes nothing. The
 * changes are then applied in order: installation, signal texts, and the cabinet mount last. The
 * signal fields gathered by SignalTextFill go to the one signal on the given connection, or else
 * to every signal of the node.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Edits a device standing by itself: its installation, its cabinet and its signals.
/// </summary>
public static class EditDeviceTool
{
    public static EditDeviceResult Run(AssistantContext context, EditDeviceArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var model = context.Model;
        // The node is the one argument that must always be given.
        var node = NodeNames.Find(model, ToolArgs.Required(args.Node, "node"));

        if (!node.IsStandalone)
        {
            throw new ToolFailure("invalid_argument",
                node.InstanceName + " is a node of a complex, and the complex says what its " +
                "devices are and names their signals: edit_device takes a device standing by " +
                "itself");
        }

        // A null cabinet leaves the mount as it is.
        var cabinet = DeviceCabinets.Find(model, args.Cabinet);

        // The installation is worked out from the parsed text together with the cabinet. Null
        // means there is no installation to change, and the check below counts only this value and
        // the signal fields.
        var installation = DeviceCabinets.Installation(
            InstallationNames.ParseOrNull(args.Installation), cabinet);

        var fill = SignalTextFill.Of(args);
        var connection = ToolArgs.Optional(args.Connection);

        // A connection without any signal field would change nothing, so it is refused rather than
        // ignored.
        if (connection is not null && fill.IsEmpty)
        {
            throw new ToolFailure("invalid_argument",
                "connection says which signal to change: give " +
                "signalName, lower, upper" +
                ", measureUnit or connectionScheme with it");
        }

        if (installation is null && fill.IsEmpty)
        {
            throw new ToolFailure("invalid_argument",
                "Give what to change: signalName, lower, " +
                "upper, measureUnit, " +
                "connectionScheme, installation or " +
                "cabinet");
        }

        // There are three cases: no signal fields gives no signals; fields without a connection
        // give every signal of the node; fields with a connection give only that one signal, and
        // SignalOf throws if the node has none there.
        var signals = fill.IsEmpty
            ? ImmutableArray<DeviceConnection>.Empty
            : connection is null
                ? NodeConnections.Connections(node)
                : ImmutableArray.Create(SignalOf(node, connection));

        // The installation is written only when it differs, so giving the current value makes no
        // edit.
        if (installation is { } given && node.OwnUnit.Installation != given)
        {
            model.Nodes.EditFieldDevice(node, unit => unit.Installation = given);
        }

        foreach (var signal in signals)
        {
            // Each signal's current text goes through fill.Apply, and the text it returns is
            // stored back.
            model.SignalTexts.SetText(signal, fill.Apply(model.SignalTexts.TextOf(signal)));
        }

        if (cabinet is not null)
        {
            DeviceCabinets.Mount(model, node, cabinet);
        }

        return new EditDeviceResult(node.InstanceName);
    }

    /// <summary>
    /// The signal of the node on the connection of the given name.
    /// </summary>
    private static DeviceConnection SignalOf(DbAsuNodeInstance node, string connection)
    {
        // The connection name becomes a train id through the node's catalog object, and the first
        // signal of the node with that id is taken.
        var wanted = NumberedPort.Named(node.CatalogObject, connection)?.Connection.TrainId;

        // When no signal matches, the failure carries the port titles of the node's catalog object
        // along with the message.
        return NodeConnections.Connections(node)
               .Where(signal => signal.Connection.TrainId == wanted)
               .Select(signal => (DeviceConnection?)signal)
               .FirstOrDefault()
           ?? throw new ToolFailure("invalid_argument",
               node.InstanceName + " has no signal on connection " + connection,
               NumberedPort.TitlesOf(node.CatalogObject));
    }
}
