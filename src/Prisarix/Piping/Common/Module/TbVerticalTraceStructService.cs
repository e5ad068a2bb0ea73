/*
 * Builds building-model objects for a vertical trace. It gathers every model-object provider
 * nested at any depth in a container, has each provider generate its objects, and places them at a
 * joint position. Each generated object is turned by its provider's node rotation and, if it has
 * no layer, gets the system's layer. Tube models also receive the system id, plus the auto-select
 * flag when the provider is a vertical pipe part.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.Module
{
	[Component]
	public sealed class TbVerticalTraceStructService : ITbVerticalTraceStructService
	{
		private readonly IWaterSystemService _systemService;

		public TbVerticalTraceStructService(IWaterSystemService systemService)
		{
			this._systemService = systemService;
		}

		/// <summary>
		/// Recurses into each child's ContentList, so providers at any depth are found. All direct
		/// providers come first, then the descendants of each child in turn.
		/// </summary>
		private List<IBuildingModelObjectProvider> CollectBuildingModelObjectsProviders(IAcadObject container)
		{
			List<IBuildingModelObjectProvider> buildingModelObjectProviders =
				new List<IBuildingModelObjectProvider>(container.ContentList.OfType<IBuildingModelObjectProvider>());

			buildingModelObjectProviders.AddRange(container.ContentList.
					SelectMany(this.CollectBuildingModelObjectsProviders));

			return buildingModelObjectProviders;
		}

		#region ITbVerticalTraceStructService Members

		public List<IBuildingModelObject> GenerateStructureObjects(IAcadObject container, int systemId, Point3d jointPosition)
		{
			List<IBuildingModelObject> buildingModelObjects = new List<IBuildingModelObject>();

			foreach(IBuildingModelObjectProvider buildingModelObjectProvider in this.CollectBuildingModelObjectsProviders(container))
			{
				buildingModelObjects.AddRange(this.GenerateStructureObjectsForProvider(systemId, jointPosition, buildingModelObjectProvider));
			}

			return buildingModelObjects;
		}

		private IEnumerable<IBuildingModelObject> GenerateStructureObjectsForProvider(int systemId, Point3d jointPosition,
			IBuildingModelObjectProvider buildingModelObjectProvider)
		{
			// A provider that is not an IAcadObject, or has no main node, gets a zero rotation.
			IAcadNode acadNode = (buildingModelObjectProvider as IAcadObject)?.MainAcadNodeOwner;

			Point3d rotation = acadNode == null ? new Point3d() : acadNode.GetUgoRotation();

			List<IBuildingModelObject> buildingModelObjects = new List<IBuildingModelObject>();

			foreach(IBuildingModelObject buildingModelObject in buildingModelObjectProvider.GenerateModelObjects(BuildingModelContext.Default))
			{
				// All objects from one provider get the same position and rotation, and are moved
				// before their layer and tube parameters are set.
				buildingModelObject.MoveToPosition(jointPosition, rotation);

				this.SetLayerToCreator(systemId, buildingModelObject);

				this.SetParamsToTubeModel(systemId, buildingModelObject as TubeModel, buildingModelObjectProvider);

				buildingModelObjects.Add(buildingModelObject);
			}

			return buildingModelObjects;
		}

		public void SetParamsToTubeModel(int systemId, TubeModel tubeModel, IBuildingModelObjectProvider modelObject)
		{
			if(tubeModel == null)
			{
				return;
			}

			tubeModel.SystemId = systemId;

			// Auto-select is copied only from a vertical pipe part; with any other provider the
			// tube keeps its own value.
			TbVerticalPipePart owner = modelObject as TbVerticalPipePart;

			if(owner != null)
			{
				tubeModel.AutoSelect = owner.AutoSelect;
			}
		}

		public void SetLayerToCreator(int systemId, IBuildingModelObject model)
		{
			// An existing layer is kept, and only objects without one get the system's layer.
			if(model != null && model.Layer == null)
			{
				model.Layer = this._systemService.GetSystem(systemId).GetLayer();
			}
		}

		#endregion
	}
}
