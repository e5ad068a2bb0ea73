/*
 * Fails a critical check when any building floor has no marker. The error message names those
 * floors, and every object reachable from the given networks is returned as affected; otherwise
 * the check passes with an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Heating.Nets.Calc.IFaces;

namespace Prisarix.Heating.Nets.Calc
{
	internal sealed class BuildingModelValidCheck : IHeatingCalcNetworksCheck
	{
		public HeatingCalcNetworksCheckResult Check(List<IHeatingCalcNetwork> heatingCalcNetworks, IBuildingModelBuilding buildingModel)
		{
			var emptyFloorNumbers = buildingModel.Floors.Where(floorModel => floorModel.Marker == null).Select(floorModel => floorModel.FloorContour.RoomFloor)
													 .ToList();
			if(emptyFloorNumbers.Any())
			{
				// ErrorMessage is written only on failure; a passing check leaves any earlier
				// value in place.
				ErrorMessage = TbFloorMarker.ErrorMessageForMissingMarkers(emptyFloorNumbers);
				var objects = heatingCalcNetworks.SelectMany(calcNetwork => calcNetwork.ReachableObjects);
				return new HeatingCalcNetworksCheckResult(this, false, objects.ToList());
			}
			return new HeatingCalcNetworksCheckResult(this, true, new List<IBuildingModelObject>());
		}

		public string ErrorMessage { get; set; }
		public bool Critical => true;
	}
}
