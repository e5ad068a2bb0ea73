/*
 * Builds filled isoline regions for one input area from its computed contours.
 */
using System.Collections.Generic;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines
{
    public interface IFilledIsolinesComplexCreator
    {
        void CreateIsolineFills(LpmInputData inputData, IReadOnlyList<ContourData> contours);
    }
}
