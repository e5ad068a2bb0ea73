/*
 * Builds a virtual building model. Each floor's model objects generate their elements, those
 * elements are placed in building coordinates, and then they are linked. GenerateModelForNet first
 * runs the net precondition check, a building and floor selection, and a floor-marker check, and
 * returns null if any of them fails. GenerateModelForBuilding uses every floor of a given
 * building. Both paths end in the private overload, which fills building.AllObjects floor by floor
 * and only afterwards calls LinksGenerator once.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.CAE.Module.BuildingModel;
using CaeBuildingModel = Prisarix.CAE.Module.BuildingModel.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Реализация строителя виртуальной модели
    /// </summary>
    public sealed class VirtualBuildingModelBuilder : IBuildingModelBuilder
    {
        #region ===  VirtualBuildingModelBuilder()  =============================

        public VirtualBuildingModelBuilder()
        {
            _buildingModelService = CwPlatform.ResolveNotNull<IBuildingModelService>();
            _preconditionCheckService = CwPlatform.ResolveNotNull<ICae3dPreconditionCheckService>();

            LinksGenerator = new VirtualBuildingModelConnector(CwPlatform.ResolveNotNull<IProgressShowerFactory>());
        }

        #endregion
        #region ===  LinksGenerator  ===========================================
        
        public IBuildingModelLinksGenerator LinksGenerator { get; }

        #endregion
        #region ===  GenerateModelForNet(  ... )  ===============================
        
        public IBuildingModelBuilding GenerateModelForNet(IAcadNet net, List<CaeBuildingModel> buildings, BuildingModelContext context, bool isSilent = false)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(buildings, nameof(buildings));
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            // Each of the three gates below returns null on failure, so callers must treat null as
            // "no model built". The net check runs before any selection is offered; isSilent is
            // passed to the selection.
            if (!_preconditionCheckService.PreCheckNet(net))
                return null;

            BuildingModelService.BuildingAndFloorsSelection buildingAndFloorsSelect = _buildingModelService.SelectBuildingAndFloors(buildings, isSilent);

            if (buildingAndFloorsSelect == null) 
                return null;

            if (!_buildingModelService.CheckFloorsWoMarkers(buildingAndFloorsSelect.Building)) 
                return null;

            // Only the selected floors are processed. The boolean result is not needed because the
            // overload always returns true.
            GenerateModelForBuilding(buildingAndFloorsSelect.Building, buildingAndFloorsSelect.Floors.ToList(), context);

            return buildingAndFloorsSelect.Building;
        }

        #endregion
        #region ===  GenerateModelForBuilding()  ================================

        public bool GenerateModelForBuilding(IBuildingModelBuilding building, BuildingModelContext? context = null)
        {
            Guard.ThrowIf.Argument.IsNull(building, nameof(building));

            // A null context is replaced with BuildingModelContext.Default.
            return GenerateModelForBuilding(building, building.Floors.ToList(), context ?? BuildingModelContext.Default);
        }

        private bool GenerateModelForBuilding(IBuildingModelBuilding building, IList<IBuildingModelFloorWrapper> floors, BuildingModelContext context)
        {
            foreach (var floor in floors)
            {
                // Floors without a marker are skipped entirely, because the marker's AreaPosition
                // is the origin their objects are moved to.
                if (floor.Marker == null)
                    continue;

                var markerPoint = floor.Marker.AreaPosition;

                foreach (var bmObject in floor.ModelObjects)
                    GenerateVirtualModelElementForFloor(bmObject, markerPoint, building, floor.FloorContour, context);
            }

            // Links are generated once for the whole building, after every floor has been filled.
            LinksGenerator.GenerateLinks(building);

            return true;
        }

        #endregion
        #region ===  GenerateVirtualModelElementForFloor(  ... )  ===============

        private static void GenerateVirtualModelElementForFloor(IBuildingModelObjectProvider bmObject, Utils.Point3d.Point3d markerPoint, IBuildingModelBuilding building, IBuildingModelFloorContour floor, BuildingModelContext context)
        {
            var generatedObjs = bmObject.GenerateModelObjects(context);

            foreach (var modelObject in generatedObjs)
            {
                // The elevation is the floor's absolute height only when the building enables it,
                // otherwise 0. For example, a floor at 6.0 yields 6.0 or 0.
                var height = building.UseFloorAbsoluteHeight ? floor.FloorAbsolutHeight : 0;

                modelObject.MoveToRealPosition(markerPoint, height);
                modelObject.SetFloor(floor);

                // The order matters: move relative to the marker, assign the floor, then apply the
                // building's selected transform, if it is not empty. That way the insert position
                // and rotation act on the already placed object.
                var transMatr = building.SelectedTransformMatrix;

                if (!transMatr.IsEmpty)
                    modelObject.TransformBy(transMatr.InsertPosition, transMatr.InsertRotationAngle);

                // Each placed object is appended to building.AllObjects; nothing here removes
                // earlier entries.
                building.AllObjects.Add(modelObject);
            }
        }
        #endregion
        #region ===  Fields  ===================================================
        
        private readonly IBuildingModelService _buildingModelService;
        private readonly ICae3dPreconditionCheckService _preconditionCheckService; 

        #endregion
    }
}
