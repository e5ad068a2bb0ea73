/*
 * Rebuilds a BuildingModel from the wrapper children of a source node. Each floor wrapper becomes
 * a floor added by its contour, and that floor's contour wrappers are added to the new floor
 * model. Each top-level contour wrapper becomes a contour of the new model. Any other top-level
 * child type stops the copy with an exception, so only floors and contours are carried over.
 */
using Prisarix.Studio.Tree;
using System;
using Prisarix.Platform;
using Prisarix.Studio;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.ViewModels;
using Prisarix.Utils;
namespace Prisarix.CAE.Module.BuildingModel
{
    internal sealed class BuildingModelServiceCloneHelper
    {
        public static BuildingModel Clone(BuildingModel node)
        {
            var resultNode = new BuildingModel();
            foreach (var child in node.Children)
            {
                if (child is BuildingModelFloorWrapper floorWrapper)
                {
                    resultNode.AddFloor(floorWrapper.FloorContour);
                    // The floor model is looked up by the contour that was just added, and the
                    // guard stops the copy if AddFloor did not register a floor for it.
                    var copyFloorModel = resultNode.GetFloorModel(floorWrapper.FloorContour);
                    Guard.ThrowIf.Precondition.Failed(copyFloorModel != null, "copyFloorModel != null");

                    foreach (var floorChild in floorWrapper.Children)
                    {
                        // Children of a floor that are not contour wrappers are skipped silently,
                        // unlike at the top level where they throw.
                        if (floorChild is BuildingModelContourWrapper wrapper)
                        {
                            copyFloorModel.AddContour(wrapper.Contour);
                        }
                    }
                }
                else if (child is BuildingModelContourWrapper contourWrapper)
                {
                    resultNode.AddContour(contourWrapper.Contour);
                }
                else
                {
                    throw new InvalidOperationException($"Cannot clone {child.GetType().Name}");
                }
            }

            return resultNode;
        }
    }
}
