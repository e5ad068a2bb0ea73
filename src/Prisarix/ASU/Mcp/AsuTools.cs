using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

using Prisarix.ASU.Bridge.Contract;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.Common.Guard;

using static Prisarix.ASU.Bridge.Contract.ToolNames;

namespace Prisarix.ASU.Mcp;

///<summary>
/// The asu tools, each forwarded to the editor through the bridge.
///</summary>
[McpServerToolType]
public static class AsuTools
{
	/// <summary>
	/// This list repeats the values of ElementKinds as literal text instead of interpolating them.
	/// It has to stay a constant because Description attribute arguments take only constants. If a
	/// kind in ElementKinds is renamed, this text must be changed by hand, or the tool's
	/// description will name a kind the contract no longer has.
	/// </summary>
	private const string ElementKindList = "system, territorial or functional";

	/// <summary>
	/// This is built by interpolating the CatalogKinds constants, so it follows any renamed kind.
	/// Interpolating only constant strings still gives a constant, which is what lets it stand in
	/// the Description attribute of find_catalog's kind parameter.
	/// </summary>
	private const string CatalogKindList =
		$"{CatalogKinds.Complex}, {CatalogKinds.Sensor}, {CatalogKinds.Actuator}, " +
		$"{CatalogKinds.Switching}, {CatalogKinds.Controller} or {CatalogKinds.Module}";

	/// <summary>
	/// This is a constant for the same reason, because it is used in add_device's installation
	/// Description. It lists Field first and marks it as the default, matching the
	/// InstallationKinds comment. The default is not applied here: a null installation is passed on
	/// as null.
	/// </summary>
	private const string InstallationList =
		$"{InstallationKinds.Field} (the default), {InstallationKinds.Cabinet} or {InstallationKinds.Sensing}";

	/// <summary>
	/// Reads the project open in the editor.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The project as JSON, an error result when none is open or when the bridge fails</returns>
	[McpServerTool(Name = GetProject, ReadOnly = true, OpenWorld = false),
	 Description("Reads the ASU project open in evviVel: systems, territorial blocks and functional " +
	             "subsystems with their full numbers, the automation complexes and devices in them, " +
	             "the cabinets with their controllers and modules, and the black box: how many signals " +
	             "wait for a controller and which ports they need.")]
	public static Task<CallToolResult> GetProject(BridgeForwarder forwarder, CancellationToken cancellationToken)
	{
		// The forwarder is supplied to the tool method rather than by the model. A null forwarder
		// therefore throws instead of returning an error result, as it does in every method of
		// this class.
		ThrowIf.Argument.IsNull(forwarder);

		// Get_project takes no arguments, so no args object is built, and the call uses the
		// forwarder overload that takes only the name and the token.
		return forwarder.CallAsync(GetProject, cancellationToken);
	}

	/// <summary>
	/// Reads the waiting signals and the port counts.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="element">The full number of an element to read its nodes' signals, the whole project when empty</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The signals and the counts as JSON, an error result when the bridge fails</returns>
	[McpServerTool(Name = GetWaiting, ReadOnly = true, OpenWorld = false),
	 Description(@"Lists the signals that wait for a controller, with the kind of port each needs, " +
	             "and counts the ports needed by kind: choose controllers and modules by it, then " +
	             "connect the signals.")]
	public static Task<CallToolResult> GetWaiting(BridgeForwarder forwarder,
		[Description("Full number of an element to read the signals of the nodes under it; omit for the whole project")] string? element = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);

		// A null element is passed through as null. By the tool's description, that reads the
		// signals of the whole project instead of the nodes under one element.
		GetWaitingArgs args = new(element);

