/*
 * Looks for three kinds of equipment fault, each as an extension method on CheckedProject that
 * returns an immutable array of ProjectFault: parts whose equipment the database has lost, node
 * devices with no connections, and installed models whose stated size differs from their 3D model.
 * Lost equipment is found in two passes, first over the layout's nodes through LostOf and then
 * over each cabinet's devices. The other two checks each walk a private iterator that yields
 * (record, row key) pairs: DevicesOf for the node units and DevicesIn for the cabinet contents.
 * RecordName and Lost give each fault the same name and message. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using AsuProjectModel = Prisarix.ASU.Core.ProjectModel.AsuProjectModel;
using AsuProjectEditorLocalizationDictionary = Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;
using CabinetContents = Prisarix.ASU.Core.ProjectModel.Cabinets.CabinetContents;
using CabinetRowKeys = Prisarix.ASU.ProjectEditor.Cabinets.CabinetRowKeys;
using CatalogReferences = Prisarix.ObjectLib.ASU.Db.Project.CatalogReferences;
using DbAsuCabinetDevice = Prisarix.ObjectLib.ASU.Db.Project.DbAsuCabinetDevice;
using DbAsuNodeInstance = Prisarix.ObjectLib.ASU.Db.Project.DbAsuNodeInstance;
using DbAsuNodeTemplate = Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplate;
using DbAsuNodeTemplateUnit = Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplateUnit;
using DbOpsDevice = Prisarix.OPS.Db.DbTables.BaseItems.DbOpsDevice;
using IDbObject = Prisarix.Data.IDbObject;
using IDbGraphicProvider = Prisarix.Graphic.Interfaces.IDbGraphicProvider;
using MountedDevice = Prisarix.ASU.Core.ProjectModel.Cabinets.MountedDevice;
using NodeController = Prisarix.ASU.Core.ProjectModel.Cabinets.NodeController;
using NodeModule = Prisarix.ASU.Core.ProjectModel.Cabinets.NodeModule;
using NodeRowKeys = Prisarix.ASU.ProjectEditor.Nodes.NodeRowKeys;
using PartSize = Prisarix.ASU.Arrangement.PartSize;
using ProjectController = Prisarix.ASU.Core.ProjectModel.Cabinets.ProjectController;
using ProjectFault = Prisarix.ASU.ProjectEditor.Shell.Checks.ProjectFault;
using ProjectModule = Prisarix.ASU.Core.ProjectModel.Cabinets.ProjectModule;
using TreeRowKey = Prisarix.ASU.ProjectEditor.Shell.TreeRowKey;

namespace Prisarix.ASU.ProjectEditor.Checks
{
	/// <summary>
	/// Faults over the layout and the equipment: devices missing from the database, devices
	/// without connections, and models whose stated size differs from their 3D model.
	/// </summary>
	public static class EquipmentFaults
	{
		/// <summary>
		/// Every part that refers to an equipment the database no longer keeps, in the nodes and in
		/// the cabinets.
		/// </summary>
		public static ImmutableArray<ProjectFault> LostEquipment(this CheckedProject project)
		{
			// A null project is rejected before anything is read.
			Guard.ThrowIf.Argument.IsNull(project);

			var faults = new List<ProjectFault> ();
			// Node faults come first, in node order, followed by the faults of every cabinet.
			foreach (DbAsuNodeInstance node in project.Layout.Nodes)
				faults.AddRange (LostOf (node));
			foreach (CabinetContents cabinet in project.Layout.Cabinets)
			{
				// The set is built lazily and per cabinet, so a cabinet with no lost device never
				// pays for it.
				HashSet<int>? standing = null;
				foreach (DbAsuCabinetDevice device in project.Model.CabinetDevices.DevicesOf (cabinet.Cabinet))
				{
					if (!CatalogReferences.IsLost (device))
						continue;

					// The set is built at most once per cabinet, on its first lost device, and
					// reused for the rest.
					standing ??= StandingDevicesOf (cabinet);
					// A lost device that is one of the cabinet's standing controllers or modules,
					// matched by DbId, points at its own row; any other lost device points at the
					// cabinet row. The name joins both positions with a space, so cabinet "A1" and
					// device "3" give "A1 3".
					faults.Add (Lost (null, standing.Contains (device.DbId) ? device.Key () : cabinet.Key,
						cabinet.Cabinet.Position + " " + device.Position));
				}
			}

			// Faults that compare equal are kept only once.
			return faults.Distinct ().ToImmutableArray ();
		}

		/// <summary>
		/// Every device without a single connection of its own.
		/// </summary>
		public static ImmutableArray<ProjectFault> DevicesWithoutConnections(this CheckedProject project)
		{
			Guard.ThrowIf.Argument.IsNull(project);

			// Item1 is the device and Item2 its unit's row key; only devices whose
			// LacksConnections is true produce a fault, named through RecordName.
			return DevicesOf (project.Layout.Nodes)
				.Where (entry => entry.Item1.LacksConnections ())
				.Select (entry => ProjectFault.Of (AsuProjectEditorLocalizationDictionary._0_ВБазеНетПодключений,
					entry.Item1, entry.Item2, RecordName (project.Model, entry.Item1))).Distinct ().ToImmutableArray ();
		}

		/// <summary>
		/// Every model installed whose size in its properties differs from the size of its 3D model.
		/// </summary>
		/// <remarks>
		/// A model is reported once however many times it stands in the project.
		/// </remarks>
		public static ImmutableArray<ProjectFault> ModelsOfOtherSize(this CheckedProject project)
		{
			Guard.ThrowIf.Argument.IsNull(project);

			var faults = ImmutableArray.CreateBuilder<ProjectFault>();
			// The key pairs the record's type with its DbId, so equal DbIds from different tables
			// stay apart; the first place a model is met at is the one reported.
			var reported = new HashSet<(Type Type, int DbId)>();
			foreach ((IDbObject record, TreeRowKey place) in DevicesIn(project.Layout.Cabinets))
			{
				// Add returns false for a model already seen, which is skipped even if its first
				// sighting raised no fault.
				if (!reported.Add((record.GetType(), record.DbId)))
					continue;

				// A fault needs a record that provides graphics, a known installed size, a known
				// size of the unfitted model, and sizes that do not match; a missing size skips
				// the record.
				if (record is not IDbGraphicProvider catalogObject ||
					PartSize.Of(catalogObject) is not PartSize installed ||
					PartSize.OfUnfittedModel(catalogObject) is not PartSize catalog ||
					installed.Matches(catalog))
				{
					continue;
				}

				// Both sizes go through FaultTexts.Size, which gives width × height × depth with
				// at most one decimal, for example "600 × 2000 × 400.5".
				faults.Add(ProjectFault.Of(AsuProjectEditorLocalizationDictionary._0_ГабаритыВСвойствах_1_У3DМодели_2_,
					record, place, RecordName(project.Model, record),
					FaultTexts.Size(installed), FaultTexts.Size(catalog)));
			}

			return faults.ToImmutable();
		}

		/// <summary>
		/// The name is trimmed and followed by the record's table title in parentheses, so " Relay
		/// " in a table titled "Devices" becomes "Relay (Devices)".
		/// </summary>
		private static string RecordName(AsuProjectModel model, IDbObject record) =>
			record.DbName.Trim() + " (" + model.TableTitleOf(record) + ')';

		/// <summary>
		/// When the node itself is lost, only that one fault is yielded and its units are not
		/// examined. Otherwise each unit without a resolved device gets its own fault.
		/// </summary>
		private static IEnumerable<ProjectFault> LostOf(DbAsuNodeInstance node)
		{
			if (CatalogReferences.IsLost(node))
			{
				yield return Lost(null, node.Key(),
					FaultTexts.Format(AsuProjectEditorLocalizationDictionary.Прибор_0_, node.InstanceName));

				yield break;
			}

			// Units can be checked only under a DbAsuNodeTemplate; any other template yields
			// nothing.
			if (node.Template is not DbAsuNodeTemplate template)
				yield break;

			// The index is taken before the filter, so it is the unit's position among all the
			// node's units and not among the missing ones.
			foreach ((DbAsuNodeTemplateUnit unit, int index) in node.Units()
				.Select((unit, index) => (unit, index))
				.Where(entry => node.DeviceOf(entry.unit) is null))
			{
				yield return Lost(template, NodeRowKeys.Of(node, unit),
					FaultTexts.Format(AsuProjectEditorLocalizationDictionary.КомплексАвтоматизации_0_Позиция_1_,
						template.DisplayTitle(), unit.PositionOrPlace(index)));
			}
		}

		/// <summary>
		/// Every lost-equipment fault uses the same message, with the template or null as its
		/// record.
		/// </summary>
		private static ProjectFault Lost(IDbObject? record, TreeRowKey place, string name) =>
			ProjectFault.Of(AsuProjectEditorLocalizationDictionary._0_ОборудованиеНеНайденоВБазе, record, place, name);

		/// <summary>
		/// The rows of the controllers standing in the cabinet and of their modules.
		/// </summary>
		private static HashSet<int> StandingDevicesOf(CabinetContents contents) =>
			contents.Standing.SelectMany (controller => controller.Modules.Select (module => module.Row.DbId)
				.Prepend (controller.Row.DbId)).ToHashSet ();

		/// <summary>
		/// Every piece of equipment a cabinet holds, with its row, controllers, modules and mounted
		/// devices included.
		/// </summary>
		private static IEnumerable<(IDbObject, TreeRowKey)> DevicesIn(ImmutableArray<CabinetContents> cabinets)
		{
			// For each cabinet this yields, in order, the node controllers with their modules,
			// then the standing controllers with their modules, then the mounted devices. The same
			// record can come out more than once, so callers must deduplicate.
			foreach (CabinetContents contents in cabinets)
			{
				foreach (NodeController controller in contents.NodeControllers)
				{
					// A controller without a device is skipped, but its modules are still walked.
					if (controller.Device is { } device)
						yield return (device, CabinetRowKeys.Of (controller));

					foreach (NodeModule module in controller.Modules)
					{
						// Only module devices that are DbOpsDevice are yielded.
						if (module.Device is DbOpsDevice moduleDevice)
							yield return ((IDbObject) moduleDevice, CabinetRowKeys.Of (module));
					}
				}

				foreach (ProjectController controller in contents.Standing)
				{
					// Standing rows are keyed by their own row key rather than through
					// CabinetRowKeys.
					if (controller.Row.CatalogObject is { } device)
						yield return (device, controller.Row.Key ());

					foreach (ProjectModule module in controller.Modules)
					{
						if (module.Row.CatalogObject is { } moduleDevice)
							yield return (moduleDevice, module.Row.Key ());
					}
				}

				foreach (MountedDevice mounted in contents.Mounted)
				{
					// A mounted device points at the row of the node unit it came from.
					if (mounted.Device is { } device)
						yield return (device, NodeRowKeys.Of (mounted.Node, mounted.Unit));
				}
			}
		}

		/// <summary>
		/// Units whose device does not resolve are skipped here; LostOf is the method that reports
		/// them.
		/// </summary>
		private static IEnumerable<(IDbObject, TreeRowKey)> DevicesOf(ImmutableArray<DbAsuNodeInstance> nodes)
		{
			foreach (DbAsuNodeInstance node in nodes)
			{
				foreach (DbAsuNodeTemplateUnit unit in node.Units())
				{
					if (node.DeviceOf (unit) is { } device)
						yield return (device, NodeRowKeys.Of (node, unit));
				}
			}
		}
	}
}
