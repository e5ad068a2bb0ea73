using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ASU.Assistant.Tools
{
	/// <summary>
	/// Adds a device to a cabinet: a standing one in the cabinet itself, a module into a port of a <c>host</c>.
	/// </summary>
	/// <remarks>
	/// Exactly one of <c>cabinet</c> and <c>host</c> is taken: a standing device goes into the cabinet, a
	/// module goes into a port of the given controller.
	/// </remarks>
	public static class AddCabinetDeviceTool
	{
		/// <summary>
		/// The tables of a cabinet's devices: the standing ones and the controllers.
		/// </summary>
		private static readonly ImmutableArray<CatalogTable> StandingTables =
			[.. CatalogTable.All.Where(table =>
				CabinetKind.Instance.ChildTables.Contains(table.Type)
				|| ControllerKind.Instance.ChildTables.Contains(table.Type))];

		/// <summary>
		/// Runs the tool.
		/// </summary>
		/// <param name="context">The project the tool works in, read and written.</param>
		/// <param name="args">The arguments the model gave, the cabinet, the host and the device, untranslated.</param>
		/// <returns>The address of the device added and the title of its module link.</returns>
		/// <exception cref="ToolFailure">
		/// Thrown when no reference is given, when neither or both of the targets are given, when a device is of
		/// another kind, or when a cabinet would take a device of another model, the cabinet's kind has no such
		/// table, the host is no controller, or the controller has no module link.
		/// </exception>
		public static AddCabinetDeviceResult Run(AssistantContext context, AddCabinetDeviceArgs args)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));
			Guard.ThrowIf.Argument.IsNull(args, nameof(args));

			var model = context.Model;
			// The device is required before the targets are checked, so a missing device is
			// reported even when both targets are missing too.
			var reference = ToolArgs.Required(args.Device, "device");

			// Only the given target is resolved; the other lambda never runs, and giving both or
			// neither is refused by ExactlyOne.
			return ToolArgs.ExactlyOne(
				("cabinet", args.Cabinet, cabinet => AddStanding(context, CabinetPositions.Find(model, cabinet), reference)),
				("host", args.Host, host => AddModule(context, CabinetDeviceAddresses.Find(model, host), reference)));
		}

		/// <summary>
		/// Adds a device that stands in a cabinet: the device itself.
		/// </summary>
		/// <param name="context">The project the tool works in, read and written.</param>
		/// <param name="cabinet">The cabinet the device stands in, untranslated.</param>
		/// <param name="reference">The device, untranslated.</param>
		/// <returns>The address of the device and no link, a standing device carries no module.</returns>
		private static AddCabinetDeviceResult AddStanding(
			AssistantContext context, DbAsuCabinet cabinet, string reference)
		{
			// The search covers controller tables too, so a controller can be found here; the
			// check below then decides whether the cabinet itself takes it.
			var record = CatalogRecords.Find(context.Catalog, reference, StandingTables);

			// A record the cabinet kind does not take is refused with a hint to give host, since
			// such a device goes into a controller instead.
			if (!CabinetKind.Instance.TakesDevice(record.Record)) {
				throw new ToolFailure("invalid_argument",
					reference.Trim() + " stands in a cabinet only on a controller: give host, the address of the controller");
			}

			// The kind check above already passed, so a null here is not a model mistake and is
			// thrown as an internal error, not a refusal.
			var device = context.Model.CabinetDevices.AddStanding(cabinet, record.Bring<DbOpsDevice>())
				?? throw new InvalidOperationException("The cabinet does not take " + reference.Trim());

			return new(CabinetDeviceAddresses.Of(cabinet, device), null);
		}

		/// <summary>
		/// Adds a module into a port of a controller.
		/// </summary>
		/// <param name="context">The project the tool works in, read and written.</param>
		/// <param name="host">The controller the module goes into, untranslated.</param>
		/// <param name="reference">The module, untranslated.</param>
		/// <returns>The address of the module and the title of the port of the controller it went into.</returns>
		/// <exception cref="ToolFailure">
		/// Thrown when the host takes no modules, or when no port of the host takes a device of the reference,
		/// or when the reference is of another model or of another kind, the cabinet's kind has no such table.
		/// </exception>
		private static AddCabinetDeviceResult AddModule(
			AssistantContext context, DbAsuCabinetDevice host, string reference)
		{
			var devices = context.Model.CabinetDevices;
			var layout = devices.LayoutOf(host);

			// A missing layout is treated the same as one that takes no modules.
			if (layout is null || !layout.TakesModules) {
				throw new ToolFailure("invalid_argument",
					host.Position + " takes no modules: a module hangs on a controller with a port of its link",
					HostsBeside(devices, host));
			}

			var module = CatalogRecords.Find(context.Catalog, reference,
				CatalogTable.OfKind("module")).Bring<DbOpsDevice>();
			// The module is added only after the host is checked, so a refusal above leaves the
			// project unchanged.
			var installed = devices.AddModule(host, module);

			// A null result or one without a cabinet both mean no port accepted the module; the
			// refusal lists the host's port titles as hints.
			if (installed?.Cabinet is null) {
				throw new ToolFailure("refused",
					$"No port of {host.Position} takes {module.DbName}: a module hangs on a port of its link",
					NumberedPort.TitlesOf(host.CatalogDevice));
			}

			return new(
				CabinetDeviceAddresses.Of(installed.Cabinet, installed),
				NumberedPort.WithId(host.CatalogDevice, installed.HostPortId)?.Title);
		}

		/// <summary>
		/// The addresses of the devices of a cabinet that take modules, which a refusal names.
		/// </summary>
		/// <param name="devices">The devices of the cabinets of the model, read only.</param>
		/// <param name="device">The device of the cabinet the addresses are named against, read only.</param>
		/// <returns>The addresses of the devices of the cabinet that take modules, the device itself among them.</returns>
		private static ImmutableArray<string> HostsBeside(CabinetDevices devices, DbAsuCabinetDevice device)
		{
			// A device outside any cabinet has no neighbours to suggest, so the hint list is
			// empty.
			if (device.Cabinet is not { } cabinet) {
				return [];
			}

			return [.. devices
				.DevicesOf(cabinet)
				.Where(other => devices.LayoutOf(other) is { TakesModules: true })
				.Select(other => CabinetDeviceAddresses.Of(cabinet, other))];
		}
	}
}
