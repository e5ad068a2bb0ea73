/*
 * Reports each node unit whose place lies in a territory unrelated to the territory the systems
 * tree gives its spatial key. For every unit of every node, the unit's spatial key finds its
 * placeable and its place. The place yields an actual territory through a room locator, and the
 * key yields the tree's territory. A fault is raised only when neither territory encloses the
 * other. The locator and the key-to-place map are built once per call and reused for every unit.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using AsuProjectModel = Prisarix.ASU.Core.ProjectModel.AsuProjectModel;
using AsuProjectEditorLocalizationDictionary = Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;
using AsuSpatialKeys = Prisarix.ASU.Core.ProjectModel.Tables.AsuSpatialKeys;
using CabinetNames = Prisarix.ASU.ProjectEditor.Cabinets.CabinetNames;
using DbAsuNodeInstance = Prisarix.ObjectLib.ASU.Db.Project.DbAsuNodeInstance;
using DbAsuNodeTemplateUnit = Prisarix.ObjectLib.ASU.Db.Catalog.Templates.DbAsuNodeTemplateUnit;
using DbAsuSystemElement = Prisarix.ObjectLib.ASU.Db.Project.DbAsuSystemElement;
using LocationRowKeys = Prisarix.ASU.ProjectEditor.Location.LocationRowKeys;
using PlaceableSource = Prisarix.ASU.ProjectEditor.Location.PlaceableSource;
using ProjectFault = Prisarix.ASU.ProjectEditor.Shell.Checks.ProjectFault;

namespace Prisarix.ASU.ProjectEditor.Checks
{
	/// <summary>
	/// Faults over the project's places and territories: devices standing in a territory other
	/// than the one the systems tree puts them in.
	/// </summary>
	public static class LocationFaults
	{
		public static ImmutableArray<ProjectFault> DevicesInOtherTerritory(this CheckedProject project)
		{
			Guard.ThrowIf.Argument.IsNull(project);

			AsuProjectModel model = project.Model;
			// The locator is built once and shared by every unit's territory lookup.
			RoomLocator rooms = model.Spatial.Rooms.Locate();
			// Where two places share a key, the first in level order wins.
			var places = PlacesByKey.Of (model.Spatial);
			var faults = ImmutableArray.CreateBuilder<ProjectFault>();
			foreach (DbAsuNodeInstance node in project.Layout.Nodes)
			{
				foreach (DbAsuNodeTemplateUnit unit in node.Units())
				{
					SpatialKey key = AsuSpatialKeys.Of (node, unit);
					// A unit with no placeable or no place under its key cannot be placed and is
					// skipped.
					if (model.Placeables.Find (key) is not { } placeable || !places.TryGetValue (key, out DbSpatialPlace? place))
						continue;

					if (model.Territories.TerritoryOf (place, rooms) is not { } territory)
						continue;

					DbAsuSystemElement? branch = model.Territories.TreeTerritoryOf (key);
					// Units missing a tree territory are skipped. Nesting in either direction
					// counts as agreement, so a place in a room inside the tree's building passes.
					if (branch is null || model.Territories.Encloses (territory, branch) || model.Territories.Encloses (branch, territory))
						continue;

					// The fault has no record and points at the placeable's row on the plans. Its
					// text gives the label, the territory it stands in, then the tree's territory.
					faults.Add (ProjectFault.Of (AsuProjectEditorLocalizationDictionary._0_СтоитВ_1_АВДеревеСистемВ_2_,
						null, LocationRowKeys.OnPlans (placeable.Accept (PlaceableSource.Reader).Key),
						placeable.Label, CabinetNames.ElementTitle (model, territory), CabinetNames.ElementTitle (model, branch)));
				}
			}

			return faults.ToImmutable ();
		}
	}
}
