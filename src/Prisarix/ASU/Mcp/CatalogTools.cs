/*
 * Exposes six MCP tools over the device catalog and the project's database. find_catalog and
 * describe read records; create_record, edit_record and delete_record manage the project's own
 * records; and create_complex builds a complex from catalog refs. Each method guards its required
 * arguments, turns any arrays into ImmutableArrays for its args record, and hands the tool name
 * and that record to BridgeForwarder.CallAsync. The refs returned by find_catalog and
 * create_record are what the other tools take, so a record is found or created before it is
 * described, edited, deleted or used in a complex.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.CAE.Mcp.Relay;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Prisarix.ASU.Mcp;

/// <summary>
/// The tools that read the device catalog and the complex database of a
/// project: what a cabinet can take, and which complexes the node dialog
/// offers.
/// </summary>
[McpServerToolType]
public static class CatalogTools
{
    /// <summary>
    /// Description attributes need constant strings, so the shared kind texts are consts. This list
    /// feeds the kind parameter of create_record and leaves out complex, cable and material.
    /// </summary>
    private const string RecordKindList = "sensor, actuator, switching, controller, module, power supply or connection";
    private const string CatalogKindList = "complex, sensor, actuator, switching, controller, module, power supply, connection, cable or material";
    /// <summary>
    /// Shared by the ref parameters of edit_record and delete_record, which both act only on the
    /// project's own database.
    /// </summary>
    private const string ProjectRecord = "Ref of a record of the project's database from find_catalog or create_record, such as project/AsuSensor/12";

    /// <summary>
    /// ReadOnly = true marks the search to MCP clients as changing nothing, though the description
    /// notes that a maker's record is copied into the project when another tool first uses it.
    /// </summary>
    [McpServerTool(Name = "find_catalog", ReadOnly = true, OpenWorld = false)]
    [Description("Searches every open database, the project's first, then the makers' such as OWEN.db and BOLID.db, by designation, naming and description. Other tools take a record only by a ref found here; a maker's record is copied into the project when first used.")]
    public static Task<CallToolResult> FindCatalog(
        BridgeForwarder forwarder,
        [Description("Words of designation, naming, article or purpose; a Russian word matches in any case; empty lists all")]
        string query = "",
        [Description("complex, sensor, actuator, switching, controller, module, power supply, connection, cable or material; omit for all")]
        string? kind = null,
        [Description("Port kind the record has or needs, as get_waiting names it: AI 4-20 mA, DI, RS-485")]
        string? signalType = null,
        [Description("Maker as its database names it, often in Russian, or the database file, such as OWEN.db")]
        string? manufacturer = null,
        [Description("At most this many records, 1 to 100")] int limit = 20,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        // query defaults to an empty string rather than null, and the description gives that as
        // listing all records, so only an explicit null meets the guard.
        Guard.ThrowIf.Argument.IsNull(query, nameof(query));
        // limit is passed as given: the 1 to 100 range is stated to the client but not enforced
        // here, so 0 or 500 reaches FindCatalogArgs unchanged.
        return forwarder.CallAsync("find_catalog", new FindCatalogArgs(query, kind, signalType, manufacturer, limit), cancellationToken);
    }

    [McpServerTool(Name = "describe", ReadOnly = true, OpenWorld = false)]
    [Description("Reads a catalog record by ref: the ports of a device with numbers, labels and kinds; the units of a complex and its signals with the controller ports they stand on; the fields that differ from a new record. With kind instead: the fields create_record fills for a new record of that kind.")]
    public static Task<CallToolResult> Describe(
        BridgeForwarder forwarder,
        [Description("Ref from find_catalog, such as OWEN.db/AsuSensor/123; give it or kind")]
        string? @ref = null,
        [Description("Kind of a new record: sensor, actuator, switching, controller, module, power supply or connection; give it or ref")]
        string? kind = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        // Only the forwarder is guarded. ref and kind may both be null or both be set, because the
        // rule of giving one of them is not checked here.
        return forwarder.CallAsync("describe", new DescribeArgs(@ref, kind), cancellationToken);
    }

    /// <summary>
    /// Destructive = false, since creating adds a record and removes nothing.
    /// </summary>
    [McpServerTool(Name = "create_record", Destructive = false, OpenWorld = false)]
    [Description("Creates a record in the project's database when find_catalog has no device that fits. Read the fields of its kind with describe first, and give its connections, such as RS-485 or AO 4-20 mA: a device without connections takes no signals. Other tools take it by the ref it returns.")]
    public static Task<CallToolResult> CreateRecord(
        BridgeForwarder forwarder,
        [Description(RecordKindList)] string kind,
        [Description("field: a name or title from describe; value: for one of one of its values, numbers with a point, yes/no. Name is required")]
        CreateRecordField[] fields,
        [Description("In order. type: a designation such as RS-485 or AO 4-20 mA, or a find_catalog ref of kind connection; a sensor with a 4-20 mA output takes an output type. count: how many alike, 1 to 100")]
        CreateRecordConnection[]? connections = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(kind, nameof(kind));
        Guard.ThrowIf.Argument.IsNull(fields, nameof(fields));
        // fields is required and always becomes an ImmutableArray, while connections stays null
        // when omitted. The description warns that a device made without connections takes no
        // signals, yet nothing here requires them.
        return forwarder.CallAsync("create_record", new CreateRecordArgs(kind, fields.ToImmutableArray(), connections?.ToImmutableArray()), cancellationToken);
    }

    /// <summary>
    /// Destructive is not set, so this hint keeps its default, unlike delete_record, which sets it
    /// to true.
    /// </summary>
    [McpServerTool(Name = "edit_record", OpenWorld = false)]
    [Description("Changes fields of a record of the project's database of a kind create_record makes; only the fields given change. A record of a maker's database is changed in the window of that database. Returns the record as describe reads it.")]
    public static Task<CallToolResult> EditRecord(
        BridgeForwarder forwarder,
        [Description(ProjectRecord)] string @ref,
        [Description("The fields that change. field: a name or title from describe; value: for one of one of its values, numbers with a point, yes/no")]
        CreateRecordField[] fields,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(@ref, nameof(@ref));
        Guard.ThrowIf.Argument.IsNull(fields, nameof(fields));
        // Only the fields given change, per the description, so an empty fields array is not
        // refused here and goes on as an empty ImmutableArray.
        return forwarder.CallAsync("edit_record", new EditRecordArgs(@ref, fields.ToImmutableArray()), cancellationToken);
    }

    /// <summary>
    /// Destructive = true: a deleted record is gone, while a record still in use is left as it is
    /// and the answer lists what uses it.
    /// </summary>
    [McpServerTool(Name = "delete_record", Destructive = true, OpenWorld = false)]
    [Description("Deletes a record of the project's database that nothing uses: no node, cabinet or cabinet device of the project, no complex of the database made of it and no device whose connections are of it. When something does, nothing is deleted and the answer lists what uses it.")]
    public static Task<CallToolResult> DeleteRecord(
        BridgeForwarder forwarder,
        [Description(ProjectRecord)] string @ref,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(@ref, nameof(@ref));
        return forwarder.CallAsync("delete_record", new DeleteRecordArgs(@ref), cancellationToken);
    }

    /// <summary>
    /// Destructive = false. The complex is created in the project's database, and add_complexes
    /// later puts it into elements.
    /// </summary>
    [McpServerTool(Name = "create_complex", Destructive = false, OpenWorld = false)]
    [Description("Creates an automation complex in the project's database when find_catalog has none that fits: a repeating group of field devices, such as those of a supply unit, with its controllers and modules if any. add_complexes puts it into elements. Signals of its field devices go onto the ports of its controllers and modules, or wait for a cabinet.")]
    public static Task<CallToolResult> CreateComplex(
        BridgeForwarder forwarder,
        [Description("Designation, such as PU-1")] string designation,
        [Description("Naming, such as Supply unit with a water heater")] string naming,
        [Description("Letters its nodes are numbered from, such as P for P1, P2")] string prefix,
        [Description("Devices in order. device: a find_catalog ref of a sensor, actuator, switching device, controller or module. position: such as TE1 or A1; omit to number by GOST 21.208. host: for a module, the position of its controller here; omit for the first that takes it, and a module no controller takes stands by itself. A field device also takes installation: field (default), cabinet or sensing")]
        CreateComplexUnit[] units,
        [Description("Signals of field devices. unit: the device position; connection: its number from describe or its label; name: the process parameter or function, such as Supply air temperature; lower, upper and measureUnit of its range, such as -40, 80 and °C; connectionScheme: how the device is wired, such as 3-wire")]
        CreateComplexSignal[]? signals = null,
        [Description("What it is for")]
        string? description = null,
        CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(forwarder, nameof(forwarder));
        Guard.ThrowIf.Argument.IsNull(designation, nameof(designation));
        Guard.ThrowIf.Argument.IsNull(naming, nameof(naming));
        Guard.ThrowIf.Argument.IsNull(prefix, nameof(prefix));
        // units is guarded, but signals and description are optional; a complex given no signals
        // passes null for them.
        Guard.ThrowIf.Argument.IsNull(units, nameof(units));
        // The args record takes description fourth, before units and signals, which differs from
        // the method's parameter order, so follow the record's order when adding arguments.
        return forwarder.CallAsync("create_complex", new CreateComplexArgs(designation, naming, prefix, description, units.ToImmutableArray(), signals?.ToImmutableArray()), cancellationToken);
    }
}
