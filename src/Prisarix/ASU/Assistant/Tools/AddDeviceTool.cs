using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Assistant.Catalog;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.Assistant.Tools
{
	/// <summary>
	/// Adds devices of the catalog to a system element, the numbers are assigned by the project.
	/// </summary>
	public static class AddDeviceTool
	{
		/// <summary>
		/// Runs the tool.
		/// </summary>
		/// <param name="context">The project the tool works in, read and written.</param>
		/// <param name="args">The arguments the model gave, the element, the device and the count, untranslated.</param>
		/// <returns>The node instance names the project assigned, untranslated.</returns>
		/// <exception cref="ToolFailure">
		/// Thrown when the element is of another model or the device is no standalone device under it.
		/// </exception>
		public static AddDeviceResult Run(AssistantContext context, AddDeviceArgs args)
		{
			Guard.ThrowIf.Argument.IsNull(context, nameof(context));
			Guard.ThrowIf.Argument.IsNull(args, nameof(args));

			var model = context.Model;
			var element = ToolArgs.Required(args.Element, "element");

			var parent = ElementNumbers.Find(model, element);
			var count = ToolArgs.Count(args.Count);
			// The cabinet and the installation are resolved before any device is added, so a bad
			// cabinet or installation refuses the call with nothing added.
			var cabinet = DeviceCabinets.Find(model, args.Cabinet);
			var port = DeviceCabinets.Installation(InstallationNames.ParseOrNull(args.Installation), cabinet);

			var device = CatalogRecords.Find(context.Catalog, ToolArgs.Required(args.Device, "device"), StandaloneTables()).Bring<IDbObject>();

			// The signal text is built once and applied to every added node; an empty text leaves
			// the nodes' texts as they were.
			var signalText = SignalTextFill.Of(args).Apply(AsuSignalText.Empty);

			var added = model.Nodes.AddDevices(parent, device, count);

			// Each added node gets the same installation, signal text and cabinet, in that order.
			foreach (var node in added) {
				if (port is { } given) {
					model.Nodes.EditFieldDevice(node, unit => unit.Installation = given);
				}

				if (!signalText.IsEmpty) {
					model.SignalTexts.SetText(node, signalText);
				}

				if (cabinet is not null) {
					DeviceCabinets.Mount(model, node, cabinet);
				}
			}

			return new([.. added.Select(node => node.InstanceName)]);
		}

		/// <summary>
		/// The tables a device may sit in, the ones of a device standalone.
		/// </summary>
		/// <returns>The available tables of a device standalone, in the order of the catalog.</returns>
		private static ImmutableArray<CatalogTable> StandaloneTables()
		{
			return [.. CatalogTable.All.Where(table => StandaloneDeviceKind.Tables.Contains(table.Type))];
		}
	}
}
