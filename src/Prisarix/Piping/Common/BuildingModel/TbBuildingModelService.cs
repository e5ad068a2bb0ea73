/*
 * Writes absolute levels onto generated pipe-element views. Once Initialize has attached the
 * handler, each generated TbElementModelDwgView gets the source object's level in NoteLevel and is
 * then saved.
 */
using Prisarix.Acad;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.ModuleBase;
using Prisarix.Piping.BuildingModel;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Module;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.BuildingModel
{
	[Component]
	public sealed class TbBuildingModelService : CwComponent, ITbBuildingModelService
	{
		private readonly IBuildingModelService _buildingModelService;

		public TbBuildingModelService(IBuildingModelService buildingModelService)
		{
			_buildingModelService = buildingModelService;
		}

		public override void Initialize()
		{
			_buildingModelService.ModelObjectGenerated += BuildingModelServiceOnModelObjectGenerated;
		}

		private void BuildingModelServiceOnModelObjectGenerated(object sender, ModelObjectGeneratedEventArgs eventArgs)
		{
			if (eventArgs.ModelObjectDwg is TbElementModelDwgView tbElementModelDwgView)
			{
				if (eventArgs.OriginalObject is IAbsoluteLevelObject result)
				{
					// The cast requires the source to also be an IAreaObject; its floor contour
					// gives both the floor number and the absolute height.
					TbFloorContour contour = ((IAreaObject)result).GetContour<TbFloorContour>();
					int? floorNumber = contour?.RoomFloor;

					// The level is written only when the contour's floor matches the floor being
					// generated.
					if (floorNumber == eventArgs.FloorNumber)
					{
						tbElementModelDwgView.NoteLevel = result.GetAbsoluteLevel(contour.FloorAbsolutHeight);
					}
				}

				// Runs even when no level was written.
				tbElementModelDwgView.Save();
			}
		}
	}
}