		return forwarder.CallAsync(GetWaiting, args, cancellationToken);
	}

	/// <summary>
	/// Searches the catalogs.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="query">Words to look for in the designation, namings, articles and descriptions, empty for all</param>
	/// <param name="kind">A catalog kind, or null for all of them</param>
	/// <param name="signalType">Words of a kind of port the record has or needs, or null for all records</param>
	/// <param name="manufacturer">The maker as the database names it, often in Russian, or its file name such as OWEN.db or BOLID.db; null for any</param>
	/// <param name="limit">At most this many records, 1 to 100</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The records as JSON, an error result when the bridge fails</returns>
	[McpServerTool(Name = FindCatalog, ReadOnly = true, OpenWorld = false),
	 Description("Searches the records of every database open in evviVel, the project's own first and " +
	             "then those of the makers, such as OWEN.db and BOLID.db, by words of their " +
	             "designation, naming and description. Other tools take a record only by a reference " +
	             "found here; a record of a maker's database is carried into the project when first used.")]
	public static Task<CallToolResult> FindCatalog(BridgeForwarder forwarder,
		[Description("Words to look for in designations, namings, articles and descriptions, which also say what a device is for; a Russian word matches in any of its cases; Latin and Cyrillic letters that look alike match each other; empty lists everything")] string query = "",
		[Description($"{CatalogKindList}; omit for every kind")] string? kind = null,
		[Description("Words of a kind of port the record has or needs, as get_waiting names it, such as AI 4-20 mA, DI or RS-485")] string? signalType = null,
		[Description("The maker as its database names it, often in Russian, or the file name of the maker's database, such as OWEN.db or BOLID.db")] string? manufacturer = null,
		[Description("At most this many records, 1 to 100")] int limit = 20,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		// The query is a non-nullable string with an empty default. An empty query is valid and
		// lists every record, so only a null is rejected here. Kind, signalType and manufacturer
		// stay nullable, and null for any of them means no filter on it.
		ThrowIf.Argument.IsNull(query);

		// The limit goes on as the caller gave it. The range of 1 to 100 appears only in the
		// description and is not clamped or checked on this side, so zero or a negative value
		// reaches the bridge unchanged.
		FindCatalogArgs args = new(query, kind, signalType, manufacturer, limit);

		return forwarder.CallAsync(FindCatalog, args, cancellationToken);
	}

	/// <summary>
	/// Reads a catalog record.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="ref">The reference of a record found by find_catalog, such as OWEN.db/AsuSensor/123</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The record as JSON, an error result when no record has the reference or when the bridge fails</returns>
	[McpServerTool(Name = Describe, ReadOnly = true, OpenWorld = false),
	 Description("Reads a record of the catalog by its reference: the ports of a device with their " +
	             "numbers, labels and kinds; the units of a complex and the signals of its field " +
	             "devices with the ports of its controllers they stand on.")]
	public static Task<CallToolResult> Describe(BridgeForwarder forwarder,
		[Description("Reference from find_catalog, such as OWEN.db/AsuSensor/123")] string @ref,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		// The reference has no default, so a null throws here instead of reaching the bridge as a
		// missing reference.
		ThrowIf.Argument.IsNull(@ref);

		// The reference is passed on as given, and it is not parsed or checked for its database,
		// table or id parts here. A reference that names no record comes back from the bridge as
		// an error result.
		DescribeArgs args = new(@ref);

		return forwarder.CallAsync(Describe, args, cancellationToken);
	}

	/// <summary>
	/// Runs the checks of the editor's checks pane.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The faults as JSON, an error result when none is open or when the bridge fails</returns>
	[McpServerTool(Name = RunChecks, ReadOnly = true, OpenWorld = false),
	 Description("Runs the checks of the editor's checks pane and returns what they find: signals without " +
	             "a controller or a port, loop addresses, equipment missing from the database, repeated " +
	             "tags and others.")]
	public static Task<CallToolResult> RunChecks(BridgeForwarder forwarder, CancellationToken cancellationToken)
	{
		ThrowIf.Argument.IsNull(forwarder);

		// Run_checks works like get_project: it has no arguments, so none are sent. The tool is
		// marked ReadOnly, because it only reports what the checks find.
		return forwarder.CallAsync(RunChecks, cancellationToken);
	}

	/// <summary>
	/// Creates an element of the project tree.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="parent">The full number of the element to add under, omit a system</param>
	/// <param name="kind">system, territorial or functional</param>
	/// <param name="title">The title, such as the name of a building or of a subsystem</param>
	/// <param name="code">The code to give, unique among the siblings, omit the next default</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The new full number as JSON, an error result when the place allows no such element or when the bridge fails</returns>
	[McpServerTool(Name = AddElement, Destructive = false, OpenWorld = false),
	 Description("Adds an element to the project tree by GOST 34.201: a system at the top, territorial blocks " +
	             "under a system or a block, functional subsystems under any element. Returns the full " +
	             "number: the codes from the system down, joined by dots.")]
	public static Task<CallToolResult> AddElement(BridgeForwarder forwarder,
		[Description(ElementKindList)] string kind,
		[Description("The title, such as the name of a building or of a subsystem")] string title,
		[Description("Full number of the element to add under; omit for a system")] string? parent = null,
		[Description("Code unique among the siblings; omit to get the next default code")] string? code = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		ThrowIf.Argument.IsNull(kind);
		// Kind and title are required. Parent and code are optional, because a system has no
		// parent and an omitted code gets the next default.
		ThrowIf.Argument.IsNull(title);

		// The record takes parent first, then kind, title and code, which is not the order of this
		// method's parameters. All four are strings, so swapping them here would still compile and
		// would send, for example, the title as the kind.
		AddElementArgs args = new(parent, kind, title, code);

		return forwarder.CallAsync(AddElement, args, cancellationToken);
	}

	/// <summary>
	/// Creates instances of an automation complex in an element.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="element">The full number of the element to add the instances to</param>
	/// <param name="complex">The reference of an automation complex found by find_catalog</param>
	/// <param name="count">How many instances, 1 to 100</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The names of the new instances as JSON, an error result when the reference does not name an automation complex or when the bridge fails</returns>
	[McpServerTool(Name = AddComplexes, Destructive = false, OpenWorld = false),
	 Description("Adds instances of an automation complex to an element; their names are numbered from " +
	             "the complex's prefix. Take the complex reference from find_catalog: one of a maker's " +
	             "database is carried into the project with its devices.")]
	public static Task<CallToolResult> AddComplexes(BridgeForwarder forwarder,
		[Description("Full number of the element")] string element,
		[Description("Complex reference from find_catalog, such as BOLID.db/AsuNodeTemplate/3")] string complex,
		[Description("How many instances, 1 to 100")] int count = 1,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		ThrowIf.Argument.IsNull(element);
		// The complex reference is not checked for naming an automation complex here; that error
		// comes back from the bridge as an error result.
		ThrowIf.Argument.IsNull(complex);

		// The count is passed on as given. The range of 1 to 100 in its description is not
		// enforced here, and the default of 1 applies only when the caller leaves it out.
		AddComplexesArgs args = new(element, complex, count);

		return forwarder.CallAsync(AddComplexes, args, cancellationToken);
	}

	/// <summary>
	/// Creates an automation complex in the project's database.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="designation">The designation to give, such as PU-1</param>
	/// <param name="naming">The naming to give, such as Supply unit with a water heater</param>
	/// <param name="prefix">The letters its nodes are numbered from, such as P for P1, P2</param>
	/// <param name="units">The devices, their positions, and the controller each sits on</param>
	/// <param name="signals">The names of the signals of field devices, null to leave them unnamed</param>
	/// <param name="description">What the complex is for, null for nothing</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The complex as JSON, an error result when a reference does not name a device or when the bridge fails</returns>
	[McpServerTool(Name = CreateComplex, Destructive = false, OpenWorld = false),
	 Description("Creates an automation complex in the project's database when find_catalog finds none " +
	             "that fits: a group of devices that repeats, such as the sensors, actuators and switching " +
	             "devices of a supply unit, with controllers and modules when the complex brings its own. " +
	             "add_complexes then puts it into elements. When the complex has controllers, the signals " +
	             "of its field devices go on their ports and on the ports of their modules, as the editor's " +
	             "Connect all to puts them; without controllers they wait for a cabinet. Returns the " +
	             "complex as describe reads it, with how many signals stand on its controllers and how " +
	             "many wait, and the positions of the modules that hang on no controller and stand by " +
	             "themselves.")]
	public static Task<CallToolResult> CreateComplex(BridgeForwarder forwarder,
		[Description("Designation, such as PU-1")] string designation,
		[Description("Naming, such as Supply unit with a water heater")] string naming,
		[Description("The letters its nodes are numbered from, such as P for P1, P2")] string prefix,
		[Description("The devices in their order. device: a reference from find_catalog of a sensor, an actuator, a switching device, a controller or a module. position: such as TE1 or A1; omit to number it from the letters of its kind by GOST 21.208, A for a controller or a module. host: for a module, the position of its controller in this complex; omit for the first controller that takes it, and an input-output module no controller takes stands by itself, its inputs and outputs taking signals. A field device also takes parameter, the process parameter it serves, lower, upper and measureUnit of its range, and installation: field (the default), cabinet or sensing")] CreateComplexUnit[] units,
		[Description("Names of the signals of field devices. unit: the device's position; connection: the number of its connection as describe shows it, or its label; name, such as Supply air temperature; range, such as 0..50 C")] CreateComplexSignal[]? signals = null,
		[Description("What the complex is for")] string? description = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		ThrowIf.Argument.IsNull(designation);
		ThrowIf.Argument.IsNull(naming);
		ThrowIf.Argument.IsNull(prefix);
		// Units has no default and is required, unlike signals and description. A null throws
		// before any args are built, while an empty array is allowed through.
		ThrowIf.Argument.IsNull(units);

		// Units is required, so it is checked for null above and copied whole into the collection
		// the args record takes. Signals is optional, and a null array stays null instead of
		// becoming an empty collection, so the receiver can tell omitted signals from an
		// explicitly empty list. The spread copies the elements, so later changes to the caller's
		// arrays do not reach the args.
		CreateComplexArgs args = new(designation, naming, prefix, description, [.. units], signals is null ? null : [.. signals]);

		return forwarder.CallAsync(CreateComplex, args, cancellationToken);
	}

	/// <summary>
	/// Adds a field device to an element by itself.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="element">The full number of the element to put the device in by itself</param>
	/// <param name="device">The reference of a sensor, an actuator or a switching device found by find_catalog</param>
	/// <param name="signalName">The name of its signals, same on every connection; null to leave them unnamed</param>
	/// <param name="range">Their range, such as 0..50 C; null for none</param>
	/// <param name="parameter">The process parameter it serves, such as Outdoor air temperature; null for none</param>
	/// <param name="lower">The lower limit of its range, such as -40; null for none</param>
	/// <param name="upper">The upper limit of its range, such as 80; null for none</param>
	/// <param name="measureUnit">The unit of its range, such as C; null for none</param>
	/// <param name="installation">field (the default), cabinet or sensing</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The device as JSON, an error result when the element is missing, the reference does not name a field device, or when the bridge fails</returns>
	[McpServerTool(Name = AddDevice, Destructive = false, OpenWorld = false),
	 Description(@"Adds a field device to an element by itself, without a complex: a sensor, an " +
	             "actuator or a switching device. Its name is numbered from the letters of its kind by " +
	             "GOST 21.208. It takes what a field device of create_complex takes. Prefer a complex " +
	             "when the same group of devices repeats.")]
	public static Task<CallToolResult> AddDevice(BridgeForwarder forwarder,
		[Description("Full number of the element")] string element,
		[Description("Reference from find_catalog of a sensor, an actuator or a switching device")] string device,
		[Description("Name of its signals, every connection alike, such as Supply air temperature")] string? signalName = null,
		[Description("Range of its signals, such as 0..50 C")] string? range = null,
		[Description("The process parameter it serves, such as Outdoor air temperature")] string? parameter = null,
		[Description("Lower limit of its range, such as -40")] string? lower = null,
		[Description("Upper limit of its range, such as 80")] string? upper = null,
		[Description("Unit of its range, such as C")] string? measureUnit = null,
		[Description($"Where it is installed: {InstallationList}")] string? installation = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		ThrowIf.Argument.IsNull(element);
		// The device reference is required, and the element must be given as a full number.
		// Whether the reference names a field device is left to the bridge.
		ThrowIf.Argument.IsNull(device);

		// The nine values go by position into a record of mostly nullable strings, so their order
		// must match AddDeviceArgs exactly, or values will silently land in the wrong fields.
		// Lower and upper stay strings, as given, and are not parsed as numbers here. Null means
		// the value is not set.
		AddDeviceArgs args = new(element, device, signalName, range, parameter, lower, upper, measureUnit, installation);

		return forwarder.CallAsync(AddDevice, args, cancellationToken);
	}

	/// <summary>
	/// Creates a cabinet in an element.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="element">The full number of the element to put the cabinet in</param>
	/// <param name="position">The position unique among the cabinets, omit for the next one</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The position as JSON, an error result when the element is missing or when the bridge fails</returns>
	[McpServerTool(Name = AddCabinet, Destructive = false, OpenWorld = false),
	 Description("Adds a cabinet to an element. The cabinet stands in the element only to be " +
	             "found there: a signal of any element may go to its controllers.")]
	public static Task<CallToolResult> AddCabinet(BridgeForwarder forwarder,
		[Description("Full number of the element")] string element,
		[Description("Position unique among the cabinets; omit to get the next one")] string? position = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		// The element is required, and the cabinet position is optional.
		ThrowIf.Argument.IsNull(element);

		// A null position is passed on as null, so the next free position is chosen. Whether a
		// given position is unique among the cabinets is not checked here.
		AddCabinetArgs args = new(element, position);

		return forwarder.CallAsync(AddCabinet, args, cancellationToken);
	}

	/// <summary>
	/// Puts a node's controllers into a cabinet or back into the black box.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="node">The name of the node, such as P1</param>
	/// <param name="cabinet">The position of the cabinet, null for the black box</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The number of controllers moved as JSON, an error result when the node is missing, has no controllers or when the bridge fails</returns>
	[McpServerTool(Name = PlaceComplex, OpenWorld = false),
	 Description("Puts the controllers a complex brings into a cabinet, or back into the black box. " +
	             "Only for a node whose complex has its own controllers; the signals of other nodes " +
	             "go to the controllers of cabinets by connect.")]
	public static Task<CallToolResult> PlaceComplex(BridgeForwarder forwarder,
		[Description("Name of the node, such as P1")] string node,
		[Description("Position of the cabinet; omit for the black box")] string? cabinet = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		// The node name is required, and the cabinet is optional because null has a meaning of its
		// own.
		ThrowIf.Argument.IsNull(node);

		// A null cabinet is passed through as null, which means the node's controllers go back
		// into the black box. So leaving out the position of the cabinet is itself a request to
		// move the controllers, not an omission to reject.
		PlaceComplexArgs args = new(node, cabinet);

		return forwarder.CallAsync(PlaceComplex, args, cancellationToken);
	}

	/// <summary>
	/// Puts a controller into a cabinet or hangs a module on a controller of a cabinet.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="device">The reference of a controller or a module found by find_catalog</param>
	/// <param name="cabinet">The position of the cabinet to put a controller, or a module that stands there without one, into</param>
	/// <param name="host">The address of the controller, &lt;cabinet&gt;/&lt;device&gt;, to hang a module on</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The address as JSON, an error result when none fits or when the bridge fails</returns>
	[McpServerTool(Name = AddCabinetDevice, Destructive = false, OpenWorld = false),
	 Description("Puts a controller into a cabinet, or an input-output module that stands there " +
	             "without a controller, its own inputs and outputs taking signals; or hangs a module on a " +
	             "controller of a cabinet, on the first port that takes it. Give exactly one of cabinet and " +
	             "host.")]
	public static Task<CallToolResult> AddCabinetDevice(BridgeForwarder forwarder,
		[Description("Reference from find_catalog of a controller or a module")] string device,
		[Description("Position of the cabinet, for a controller or a module that stands by itself")] string? cabinet = null,
		[Description("Address of the controller, <cabinet>/<device>, for a module")] string? host = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		// Only the device reference is required; where it goes depends on which of cabinet or host
		// is given.
		ThrowIf.Argument.IsNull(device);

		// Cabinet and host are both optional, and whether exactly one was given is not decided
		// here. A null in either one is passed on as null.
		AddCabinetDeviceArgs args = new(device, cabinet, host);

		return forwarder.CallAsync(AddCabinetDevice, args, cancellationToken);
	}

	/// <summary>
	/// Puts waiting signals on the ports of a device of a cabinet.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="device">The address of the device, &lt;cabinet&gt;/&lt;device&gt;</param>
	/// <param name="nodes">The names of the nodes whose waiting signals to connect</param>
	/// <param name="element">The full number of an element whose nodes, with those under it, to connect</param>
	/// <param name="port">The number of the port to start from; the signals that do not fit there go to the next ports that take them, null lets the device place them</param>
	/// <param name="preview">True to only tell what would be placed</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The placements of each node as JSON, an error result when no node has a signal or a place, or when the bridge fails</returns>
	[McpServerTool(Name = Connect, OpenWorld = false),
	 Description("Puts the waiting signals of nodes on the ports of a controller or a module of a cabinet, " +
	             "as the editor's Connect all to does; a signal a complex gives its own controller stays " +
	             "there. Give exactly one of nodes and element; with preview, only tells what would fit.")]
	public static Task<CallToolResult> Connect(BridgeForwarder forwarder,
		[Description("Address of the device, <cabinet>/<device>")] string device,
		[Description("Names of the nodes whose waiting signals to connect")] string[]? nodes = null,
		[Description("Full number of an element whose nodes, with those under it, to connect")] string? element = null,
		[Description("Number of the port to start from, as describe shows it: the signals that do not fit there go to the next ports that take them; omit to let the device place them")] int? port = null,
		[Description("Only tell what would be placed")] bool preview = false,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);
		// The device address is required. Port, preview and the node or element choice are
		// optional and are passed through unchanged. Preview defaults to false, so leaving it out
		// makes the call actually connect the signals.
		ThrowIf.Argument.IsNull(device);

		// Nodes is handled the same way. Null stays null, because connect treats nodes and element
		// as alternatives, and turning null into an empty list would make it look as if nodes were
		// given. An empty array becomes an empty collection and is passed on as one.
		ConnectArgs args = new(device, nodes is null ? null : [.. nodes], element, port, preview);

		return forwarder.CallAsync(Connect, args, cancellationToken);
	}

	/// <summary>
	/// Renames an element, a node, a cabinet or a cabinet's device.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="element">The full number of the element to rename</param>
	/// <param name="node">The name of the node to rename</param>
	/// <param name="cabinet">The position of the cabinet to rename</param>
	/// <param name="device">The address of the cabinet's device to rename, &lt;cabinet&gt;/&lt;device&gt;</param>
	/// <param name="code">The new code of the element</param>
	/// <param name="title">The new title of the element</param>
	/// <param name="name">The new name of the node or the new position of the cabinet or the device</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The new address as JSON, an error result when the thing is missing, the new name is taken or invalid, or when the bridge fails</returns>
	[McpServerTool(Name = Rename, OpenWorld = false),
	 Description("Renames one thing: an element gets a new code or title, a node a new name, a cabinet " +
	             "or a device of a cabinet a new position. Give exactly one of element, node, cabinet and " +
	             "device. Returns the new address.")]
	public static Task<CallToolResult> Rename(BridgeForwarder forwarder,
		[Description("Full number of the element")] string? element = null,
		[Description("Name of the node")] string? node = null,
		[Description("Position of the cabinet")] string? cabinet = null,
		[Description("Address of the device, <cabinet>/<device>")] string? device = null,
		[Description("New code of the element")] string? code = null,
		[Description("New title of the element")] string? title = null,
		[Description("New name of the node or new position of the cabinet or the device")] string? name = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);

		// Only the forwarder is checked. Element, node, cabinet and device may all be null, or
		// several may be set, and code, title and name may be missing too. The combination is
		// passed on exactly as the caller gave it, so the exactly-one rule in the description is
		// not checked on this side.
		RenameArgs args = new(element, node, cabinet, device, code, title, name);

		return forwarder.CallAsync(Rename, args, cancellationToken);
	}

	/// <summary>
	/// Deletes an element, a node, a cabinet or a cabinet's device.
	/// </summary>
	/// <param name="forwarder">The bridge to the editor</param>
	/// <param name="element">The full number of the element to delete, with everything under it</param>
	/// <param name="node">The name of the node to delete</param>
	/// <param name="cabinet">The position of the cabinet to delete, with the devices in it</param>
	/// <param name="device">The address of the cabinet's device to delete, &lt;cabinet&gt;/&lt;device&gt;; its modules are deleted with it</param>
	/// <param name="cancellationToken">Cancels the wait for the result</param>
	/// <returns>The count of deleted elements as JSON, an error result when the thing is missing or when the bridge fails</returns>
	[McpServerTool(Name = Delete, Destructive = true, OpenWorld = false),
	 Description("Deletes one thing: an element with everything under it, a node, a cabinet with its " +
	             "devices, or a device of a cabinet with the modules hung on it. Give exactly one of " +
	             "element, node, cabinet and device.")]
	public static Task<CallToolResult> Delete(BridgeForwarder forwarder,
		[Description("Full number of the element")] string? element = null,
		[Description("Name of the node")] string? node = null,
		[Description("Position of the cabinet")] string? cabinet = null,
		[Description("Address of the device, <cabinet>/<device>")] string? device = null,
		CancellationToken cancellationToken = default)
	{
		ThrowIf.Argument.IsNull(forwarder);

		// As with rename, none of the four selectors is checked here, and all of them reach the
		// args record as given. This is the one tool marked Destructive, because deleting an
		// element or a cabinet also removes what lies under it.
		DeleteArgs args = new(element, node, cabinet, device);

		return forwarder.CallAsync(Delete, args, cancellationToken);
	}
}
