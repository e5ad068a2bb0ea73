/*
 * Isoline contract. One method removes existing isolines from an input area, and the other builds
 * new isolines there from computed contours.
 */
using System.Collections.Generic;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines
{
    public interface IIsolineComplexCreator
    {
        void RemoveIsolinesFromArea(LpmInputData inputData);

        /// <summary>
        /// Строит изолинии
        /// </summary>
        void CreateIsolines(LpmInputData inputData, IReadOnlyList<ContourData> contours);
    }
}
