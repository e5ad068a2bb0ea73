/*
 * Holds a graph build's result: the calculation vertex for each model object, and the set of
 * objects marked as reachable. Both start empty.
 */
namespace Prisarix.Heating.Nets.Calc {
   using System.Collections.Generic;
   using Acad.BuildingModel;

   public class HtOrientedGraphResult {
        public Dictionary<IBuildingModelObject, IHeatingCalcModelObject> AllVertices { get; } = new Dictionary<IBuildingModelObject, IHeatingCalcModelObject>();
        public HashSet<IBuildingModelObject> ReachableObjects { get; } = new HashSet<IBuildingModelObject>();
    }
}
