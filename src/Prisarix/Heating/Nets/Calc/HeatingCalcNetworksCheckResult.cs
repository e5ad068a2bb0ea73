/*
 * Carries the outcome of one network check: the check that ran, whether it passed, and the model
 * objects to highlight.
 */
namespace Prisarix.Heating.Nets.Calc {
   using System.Collections.Generic;
   using Acad.BuildingModel;

   public class HeatingCalcNetworksCheckResult {
      public HeatingCalcNetworksCheckResult(IHeatingCalcNetworksCheck check, bool passed, IEnumerable<IBuildingModelObject> highlightObjects) {
         Check = check;
         Passed = passed;
         HighlightObjects = highlightObjects;
      }

      public IHeatingCalcNetworksCheck Check { get; private set; }
      public bool Passed { get; private set; }
      /// <summary>
      /// The sequence is stored as passed in, so a lazy query is evaluated again each time it is
      /// enumerated.
      /// </summary>
      public IEnumerable<IBuildingModelObject> HighlightObjects { get; private set; }
   }
}
