/*
 * Groups the net's vertical-structure nodes into buildings keyed by the building index of each
 * node's floor contour. It then sorts each building and sets up its structure types automatically.
 * The result is built lazily: the first read of VerticalStructuresBuildings runs
 * FillVerticalStructures, and a direct call rebuilds the list from the current nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.VerticalStructures;
using Prisarix.Acad.VerticalStructures.IFaces;
using Prisarix.Utils;

namespace Prisarix.Acad.Net;
internal sealed class ModelVerticalStructData : IModelVerticalStructData
{
	private readonly IAcadNet _net;
	/// <summary>
	/// Stays null until the first fill, and that null is what triggers the lazy build.
	/// </summary>
	private IEnumerable<VerticalStructuresBuilding>? _verticalStructuresBuildings;

	public ModelVerticalStructData(IAcadNet net)
	{
		Guard.ThrowIf.Argument.IsNull(net, nameof(net));
		_net = net;
	}

	public void FillVerticalStructures()
	{
		var verticalStructureDictionaryByBuilding = new Dictionary<int, VerticalStructuresBuilding>();

		foreach (var node in _net.Nodes)
		{
			// Nodes that have no floor contour cannot be placed in a building, so they are
			// skipped.
			if (node is not IVerticalStructureObject vsNode || vsNode.FloorContour == null)
			{
				continue;
			}

			// The first node seen with a given building index creates that building. For example,
			// nodes on buildings 1, 2 and 1 yield two buildings.
			if (!verticalStructureDictionaryByBuilding.TryGetValue(vsNode.FloorContour.BuildingIndex, out var building))
			{
				building = new VerticalStructuresBuilding { BuildingIndex = vsNode.FloorContour.BuildingIndex };
				verticalStructureDictionaryByBuilding.Add(vsNode.FloorContour.BuildingIndex, building);
			}

			building.AddVerticalStructureObject(vsNode);
		}

		foreach (var (_, verticalStructuresBuilding) in verticalStructureDictionaryByBuilding)
		{
			// Sorting comes before auto-installation, so type setup sees the objects in sorted
			// order.
			verticalStructuresBuilding.Sort();
			verticalStructuresBuilding.AutoInstallVerticalStructuresTypes();
		}

		VerticalStructuresBuildings = verticalStructureDictionaryByBuilding.Values.ToList();
	}

	public IEnumerable<VerticalStructuresBuilding> VerticalStructuresBuildings
	{
		get
		{
			if (_verticalStructuresBuildings is null)
			{
				FillVerticalStructures();
			}

			// Guards the value that FillVerticalStructures has just set.
			Guard.ThrowIf.Argument.IsNull(_verticalStructuresBuildings, nameof(_verticalStructuresBuildings));
			return _verticalStructuresBuildings;
		}
		private set => _verticalStructuresBuildings = value;
	}
}
