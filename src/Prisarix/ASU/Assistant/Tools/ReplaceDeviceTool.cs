using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// <c>replace_device</c> puts another device from the catalogue: in place of a device of a cabinet, or of a free node's. The
/// record says which one.
/// </summary>
public static class ReplaceDeviceTool
{
    /// <summary>Replaces the one device the arguments name.</summary>
    public static ReplaceDeviceResult Run(AssistantContext context, ReplaceDeviceArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        var reference = ToolArgs.Required(args.Record, "record");

        // Exactly one of device or node must be given, and only the branch for the one given runs.
        return ToolArgs.ExactlyOne<ReplaceDeviceResult>(
        ("device", args.Device, address => OfCabinet(context, CabinetDeviceAddresses.Find(model, address), reference)),
        ("node", args.Node, name => Standing(context, NodeNames.Find(model, name), reference)));
    }

    /// <summary>The device of a cabinet becomes this one.</summary>
    private static ReplaceDeviceResult OfCabinet(AssistantContext context, DbAsuCabinetDevice row, string reference)
    {
        // The replacement is searched only in the catalogue tables of the row's own catalogue
        // types, so a device cannot become an unrelated kind.
        var replacement = CatalogRecords.Find(context.Catalog, reference, TablesOf(row.CatalogTables())).Bring<IDbObject>();

        // A false return from ReplaceDevice becomes a refusal, so success is reported only when
        // the link actually changed.
        return context.Model.DeviceLinks.ReplaceDevice(row, replacement)
            ? new ReplaceDeviceResult(CabinetDeviceAddresses.Of(row), replacement.DbName ?? string.Empty)
            : throw new ToolFailure("refused", CabinetDeviceAddresses.Of(row) + " did not take " + replacement.DbName);
    }

    /// <summary>The device of a free node becomes this one of the kind the node takes.</summary>
    private static ReplaceDeviceResult Standing(AssistantContext context, DbAsuNodeInstance node, string reference)
    {
        var model = context.Model;

        // Only standalone nodes take a new device; a node of a complex is refused before any
        // catalogue lookup.
        if (!node.IsStandalone)
        {
            // a node of a complex is named by the complex: its device is the kind the complex puts there
            throw new ToolFailure("invalid_argument", node.InstanceName + " is a node of a complex, and the complex says what its devices are: replace_device takes a device standing by itself");
        }

        // A node that already has a catalogue object keeps that exact type; a node without one may
        // take any standalone device kind.
        var kinds = node.CatalogObject?.GetType() is { } type ? ImmutableArray.Create(type) : StandaloneDeviceKind.Tables;
        var replacement = CatalogRecords.Find(context.Catalog, reference, TablesOf(kinds)).Bring<IDbObject>();

        // A null DbName is reported as empty text rather than null.
        return model.Nodes.ReplaceDevice(node, replacement)
            ? new ReplaceDeviceResult(node.InstanceName, replacement.DbName ?? string.Empty)
            : throw new ToolFailure("refused", node.InstanceName + " did not take " + replacement.DbName);
    }

    /// <summary>The catalogue tables the object types name.</summary>
    private static ImmutableArray<CatalogTable> TablesOf(ImmutableArray<Type> types) =>
        CatalogTable.All.Where(table => types.Contains(table.Type)).ToImmutableArray();
}
